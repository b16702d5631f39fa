/*
 * Connects a table-logic or express-table component to an ADO.NET data adapter at design time and
 * keeps the two in step. DataAdapterConfigurator subscribes to the designer's component-change
 * service when it is constructed. ConfigureDataAdapter builds a new adapter, select command and
 * connection from the table's schema definition, gives the adapter to the component, runs the
 * adapter's own configure verb, and copies any edited command back into the schema. After that,
 * the change handlers block select-command edits on table logic while an external schema designer
 * session is open, and they mirror CommandText and CommandType edits into the table.
 * C1TableLogicDesigner owns one configurator per component, offers configuration as a designer
 * verb, and detaches the handlers on dispose.
 */
using System;
using System.Collections;
using System.ComponentModel;	
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Windows.Forms;
using System.Data;
using System.Data.Common;
using System.CodeDom.Compiler;
using System.Reflection;

using C1.Data;
using C1.Data.Express;

using SchemaObjects = C1.Data.SchemaObjects;


namespace C1.Data.Design {
	/// <summary>
	/// Holds no state beyond the component, its designer and the change service. Adapter, table and
	/// schema lookups go through the private properties at the end, which branch on whether the
	/// component is a C1TableLogic or a C1ExpressTable.
	/// </summary>
	internal class DataAdapterConfigurator {
		#region fields
		private IComponent m_component;
		private ComponentDesigner m_designer;	        
		/// <summary>
		/// Null when the site offers no change service; in that case no handler is attached and
		/// Detach does nothing.
		/// </summary>
		private IComponentChangeService m_componentChangeService;		
		#endregion
		#region ctors
		/// <summary>
		/// The component must already be sited, because the change service is fetched from its
		/// Site. The handlers attached here stay attached until Detach is called.
		/// </summary>
		internal DataAdapterConfigurator(IComponent component, ComponentDesigner designer) {
			m_component = component;
			m_designer = designer;
			m_componentChangeService = (IComponentChangeService)m_component.Site.GetService(typeof(IComponentChangeService));
			if (m_componentChangeService != null) {
				m_componentChangeService.ComponentChanging += new ComponentChangingEventHandler(OnService_ComponentChanging);
				m_componentChangeService.ComponentChanged += new ComponentChangedEventHandler(OnService_ComponentChanged);
			}			
		}
		#endregion
		#region helpers
		/// <summary>
		/// Removing a freshly created delegate works because delegates compare equal by target and
		/// method. Without this call the service would keep the configurator, and through it the
		/// component, reachable after the designer is gone.
		/// </summary>
		internal void Detach() {
			if (m_componentChangeService != null) {
				m_componentChangeService.ComponentChanging -= new ComponentChangingEventHandler(OnService_ComponentChanging);
				m_componentChangeService.ComponentChanged -= new ComponentChangedEventHandler(OnService_ComponentChanged);
			}
		}

