/*
 * Property editor for select command text that chooses its behavior from the command type of the
 * edited table. For a stored procedure it fetches procedure names from the table's connection
 * through SchemaImporter and offers them in a sorted drop-down. For any other command type it
 * opens SelectSqlEditorForm as a modal dialog holding the current text. The edSvc field links
 * EditValue to the list's Click handler, which closes the drop-down.
 */
using System;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Design;

using C1.Data;
using C1.Data.SchemaObjects;

namespace C1.Data.Design
{
	public class SelectSqlEditor : UITypeEditor
	{
		private IWindowsFormsEditorService edSvc;

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			// Without a context the command type is unknown, so the modal SQL dialog is used.
			if(context==null)
				return UITypeEditorEditStyle.Modal;

			CommandTypeEnum cmdType = GetCommandType(context.Instance);
			if(cmdType==CommandTypeEnum.StoredProcedure)
				return UITypeEditorEditStyle.DropDown;

			return UITypeEditorEditStyle.Modal;
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			if(context == null)
				return value;

			CommandTypeEnum cmdType = GetCommandType(context.Instance);
			if(cmdType==CommandTypeEnum.StoredProcedure)
			{
				/* Get an IWindowsFormsEditorService object from
				 * the provider parameter. */ 
				edSvc = (IWindowsFormsEditorService)provider.GetService(
					typeof(IWindowsFormsEditorService));
				
				if (edSvc == null)
					return value;
				
				/* Create the listbox */

				ListBox lb = new ListBox();
				// Queries the database while the editor opens, using the connection type and
				// string read from the instance. For an instance that is neither kind, this passes
				// an OLE DB type and an empty string.
				StringCollection col=SchemaImporter.GetStoredProcedures(GetCommandConnectionType(context.Instance), GetCommandConnectionString(context.Instance));
				foreach(string s in col)
				{
					lb.Items.Add(s);
				}
				// Sorting is turned on before IndexOf, so the preselected index matches the sorted
				// order.
				lb.Sorted = true;
				lb.Click += new EventHandler(listBox_Click);
				lb.BorderStyle = BorderStyle.None;

				int index = -1;
				if(value!=null)
					index = lb.Items.IndexOf((string)value);
				if(index > -1)
					lb.SelectedIndex = index;

				/* Put the listbox on the dropdown UI */
				/* Pop 'er up! */
				edSvc.DropDownControl(lb);

				/* Clean up */
				edSvc = null;

				object selected = lb.SelectedItem;
				if (selected == null)
					// Nothing selected, return old value
					return value;
				else
					// Use new selected value
					return lb.Items[lb.SelectedIndex];
			}

            SelectSqlEditorForm frm = new SelectSqlEditorForm();
            
            // For dialect info, the dialog caption names the last-identity select command instead
            // of the default caption.
            if (context.Instance is SchemaObjects.SqlDialectInfo)
                frm.Text = CommonConst.strLastIdentitySelectCmdCaption;

            frm.SqlTextBox.Text = value != null ? value.ToString() : "";
			DialogResult result = frm.ShowDialog();
			string text = frm.SqlTextBox.Text;
			frm.Dispose();
			// Returns the new text only when OK was pressed and the text differs from the old
			// value; equal text keeps the original object.
			if (result==DialogResult.OK && !text.Equals(value))
			{
				return text;
			}

			return value;
		}

		/// <summary>
		/// Express tables report CommandType and DbTable reports SelectCommandType; anything else,
		/// or null, counts as Unknown and gets the modal dialog.
		/// </summary>
		private CommandTypeEnum GetCommandType(object instance)
		{
			if (instance == null)
				return CommandTypeEnum.Unknown;
			else if (instance is IExpressTable)
				return ((IExpressTable)instance).CommandType;
			else if (instance is DbTable)
				return ((DbTable)instance).SelectCommandType;
			return CommandTypeEnum.Unknown; 
		}

		private ConnectionTypeEnum GetCommandConnectionType(object instance)
		{
			if (instance == null)
				return ConnectionTypeEnum.OleDBConnection;
			else if (instance is IExpressTable)
				return ((IExpressTable)instance).ConnectionType;
			else if (instance is DbTable && ((DbTable)instance).Connection != null)
				return ((DbTable)instance).Connection.ConnectionType;
			return ConnectionTypeEnum.OleDBConnection; 
		}

		private string GetCommandConnectionString(object instance)
		{
			if (instance == null)
				return "";
			else if (instance is IExpressTable)
				return ((IExpressTable)instance).InternalConnectionString;
			else if (instance is DbTable && ((DbTable)instance).Connection != null)
				return ((DbTable)instance).Connection.ConnectionString;
			return ""; 
		}

		private void listBox_Click(object sender, EventArgs e)
		{
			edSvc.CloseDropDown();
		}
	}
}
