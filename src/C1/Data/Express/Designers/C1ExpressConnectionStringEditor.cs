/*
 * Provides the drop-down editor for a connection string on a C1ExpressConnection, or on a
 * C1ExpressTable that has no ConnectionComponent. EditValue takes one of three paths. For the XML
 * connection type it lists the connections from BdpServices and adds a custom entry. When EnvDTE
 * is loaded and the owned database connection's ConnectionString property declares an editor, it
 * passes the edit to that editor through a RedirectingDescriptorContext. Otherwise it shows a
 * single edit entry. OnSelectItem handles a null selection by opening a BDP form or the OLE DB
 * data link dialog, and it reads m_Connection and m_IUIService, which EditValue must have set
 * first.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Collections;
using System.Reflection;
using System.ComponentModel.Design;
using System.Threading;
using System.Globalization;
using C1.Data.Design;

namespace C1.Data.Express.Designers
{
	/// <summary>
	/// A simple connectionstring editor
	/// </summary>
	public class C1ExpressConnectionStringEditor : C1ExpressDropDownEditor
	{
		/// <summary>
		/// Connection whose string is being edited. EditValue sets it, and OnSelectItem uses its
		/// ConnectionType to pick a dialog and to filter the result.
		/// </summary>
		private C1ExpressConnection m_Connection = null;
		private IUIService m_IUIService = null;
		/// <summary>
		/// True while the data link dialog is open. EditValue then returns the value unchanged, and
		/// OnSelectItem shows a message instead of opening a second dialog.
		/// </summary>
		private bool m_fOpenedEditor = false;
		/// <summary>
		/// Cached result of the EnvDTE probe. m_fVSLibChecked makes the scan run once per editor
		/// instance.
		/// </summary>
		private bool m_fHasVSLib=false;
		private bool m_fVSLibChecked=false;
		#region internal method to init the check for Visual Studio library
		///////////////////////////////////////////////////////////////////////
		private void InitCheckForVsLib()
		{
			// Later calls keep the first answer, even if EnvDTE is loaded afterwards.
			if (m_fVSLibChecked)
				return;

			Assembly[] asmList = System.Threading.Thread.GetDomain().GetAssemblies();
			Assembly EnvDTE = null;
			string s;
			for (int i = 0;i<asmList.Length;i++)
			{
				s= asmList[i].GetName().Name;
				// The name test ignores case and uses the invariant culture. Only the assembly's
				// presence is recorded; the reference itself is not kept.
				if (string.Compare(s,"EnvDTE",true,CultureInfo.InvariantCulture)==0)
				{
					EnvDTE = asmList[i];
					break;
				}
			}

			if (EnvDTE!=null)
			{
				m_fHasVSLib = true;
			}

			m_fVSLibChecked=true;
		}
		#endregion

		#region Override to edit the connectionstring value

		///////////////////////////////////////////////////////////////////////
		public override object EditValue(ITypeDescriptorContext context,IServiceProvider provider,object value)
		{
			// Blocks reentry while the data link dialog from OnSelectItem is still open.
			if (m_fOpenedEditor)
				return value;

			InitCheckForVsLib();

			// If the instance is a table with a ConnectionComponent, or is neither a table nor a
			// connection, the value comes back untouched. A table without one edits its own
			// ExpressConnection.
			C1ExpressConnection connection = context.Instance as C1ExpressConnection;
			if (connection==null)
			{
				C1ExpressTable tbl = context.Instance as C1ExpressTable;
				if (tbl==null || tbl.ConnectionComponent!=null)
					return value;
				else
				{
					connection = tbl.ExpressConnection ;
				}
			}

			if (!InitEditCollection(context, provider))
				return value;

			this.m_Connection = connection;
			this.m_IUIService = (IUIService)provider.GetService(typeof(IUIService));

			if (this.m_Connection.ConnectionType == C1.Data.SchemaObjects.ConnectionTypeEnum.XML)
			{
				Hashtable ht = C1.Data.BdpServices.GetConnections("");
				IDictionaryEnumerator enu = ht.GetEnumerator();
				base.FillListControl();
	
				// The selection defaults to the current value's text. If a listed connection
				// string equals the value exactly, that entry's name is selected instead; when
				// several match, the last one enumerated from the Hashtable wins.
				string selectedName = value.ToString();

				while (enu.MoveNext())
				{
					object oVal = enu.Value;
					string ConnStr = C1.Data.BdpServices.GetConnStrProperty(oVal, "ConnectionString");
					string ConnName = (string)enu.Key;
					if ((string)value == ConnStr)
					{
						selectedName= ConnName;
					}

					AddListViewItem(ConnStr, ConnName);
				}

				// Custom entry with a null value; picking it leads to the BDP form branch in
				// OnSelectItem.
				AddListViewItem(null,DesignerStrings.CustomItemLabel);
				return SelectEditCollection (value, selectedName);
			}
			IComponent dbConnection = C1ExpressDesignTimeHelper.OwnDBConnection(this.m_Connection );
			// The redirected context shows dbConnection and its ConnectionString descriptor as the
			// instance and property, while services and change notifications still go to the
			// original context.
			RedirectingDescriptorContext newCtxt = new RedirectingDescriptorContext(context,dbConnection,DesignerStrings.ConnectionStringProperty);
			PropertyInfo oInfo = dbConnection.GetType().GetProperty(DesignerStrings.ConnectionStringProperty);
			// Redirection needs EnvDTE to be loaded. Only the first EditorAttribute found,
			// inherited ones included, is used. Type.GetType with throwOnError false yields null
			// for an unresolvable name, which falls through to the plain list.
			if (oInfo!=null && m_fHasVSLib)
			{
				object[] atts = oInfo.GetCustomAttributes(typeof(EditorAttribute),true);
				if (atts!=null && atts.Length>0)
				{
					EditorAttribute ea = atts[0] as EditorAttribute;
					if (ea!=null)
					{
						UITypeEditor edRedirect = null;
						Type edType = Type.GetType(ea.EditorTypeName,false);
						if (edType!=null)
							edRedirect = Activator.CreateInstance(edType) as UITypeEditor;
						if (edRedirect!=null)
						{
							// The foreign editor's result is returned directly, bypassing the
							// drop-down selection.
							return edRedirect.EditValue(newCtxt,provider,value);
						}
					}
				}
			}

			base.FillListControl();
			
			AddListViewItem(null,DesignerStrings.EditConnectionItemLabel);
			return SelectEditCollection (value);
		}
		#endregion

		#region Handling the selection changing event
		///////////////////////////////////////////////////////////////////////
		internal protected override void OnSelectItem(object selection,ref object value)
		{
			//New connection string
			if (m_Connection .ConnectionType == C1.Data.SchemaObjects.ConnectionTypeEnum.XML)
			{
				// The BDP form is seeded with the old value. OK returns form.DP, and any other
				// result restores the old value.
				if (selection==null)
				{
					BdpConnectionEditorForm form = new BdpConnectionEditorForm();
					form.DP = (string)m_vsOldValue;
					if (m_IUIService.ShowDialog(form) == System.Windows.Forms.DialogResult.OK)
					{
						value = form.DP;
					}
					else
					{
						value = m_vsOldValue;
					}
					return;
				}
			}
			else if (selection==null)
			{
				if (m_fOpenedEditor)
				{
					this.m_IUIService.ShowMessage(DesignerStrings.DataLinkDialogRunningMessage,
						DesignerStrings.DataExpressProductName,MessageBoxButtons.OK);
					return;
				}

				object newConn = null;
				object objAdo = new Interop.Msdasc.DataLinksClass();
				Interop.Msdasc.IDataSourceLocator dsl = objAdo as Interop.Msdasc.IDataSourceLocator;

				try
				{
					// The flag is set inside try so that finally clears it even if the dialog
					// throws.
					this.m_fOpenedEditor = true;
					newConn = new Interop.Msdasc.ConnectionClass();
					Interop.Msdasc.IConnection conn =
						(Interop.Msdasc.IConnection)newConn;
					string oldConnString = (string)m_vsOldValue ;
					C1.Data.SchemaObjects.ConnectionTypeEnum ConnType  = this.m_Connection .ConnectionType ;
					// An existing string is normalised for the connection type before editing. An
					// empty one is seeded with a provider: the Oracle constant for both Oracle
					// types, the SQL Server constant for ODBC_MSSQL, and the Jet constant for all
					// other types.
					if (oldConnString.Length!=0)
					{
						conn.ConnectionString = C1.Data.SchemaObjects.Connection.InitConnectionStringBeforeEditing(oldConnString,this.m_Connection.ConnectionType);
					}
					else if (ConnType==C1.Data.SchemaObjects.ConnectionTypeEnum.OLE_DB_Oracle||ConnType==C1.Data.SchemaObjects.ConnectionTypeEnum.ODBC_Oracle)		
					{
						conn.ConnectionString = C1.Data.CommonConst.strOracleProvider;
					}
					else if (ConnType==C1.Data.SchemaObjects.ConnectionTypeEnum.ODBC_MSSQL)
					{
						conn.ConnectionString = C1.Data.CommonConst.strSqlServerProvider;
					}
					else
					{
						conn.ConnectionString = C1.Data.CommonConst.strJetProvider;
					}
					bool confirmed;
					// If the first prompt throws, it is retried once with an empty string. An
					// exception from the retry propagates after finally has cleared the flag.
					try
					{
						//invoke the data connection dialog
						confirmed = dsl.PromptEdit(ref newConn);
					}
					catch
					{
						//conn.ConnectionString will be set to an unknown string in case some 
						//error occurs while doing initfilter
						conn.ConnectionString = "";
						confirmed = dsl.PromptEdit(ref newConn);
					}

					// A confirmed dialog's result is filtered for this connection type before
					// becoming the new value.
					if (confirmed && conn.ConnectionString!=null)
					{
						//filter the resulting connectionstring 
						value = C1.Data.SchemaObjects.Connection.FilterConnectionString(conn.ConnectionString,this.m_Connection.ConnectionType);
					}
				}
				finally
				{
					this.m_fOpenedEditor = false;
				}
				return;
			}
			// Non-null selections get the base class handling.
			base.OnSelectItem(selection,ref value);
		}
		#endregion
	}
}