		/// <summary>
		/// Replaces the component's adapter with a new one. It confirms before overwriting a sited
		/// adapter and requires a SQL-mode table. It creates the connection's adapter type, adds a
		/// select command and a matching connection, and assigns the adapter. It then runs the
		/// adapter's configure wizard, writes any command change back to the table and refreshes
		/// the table mappings.
		/// </summary>
		internal void ConfigureDataAdapter() { 
			IDbDataAdapter da = DataAdapter; 
			// Only an adapter sited in the designer counts as existing. The prompt defaults to No,
			// so pressing Enter keeps the current adapter.
			if (da != null && da is Component && ((Component)da).Site != null) {				
				if (MessageBox.Show(DesignerStrings.DataAdapterExistsPrompt, DecideMsgBoxTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes) {
					return;
				}				
			}
			SchemaObjects.DbTable tbl = InTable;
			// A missing table and a non-SQL data mode both end here; the message differs only by
			// component kind.
			if (tbl == null || tbl.DataMode != SchemaObjects.DataModeEnum.SQL) {
				if (m_component is C1TableLogic) {					
					throw new C1DataException(DesignerStrings.TableLogicAdapterRequiresSqlMode);
				}
				throw new C1DataException(DesignerStrings.ExpressAdapterRequiresSelectText);
			}
			IDesignerHost dh = m_component.Site.GetService(typeof(IDesignerHost)) as IDesignerHost;

			// OleDb is the fallback and applies only when the table has no connection. Otherwise
			// the connection's adapter type must resolve, or an exception naming the connection
			// type is thrown.
			Type daType = typeof(System.Data.OleDb.OleDbDataAdapter);
			if (tbl != null && tbl.Connection != null) {
				daType = tbl.Connection.DataAdapterType;
				if (daType == null) {
					throw new C1DataException(DesignerStrings.DataAdapterTypeNotFound + tbl.Connection.ConnectionTypeName);
				}
			}

			da = (IDbDataAdapter)dh.CreateComponent(daType);		
			if (tbl != null && tbl.Connection != null) {
				string commandText = tbl.SelectCommandText;
				CommandType commandType = tbl.SelectCommandType == CommandTypeEnum.StoredProcedure ? CommandType.StoredProcedure : CommandType.Text;
				// With empty select text, the adapter is left without a command or connection for
				// the wizard to fill in.
				if (commandText.Length > 0) {
					// A command is created only when the new adapter has none. Where the command
					// type has a CommandDesignTimeVisible property, setting it to false keeps the
					// command from appearing as its own component.
					if (da.SelectCommand == null) {						
						da.SelectCommand = (IDbCommand)dh.CreateComponent(tbl.Connection.CommandCompType);					
						PropertyDescriptorCollection commandProps = TypeDescriptor.GetProperties(da.SelectCommand);
						PropertyDescriptor timeVisibleProp = commandProps.Find("CommandDesignTimeVisible", true);
						if (timeVisibleProp != null) timeVisibleProp.SetValue(da.SelectCommand, false);							

						// The connection's suggested command name is made unique against the
						// container. A failure to rename is swallowed, so the command keeps the
						// name the host assigned.
						NameGenerator ng = new NameGenerator();
						ng.NameConflict += new NameConflictHandler(OnNameGenerator_NameConflict);
						string name = tbl.Connection.NewSelectCommandName;
						ArrayList tryNames = new ArrayList();
						tryNames.Add(name);
						name = ng.MakeUniqueName(name, true, tryNames, m_component);
						ng.NameConflict -= new NameConflictHandler(OnNameGenerator_NameConflict);
						try {
							((IComponent)da.SelectCommand).Site.Name = name;						
						} catch {}
					}
					IDbConnection conn = null;
					Type type = tbl.Connection.ConnectionCompType; 
					// Reuses the first container component of exactly the connection type whose
					// ConnectionString matches the table's. A new connection is created only when
					// none matches, so repeated configuration does not pile up connections.
					foreach (IComponent comp in m_component.Site.Container.Components) {
						if (comp.GetType() == type) {
							IDbConnection conn2 = comp as IDbConnection;
							if (conn2.ConnectionString == tbl.Connection.ConnectionString) {
								conn = conn2;
								break;
							}
						}				
					}
					if (conn == null) {
						conn = (IDbConnection)dh.CreateComponent(type);
					}
					conn.ConnectionString = tbl.Connection.ConnectionString;
					da.SelectCommand.CommandType = commandType;
					da.SelectCommand.CommandText = commandText;
					da.SelectCommand.Connection = conn;							
				}
			}

			if (m_component is C1TableLogic) {
				((C1TableLogic)m_component).DataAdapter = da;
			} else {
				((C1ExpressTable)m_component).DataAdapter = da;
			}
			// Finds the adapter designer's configure verb by a case-insensitive prefix match on
			// its text and invokes it. If no verb matches, the adapter stays as built above.
			IDesigner designer = dh.GetDesigner((Component)da);
			foreach (DesignerVerb verb in designer.Verbs) {
				if (verb.Text.ToUpper(System.Globalization.CultureInfo.InvariantCulture).StartsWith("CONFIGURE DATA ADAPTER")) { 
					verb.Invoke();
					break;
				}
			}
			// The wizard may have rewritten the select command. If its stored-procedure-ness or
			// its text differs from the table, the table takes the adapter's values, and for table
			// logic the schema XML is marked dirty. Example: the wizard turns Text into
			// StoredProcedure with unchanged text; the type differs, so the table becomes
			// StoredProcedure.
			if (tbl != null && da.SelectCommand != null) {
				if ((da.SelectCommand.CommandType == CommandType.StoredProcedure) != 
					(tbl.SelectCommandType == CommandTypeEnum.StoredProcedure) 
					|| da.SelectCommand.CommandText != tbl.SelectCommandText) {
					tbl.SelectCommandType =
						da.SelectCommand.CommandType == CommandType.StoredProcedure ?
						CommandTypeEnum.StoredProcedure :
						CommandTypeEnum.SqlText;
					tbl.SelectCommandText =
						da.SelectCommand.CommandText;
					if (OwnerSchemaDef != null) OwnerSchemaDef.DirtySchemaXml = true;
				}
			}
			// Table logic refreshes the mappings for its whole schema definition; an express table
			// refreshes only this adapter against its own table.
			if (m_component is C1TableLogic) {
				if (OwnerSchemaDef != null) DesignTimeHelper.UpdateAdapterTableMappings(OwnerSchemaDef);
			} else {
				if (tbl != null) {
					DesignTimeHelper.UpdateAdapterTableMappings(da, tbl);
				}				
			}			
		}
		/// <summary>
		/// Sets Retry to true when no container component has the candidate name or when the
		/// component holding it is the one passed as user data; otherwise it sets Retry to false.
		/// </summary>
		private void OnNameGenerator_NameConflict(object sender, AttemptEventArgs e) {		
			IComponent comp = (IComponent)e.UserData;
			ISite s = comp.Site;				
			IComponent existingComp = s.Container.Components[e.Name];
			e.Retry = existingComp == null || existingComp == comp;			
		}
		/// <summary>
		/// Guards the table-logic select command. While the schema definition's designer reports a
		/// remoting session, a CommandText or CommandType change is refused by throwing. Express
		/// tables, other components and other members pass through unchecked.
		/// </summary>
		private void OnService_ComponentChanging(object sender, ComponentChangingEventArgs e) {
			C1TableLogic logic = m_component as C1TableLogic;
			if (logic == null) return;
			if (logic.DataAdapter == null || e.Component == null || e.Component != logic.DataAdapter.SelectCommand) return;
			C1SchemaDef schemaDef = logic.Schema;
			if (schemaDef == null) return;
			if (e.Member == null) return; 
			if (e.Member.Name == "CommandText" || e.Member.Name == "CommandType") {
				IDesignerHost h = (IDesignerHost)m_component.Site.GetService(typeof(IDesignerHost));
				SchemaDefDesigner d = h.GetDesigner(schemaDef) as SchemaDefDesigner;
				if (d != null && d.IsRemotingRunning) {
					throw new C1DataException(DesignerStrings.PropertyLockedWhileDesignerOpen);
				}
			}
		}

		/// <summary>
		/// Mirrors a committed CommandText or CommandType edit on the adapter's select command into
		/// the schema table. Express tables are skipped unless they are SQL-based. Edits with a
		/// null old or new value, or with an unchanged string form, are ignored.
		/// </summary>
		private void OnService_ComponentChanged(object sender, ComponentChangedEventArgs e) {
			if (m_component is C1ExpressTable && ! C1.Data.Express.Designers.C1ExpressDesignTimeHelper.IsSqlBased((C1ExpressTable)m_component)) {
				return;
			}
			if (DataAdapter == null || e.Component == null || e.Component != DataAdapter.SelectCommand) return;       
			if (e.Member == null || ((e.Member.Name != "CommandText" && e.Member.Name != "CommandType") || 
				e.NewValue == null || e.OldValue == null || e.NewValue.ToString() == e.OldValue.ToString())) return;

			SchemaObjects.DbTable tbl = InTable;
			C1SchemaDef schemaDef = OwnerSchemaDef; 
			if (tbl == null) return;      
			if (e.Member.Name == "CommandText" && e.NewValue is string) {  
				tbl.SelectCommandText = (string)e.NewValue;
				if (schemaDef != null) {
					schemaDef.DirtySchemaXml = true;
				}
			} else if (e.Member.Name == "CommandType" && e.NewValue is CommandType) {  
				// Any command type other than StoredProcedure, including TableDirect, is stored as
				// SqlText.
				tbl.SelectCommandType = (CommandType)e.NewValue == CommandType.StoredProcedure ? CommandTypeEnum.StoredProcedure : CommandTypeEnum.SqlText;
				if (schemaDef != null) {
					schemaDef.DirtySchemaXml = true;
				}
			}	
		}
		#endregion
		#region protected properties
		/// <summary>
		/// Null when the component is neither kind or has no adapter.
		/// </summary>
		private IDbDataAdapter DataAdapter {
			get {
				C1TableLogic ctl = m_component as C1TableLogic;
				if (ctl != null) {
					return ctl.DataAdapter;
				} else { 
					C1ExpressTable et = m_component as C1ExpressTable;
					if (et != null) { 
						return et.DataAdapter;
					}
				}
				return null;
			}
		}
		private string DecideMsgBoxTitle { 
			get { 
				if (m_component is C1ExpressTable) {
					return DesignerStrings.DataExpressProductName;
				}
				return DesignerStrings.DataObjectsCaption;
			} 
		}
		/// <summary>
		/// Express tables have no owning schema definition; for any other component the cast
		/// assumes table logic.
		/// </summary>
		private C1SchemaDef OwnerSchemaDef { 
			get { 
				if (m_component is C1ExpressTable) {
					return null;
				}
				return ((C1TableLogic)m_component).Schema;				
			} 
		}
		/// <summary>
		/// Resolves the schema table either through the express table's view or by the table
		/// logic's Table name in its schema definition. Returns null when any link is missing or
		/// the table is not a DbTable.
		/// </summary>
		private SchemaObjects.DbTable InTable {
			get { 
				if (m_component is C1ExpressTable) {
					SchemaObjects.TableView tv = ((C1ExpressTable)m_component).TableView;					
					if (tv == null) return null;
					return tv.Table as SchemaObjects.DbTable;
				}
				C1SchemaDef definition = OwnerSchemaDef;
				if (definition == null) return null;
				SchemaObjects.Schema s = definition.Schema;
				if (s == null) return null;				
				return s.Tables[((C1TableLogic)m_component).Table] as SchemaObjects.DbTable; 
			} 
		}		
		#endregion		
	}

