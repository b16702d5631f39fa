/*
 * Provides design-time behaviour for schema components and schema definitions.
 * SchemaComponentDesigner adds a business-logic verb that opens one non-modal form listing the
 * schema's table and dataset-def names, and it can select the logic component that matches a name.
 * SchemaDefDesigner adds verbs to launch the external schema designer and to regenerate logic
 * components. Launching opens a shared-memory session with the current schema XML, starts the
 * designer executable, and then polls the session state on a timer. When new schema text arrives,
 * it is imported: the schema is refreshed, select commands are pushed into existing adapters,
 * mappings are updated, and a data-objects assembly is generated.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Data;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

using C1.Data;
using SchemaObjects = C1.Data.SchemaObjects;

namespace C1.Data.Design {
	/// <summary>Design time support for schema components</summary>
	public class SchemaComponentDesigner : C1DataComponentDesigner {
		#region fields
		private DesignerVerb m_businessLogicVerb;		
		private BusinessLogicForm m_businessLogicDlg;
		#endregion

		#region componentdesigner interface
		public SchemaComponentDesigner() {}			
		#endregion

		#region verbs
		/// <summary>
		/// Activates the open form if there is one and creates a form otherwise. In both cases the
		/// name lists are rebuilt from the current schema, so the form reflects schema changes. A
		/// null schema gives empty lists.
		/// </summary>
		internal void ShowBusinessLogicForm(Object sender, EventArgs e) 
		{
			if (m_businessLogicDlg != null) 
			{
				m_businessLogicDlg.Activate();
			}
			else 
			{
				m_businessLogicDlg = new BusinessLogicForm();
			} 

			SchemaObjects.Schema schema = SchemaComponent.Schema;			
			ArrayList tables = new ArrayList();			
			ArrayList dataSetDefs = new ArrayList();
			if (schema != null) {				
				foreach (SchemaObjects.Table t in schema.Tables) {
					tables.Add(t.Name);
				}
				foreach (SchemaObjects.Diagram sd in schema.DataSetDefs) {					
					dataSetDefs.Add(sd.Name);
				}				
			}
			m_businessLogicDlg.SetData(this, this.Component.Site.Name, tables, dataSetDefs);
			m_businessLogicDlg.Show();
		}

		/// <summary>
		/// When dataSetOrTable is true, a C1DataSetLogic is matched by DataSetDef; when false, a
		/// C1TableLogic is matched by Table. The first match is selected. With no match an empty
		/// list is still set, which clears the current selection.
		/// </summary>
		internal void SelectLogicComponent(bool dataSetOrTable, string name) {
			ISelectionService selectionService = Component.Site.GetService(typeof(ISelectionService)) as ISelectionService;				
			Component obj = null;
			foreach (Component de in DesignTimeHelper.DefComponents(SchemaComponent)) { 
				C1TableLogic tl = de as C1TableLogic;
				if (!dataSetOrTable && tl != null && tl.Table == name) { 
					obj = de;					 
					break;
				}
				C1DataSetLogic sl = de as C1DataSetLogic;
				if (dataSetOrTable && sl != null && sl.DataSetDef == name) { 
					obj = de;					 
					break;
				}
			}			
			ArrayList selection = new ArrayList();
			if (obj != null) selection.Add(obj);
			selectionService.SetSelectedComponents(selection);
		}		

		/// <summary>
		/// LogicForm is reset to null even when it was already null, so the next
		/// ShowBusinessLogicForm builds a fresh form.
		/// </summary>
		internal void CloseBusinessLogicForm() {
			if (LogicForm != null) LogicForm.Close();
			LogicForm = null;
		}

		protected override void Dispose(bool disposing) {
			if (disposing) {
				CloseBusinessLogicForm();
			}
			base.Dispose(disposing);
		}
		#endregion


		#region servicerelated
		/// <summary>
		/// Only sited logic components are returned to the host as associated with this schema
		/// component; unsited ones are left out.
		/// </summary>
		public override ICollection AssociatedComponents {			
			get{ 
				ArrayList list = new ArrayList();
				foreach (Component c in DesignTimeHelper.DefComponents(SchemaComponent)) {
					if (c.Site != null)  { 
						list.Add(c); 
					}				
				}
				return list; 
			}
		}
			
		public override DesignerVerbCollection Verbs {
			get {
				DesignerVerbCollection verbs = base.Verbs;								
				if (BusinessLogicVerb == null) BusinessLogicVerb = new DesignerVerb(DesignerStrings.BusinessLogicEventsTitle, new EventHandler(ShowBusinessLogicForm));				
				if (verbs.IndexOf(BusinessLogicVerb) == -1) verbs.Add(BusinessLogicVerb);				
				return verbs;
			}
		}
		#endregion
		#region protected properties
		internal BusinessLogicForm LogicForm {
			get { return m_businessLogicDlg; }
			set { m_businessLogicDlg = value; }
		}				
		internal DesignerVerb BusinessLogicVerb {
			get { return m_businessLogicVerb; }
			set { m_businessLogicVerb = value; }
		}			
		/// <summary>
		/// The cast assumes the designer is attached to a SchemaBase and throws otherwise.
		/// </summary>
		internal SchemaBase SchemaComponent {
			get { return (SchemaBase)Component; }
		}		
		#endregion			
	}

	/// <summary>Design time support for <see cref="C1SchemaDef"/></summary>
	public class SchemaDefDesigner : SchemaComponentDesigner {
		#region fields
		private DesignerVerb m_schemaDesignerVerb;
		private DesignerVerb m_synchronizeVerb;
		/// <summary>
		/// Polls the shared session state. It is created only after the designer process starts,
		/// and it is null whenever no session is being watched.
		/// </summary>
		private Timer m_pollTimer;
		/// <summary>
		/// Non-null exactly while an external designer session is open. IsRemotingRunning reads
		/// this field, and through it the table-logic change guard does too.
		/// </summary>
		private DesignerSharedMemory m_designerSession;
		#endregion

		#region componentdesigner interface
		public SchemaDefDesigner() {}	
		#endregion

		#region verbs

		/// <summary>
		/// Closes the business-logic form first. The install folder comes from the default value of
		/// a registry key under LocalMachine. One trailing backslash is trimmed and one is
		/// appended, so a value with or without a final backslash ends with one. If the key or
		/// value is missing, the folder is a single backslash.
		/// </summary>
		internal void LaunchRemotingHost(Object sender, System.EventArgs e){
			CloseBusinessLogicForm();
			string programFiles = string.Empty;
			Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(DesignerStrings.AssemblyFoldersRegistryKey, false);
			if (key != null) {
				Object val = key.GetValue(null);
				if (val != null && val is string) {
					programFiles = (string)val;
					if (programFiles.Length > 0 && programFiles[programFiles.Length-1] == '\\') {
						programFiles = programFiles.Substring(0, programFiles.Length-1);
					}
				}
			}
			programFiles += @"\";

			StartSchemaDesigner(programFiles);
		}

		/// <summary>
		/// Brings the logic components in line with the schema. All existing ones are marked
		/// invalid. Each schema table and dataset def then either revalidates and renames its
		/// matching component or gets a newly created one. Finally, leftover invalid components are
		/// destroyed. A null schema stops early, and only a schema reference reports it.
		/// </summary>
		internal void RegenerateComponents(Object sender, EventArgs e){
			SchemaObjects.Schema schema = SchemaComponent.Schema;
			if (schema == null) {
				C1SchemaRef schemaRef = Component as C1SchemaRef;
				if (schemaRef != null) {
					DesignTimeHelper.ReportDefNotOpen(schemaRef);
				}
				return;
			}
			this.CloseBusinessLogicForm();
			foreach (Component comp in DesignTimeHelper.DefComponents(SchemaComponent)) { 
				BaseLogic logic = comp as BaseLogic; 
				if (logic != null) {
					DesignTimeHelper.SetValid(logic, false);
				}
			}
			// Components created here are collected so that SetSchema runs on them only after both
			// creation loops have finished.
			ArrayList tempComps = new ArrayList();
			foreach (SchemaObjects.Table table in schema.Tables) {	
				bool found = false;
				foreach (Component comp in DesignTimeHelper.DefComponents(SchemaComponent)) {
					C1TableLogic tableLogic = comp as C1TableLogic;
					if (tableLogic != null && tableLogic.Table == table.Name) {
						DesignTimeHelper.SetName(tableLogic);
						DesignTimeHelper.SetValid(tableLogic, true);
						found = true;						
						break; 
					}
				}
				if (!found) {									
					IDesignerHost ih = Component.Site.GetService(typeof(IDesignerHost)) as IDesignerHost;
					C1TableLogic tableLogic = (C1TableLogic)ih.CreateComponent(typeof(C1TableLogic));					
					tempComps.Add(tableLogic);
					tableLogic.SchemaComponent = SchemaComponent;
					tableLogic.Table = table.Name;
					DesignTimeHelper.SetName(tableLogic);
					DesignTimeHelper.SetValid(tableLogic, true);
				}
			}
			foreach (SchemaObjects.Diagram diagram in schema.DataSetDefs) {				
				bool found = false;
				foreach (Component comp in DesignTimeHelper.DefComponents(SchemaComponent)) {
					C1DataSetLogic dataSetLogic = comp as C1DataSetLogic;
					if (dataSetLogic != null && dataSetLogic.DataSetDef == diagram.Name) {
						DesignTimeHelper.SetName(dataSetLogic);
						DesignTimeHelper.SetValid(dataSetLogic, true);
						found = true;						
						break; 
					}
				}
				if (!found) {
					IDesignerHost ih = Component.Site.GetService(typeof(IDesignerHost)) as IDesignerHost;
					C1DataSetLogic dataSetLogic = (C1DataSetLogic)ih.CreateComponent(typeof(C1DataSetLogic));					
					tempComps.Add(dataSetLogic);
					dataSetLogic.SchemaComponent = SchemaComponent;
					dataSetLogic.DataSetDef = diagram.Name;					
					DesignTimeHelper.SetName(dataSetLogic);
					DesignTimeHelper.SetValid(dataSetLogic, true);
				}				
			}			
			foreach (BaseLogic temp in tempComps) {
				DesignTimeHelper.SetSchema(temp, SchemaDefinition);				
			}
			// Destroying a component changes the container's collection, so the scan breaks after
			// each removal and restarts until a full pass removes nothing. Logic components with
			// no schema are destroyed whatever definition they came from; those on this definition
			// are destroyed only if still invalid. Example: two stale components take three
			// passes.
			bool change = true;						
			while (change) {
				change = false;
				foreach (IComponent comp in SchemaComponent.Container.Components) {
					BaseLogic logic = comp as BaseLogic; 
					if (logic != null) {
						if (logic.Schema == null || (logic.Schema == SchemaDefinition && !DesignTimeHelper.Valid(logic))) {
							IDesignerHost ih = Component.Site.GetService(typeof(IDesignerHost)) as IDesignerHost;
							DesignTimeHelper.SetSchema(logic, null);
							ih.DestroyComponent(comp); 
							change = true; 
							break;
						}
					}
				}
			}
		}
		#endregion
		#region helpers
		/// <summary>
		/// Only one session per designer is allowed, so a second launch throws. A failure while
		/// opening the session, writing the config file or starting the process releases the
		/// session. It then rethrows with the start-error message prefixed to the original message.
		/// </summary>
		private void StartSchemaDesigner(String strProgFiles) {
			Cursor.Current = Cursors.WaitCursor;
			
			if (m_designerSession != null) {
				throw new Exception(DesignerStrings.SchemaDesignerRunningMessage);
			}
			
			m_designerSession = new DesignerSharedMemory();
			try {				
				if (! m_designerSession.OpenSession(Component.Site.Name, SchemaDefinition.SchemaXml)) {
					throw new Exception(DesignerStrings.SchemaDesignerRunningMessage);
				}
				// The state starts as Idle, so the poller reacts only to states that the external
				// designer writes later.
				DesignerSharedMemory.SaveState(DesignerSharedMemory.DesignerState.Idle);
				string newVersion =  ClrServices.NewestRuntimeVersion;
				// When more than one runtime is installed and the newest version string differs
				// from 1.0.3705, a config file naming that runtime as supported is written next to
				// the executable. This happens only if no such file exists, and write failures are
				// ignored.
				if (newVersion != "1.0.3705" && ClrServices.InstalledRuntimesCount > 1) {
					FileInfo appSettingInfo = new FileInfo(strProgFiles + DesignerStrings.DesignerConfigFileName);
					if (! appSettingInfo.Exists) {
						try {
							StreamWriter sw = appSettingInfo.CreateText();
							sw.WriteLine("<?xml version =\"1.0\"?>");
							sw.WriteLine("<configuration>");
							sw.WriteLine("<startup>");
							sw.WriteLine("<supportedRuntime version=\"v"+newVersion+"\" />");
							sw.WriteLine("</startup>");
							sw.WriteLine("</configuration>");
							sw.Flush();
							sw.Close();
						} catch {}
					}  
				}
				System.Diagnostics.Process.Start(strProgFiles + DesignerStrings.DesignerExecutableName, "remoting");
			} catch (Exception ex) {
				m_designerSession.ReleaseSession();
				m_designerSession = null;
				throw new Exception(DesignerStrings.SchemaDesignerStartError + ex.Message);
			} 
			Cursor.Current = Cursors.Default;

			// Polling starts only after a successful launch; the interval is in milliseconds.
			m_pollTimer = new Timer();
			m_pollTimer.Interval = 200;
			m_pollTimer.Tick += new EventHandler(OnPollTimerTick); 
			m_pollTimer.Enabled = true;
		}

		/// <summary>
		/// The timer is disabled during the tick so a slow import or a message box cannot re-enter.
		/// Active or Closed means schema text was published: non-empty text is imported, empty text
		/// shows an error, and the state returns to Idle. Missing or Closed then ends the session
		/// by removing the handler, dropping the timer and releasing the session. Otherwise the
		/// timer is re-enabled, so Closed imports once and then stops.
		/// </summary>
		private void OnPollTimerTick(Object sender, EventArgs e) {
			m_pollTimer.Enabled = false;	
			if (m_designerSession != null) {
				DesignerSharedMemory.DesignerState status = DesignerSharedMemory.LoadState();
				switch (status) { 
					case DesignerSharedMemory.DesignerState.Active:
					case DesignerSharedMemory.DesignerState.Closed:
						String schemaText = DesignerSharedMemory.ReadSchemaText();
						if (schemaText == null || schemaText.Length == 0) {
							MessageBox.Show(DesignerStrings.SchemaNotSavedError, DesignerStrings.DataObjectsCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
						} else {
							ImportSchemaXml(schemaText);
						}
						DesignerSharedMemory.SaveState(DesignerSharedMemory.DesignerState.Idle);
						break;	
				}
				switch (status) { 
					case DesignerSharedMemory.DesignerState.Missing:
					case DesignerSharedMemory.DesignerState.Closed:
						m_pollTimer.Tick  -= new EventHandler(OnPollTimerTick); 
						m_pollTimer = null;							
						m_designerSession.ReleaseSession();
						m_designerSession = null;						 
						break;
				}
			}
			if (m_pollTimer != null) {
				 m_pollTimer.Enabled = true;
			}
		}
		
		/// <summary>
		/// Applies the schema XML between OnComponentChanging and OnComponentChanged, so the host
		/// sees the schema definition as changed. Assembly generation errors are shown in a message
		/// box rather than thrown. The cursor is restored whether or not the import succeeds.
		/// </summary>
		private void ImportSchemaXml(String schemaXml) {
			if (schemaXml == null) schemaXml = string.Empty;
			Cursor.Current = Cursors.WaitCursor;
			try {									
				DesignTimeHelper.IncLastSchemaChangeTimestamp();
				IComponentChangeService changeService = Component.Site.GetService(typeof(IComponentChangeService)) as IComponentChangeService;
				changeService.OnComponentChanging(Component, null);	

				SchemaDefinition.SchemaXml = schemaXml;
				DesignTimeHelper.RefreshSchema(SchemaDefinition);

				changeService.OnComponentChanged(Component, null, null, null);	

				// Each sited table-logic adapter that has a select command takes its text and type
				// from the refreshed table. This keeps adapters consistent with schema edits made
				// in the external designer.
				foreach (Component sub in DesignTimeHelper.DefComponents(SchemaDefinition)) {
					if (sub is C1TableLogic && ((C1TableLogic)sub).Table.Length > 0) {
						IDbDataAdapter da = ((C1TableLogic)sub).DataAdapter;
						if (da is Component && ((Component)da).Site != null && da.SelectCommand != null) {
							SchemaObjects.Schema schema = SchemaDefinition.Schema;
							SchemaObjects.DbTable tbl = schema.Tables[((C1TableLogic)sub).Table] as SchemaObjects.DbTable;
							if (tbl != null) {
								da.SelectCommand.CommandText = tbl.SelectCommandText;
								da.SelectCommand.CommandType = tbl.SelectCommandType == CommandTypeEnum.StoredProcedure ? CommandType.StoredProcedure : CommandType.Text;							
							}
						}
					}
				}
				DesignTimeHelper.UpdateAdapterTableMappings(SchemaDefinition);
                ITypeResolutionService tr = Component.Site.GetService(typeof(ITypeResolutionService)) as ITypeResolutionService;
				IDesignerHost dh = Component.Site.GetService(typeof(IDesignerHost)) as IDesignerHost;
				string rootNs = dh.RootComponentClassName;
				// The namespace is the root class name without its last segment, plus the
				// data-objects suffix. Example: a root class A.B.Form1 gives A.B followed by the
				// suffix, while a root name without dots gives the suffix alone.
				string[] parts = rootNs.Split('.');
				string ns = "";
				for (int i = 0; i < parts.Length - 1; ++i) {
					ns += (i > 0 ? "." : "") + parts[i];
				}
				ns += DesignerStrings.DataObjectsSuffix;
				string binPath = "";
				string outputFile = "";
				try {
					// The output folder is the folder of the assembly that defines the named type.
					// If that folder's parent is named obj in any case, the parent is used, so a
					// path ending in obj and Debug becomes the obj folder. No code is generated
					// when no path was found.
					Type t = tr.GetType(DesignerStrings.AssemblyManagerName, false);
					if (t != null) {
						binPath = tr.GetPathOfAssembly(t.Assembly.GetName(false));
					}					
					if (binPath != null && binPath.Length > 0) {
						binPath = System.IO.Path.GetDirectoryName(binPath);
					}
					if (Directory.Exists(binPath)) {
						DirectoryInfo dirInfo = Directory.GetParent(binPath);
						if (string.Compare(dirInfo.Name, "obj", true, System.Globalization.CultureInfo.InvariantCulture) == 0) {
							binPath = dirInfo.FullName;
						}
					}
					outputFile = ns + DesignerStrings.DllExtension;
					if (binPath != null && binPath.Length > 0) {						
						CodeGenerator scg = new CodeGenerator(SchemaDefinition.Schema, SchemaDefinition, ns, binPath, outputFile);
						scg.SourceCode();
					}
				} catch (Exception ex) {
					MessageBox.Show(string.Format(CultureInfo.CurrentUICulture, DesignerStrings.DataObjectsAssemblyError, outputFile, binPath, ex.Message), DesignerStrings.DataObjectsCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			} finally {
				Cursor.Current = Cursors.Default;
			}
		}
		#endregion	
		#region serviceOverrides
		/// <summary>
		/// SchemaComponentDesigner's Verbs already adds BusinessLogicVerb, so the IndexOf checks
		/// keep it from appearing twice. Each verb is created once and added only when missing.
		/// </summary>
		public override DesignerVerbCollection Verbs {
			get {
				DesignerVerbCollection verbs = base.Verbs;				
				if (m_schemaDesignerVerb == null) m_schemaDesignerVerb = new DesignerVerb(DesignerStrings.SchemaDesignerTitle, new EventHandler(LaunchRemotingHost));
				if (BusinessLogicVerb == null) BusinessLogicVerb = new DesignerVerb(DesignerStrings.BusinessLogicEventsTitle, new EventHandler(ShowBusinessLogicForm));
				if (m_synchronizeVerb == null) m_synchronizeVerb = new DesignerVerb(DesignerStrings.CreateBusinessLogicComponents, new EventHandler(RegenerateComponents));
				if (verbs.IndexOf(m_schemaDesignerVerb) == -1) verbs.Add(m_schemaDesignerVerb);				
				if (verbs.IndexOf(BusinessLogicVerb) == -1) verbs.Add(BusinessLogicVerb);				
				if (verbs.IndexOf(m_synchronizeVerb) == -1) verbs.Add(m_synchronizeVerb);				
				return verbs;				
			}
		}

		/// <summary>
		/// Releasing the session on dispose frees the shared memory; the polling timer stops with it.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				if (m_designerSession != null) m_designerSession.ReleaseSession();
				m_designerSession = null;
				if (m_pollTimer != null) m_pollTimer.Dispose();
				m_pollTimer = null;
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// New schema definitions default to both creating the data-objects assembly and adding a
		/// reference to it.
		/// </summary>
		public override void OnSetComponentDefaults() {
			base.OnSetComponentDefaults();
			C1SchemaDef schemaDef = SchemaDefinition;
			if (schemaDef == null) return;
			schemaDef.DataObjectsAssemblyFlags = DataObjectsAssemblyFlags.CreateAssembly | DataObjectsAssemblyFlags.AddReference;
		}
		#endregion			
		#region protected properties
		internal C1SchemaDef SchemaDefinition {
			get { return (C1SchemaDef)Component; }
		}			
		/// <summary>
		/// True from a successful launch until the session ends, either in the poller or on
		/// dispose. During that time the table-logic change guard refuses select-command edits.
		/// </summary>
		internal bool IsRemotingRunning { 
			get { return m_designerSession != null; }			
		}
		#endregion			
	}
}