	/// <summary>Design time support for <see cref="C1TableLogic"/></summary>
	public class C1TableLogicDesigner : C1DataComponentDesigner {
		#region fields
		/// <summary>
		/// Created in Initialize and cleared on dispose, so the verb handler depends on an
		/// initialized designer.
		/// </summary>
		private DataAdapterConfigurator m_helper;
		private DesignerVerb m_updateDataAdapterVerb;
		#endregion		
		#region verbs
		private void OnUpdateDataAdapterVerb(Object sender, EventArgs e) { 
			m_helper.ConfigureDataAdapter();			
		}	
		#endregion
		#region component design
		public override void Initialize(IComponent component) {
			base.Initialize(component);
			m_helper = new DataAdapterConfigurator(component, this);
		}
		protected override void Dispose(bool disposing) { 
			if (disposing && m_helper != null) {
				m_helper.Detach();
				m_helper = null;
			}
			base.Dispose(disposing); 
		}
		#endregion	
		#region servicerelated
		/// <summary>
		/// The verb is created once and checked with IndexOf, so repeated reads do not add
		/// duplicates to the collection returned by the base class.
		/// </summary>
		public override DesignerVerbCollection Verbs {
			get {
				DesignerVerbCollection verbs = base.Verbs;				
				if (m_updateDataAdapterVerb == null) m_updateDataAdapterVerb = new DesignerVerb(DesignerStrings.CreateDataAdapter, new EventHandler(OnUpdateDataAdapterVerb));				
				if (verbs.IndexOf(m_updateDataAdapterVerb) == -1) verbs.Add(m_updateDataAdapterVerb);				
				return verbs;
			}
		}
		#endregion
	}
}
