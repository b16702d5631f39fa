/*
 * Built in code with a field list on the left, a property grid filling the rest and a button row
 * below. Table must be set before showing, since it fills the list and OnOk writes back to it. The
 * list holds the copied field objects themselves, so grid edits change the entries that OnOk hands
 * over.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using C1.Data.Design;

namespace C1.Data.Express.Designers
{
	/// <summary>
	/// Edits copies of an express table's fields: OK puts the copies in place of the table's fields, Cancel leaves
	/// them as they were.
	/// </summary>
	internal class FieldsEditorForm : Form
	{
		internal ListBox fieldsListBox = new ListBox();
		internal PropertyGrid fieldPropertyGrid = new PropertyGrid();
		internal Button addButton = new Button();
		internal Button removeButton = new Button();
		internal Button okButton = new Button();
		internal Button cancelButton = new Button();
		/// <summary>
		/// The table whose Fields OnOk replaces; set only through Table.
		/// </summary>
		private C1ExpressTable m_table;

		public FieldsEditorForm() {
			Text = DesignerStrings.EditFieldsMenu.TrimEnd('.');
			ClientSize = new Size(520, 340);
			StartPosition = FormStartPosition.CenterParent;
			fieldPropertyGrid.Dock = DockStyle.Fill;
			fieldPropertyGrid.PropertyValueChanged += new PropertyValueChangedEventHandler(OnPropertyValueChanged);
			fieldsListBox.Dock = DockStyle.Left;
			fieldsListBox.Width = 180;
			fieldsListBox.IntegralHeight = false;
			fieldsListBox.SelectedIndexChanged += new EventHandler(OnSelectedIndexChanged);
			FlowLayoutPanel buttons = new FlowLayoutPanel();
			buttons.Dock = DockStyle.Bottom;
			buttons.Height = 34;
			// Buttons appear left to right in the order added; Cancel has no handler and closes
			// through its DialogResult.
			AddButton(buttons, addButton, "Add", new EventHandler(OnAdd));
			AddButton(buttons, removeButton, "Remove", new EventHandler(OnRemove));
			AddButton(buttons, okButton, "OK", new EventHandler(OnOk));
			AddButton(buttons, cancelButton, "Cancel", null);
			// OK runs OnOk on click and then closes with OK through its DialogResult.
			okButton.DialogResult = DialogResult.OK;
			cancelButton.DialogResult = DialogResult.Cancel;
			AcceptButton = okButton;
			CancelButton = cancelButton;
			// Docking lays out the last added control first, so the grid fills what the list and buttons leave.
			Controls.Add(fieldPropertyGrid);
			Controls.Add(fieldsListBox);
			Controls.Add(buttons);
		}

		private static void AddButton(FlowLayoutPanel panel, Button button, string text, EventHandler click) {
			button.Text = text;
			if (click != null) button.Click += click;
			panel.Controls.Add(button);
		}

		internal C1ExpressTable Table {
			set {
				m_table = value;
				fieldsListBox.Items.Clear();
				// Each copy is built from the field's name, data type and database table name.
				foreach (C1ExpressField field in value.Fields) {
					fieldsListBox.Items.Add(new C1ExpressField(field.Name, field.DataType, field.DbTableName));
				}
				// Selecting the first copy puts it in the grid through OnSelectedIndexChanged; an
				// empty table leaves nothing selected.
				if (fieldsListBox.Items.Count > 0) fieldsListBox.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// A new field belongs to no database table, e.g. "ExpressField1".
		/// </summary>
		private void OnAdd(object sender, EventArgs e) {
			string name = C1.Data.SchemaObjects.Schema.GetUniqueName(fieldsListBox.Items, DesignerStrings.ExpressFieldName, DesignerStrings.ExpressFieldName + "1");
			// The new field is typed as string and selected at once, so the grid shows it.
			fieldsListBox.SelectedIndex = fieldsListBox.Items.Add(new C1ExpressField(name, typeof(string).FullName, ""));
		}

		private void OnRemove(object sender, EventArgs e) {
			int index = fieldsListBox.SelectedIndex;
			if (index < 0) return;
			fieldsListBox.Items.RemoveAt(index);
			// Selects the entry now at the removed index, or the new last one: removing index 2 of
			// 3 entries selects index 1, and removing the only entry sets -1, so the grid is also
			// cleared explicitly.
			fieldsListBox.SelectedIndex = Math.Min(index, fieldsListBox.Items.Count - 1);
			if (fieldsListBox.Items.Count == 0) fieldPropertyGrid.SelectedObject = null;
		}

		private void OnSelectedIndexChanged(object sender, EventArgs e) {
			fieldPropertyGrid.SelectedObject = fieldsListBox.SelectedItem;
		}

		/// <summary>
		/// Shows a renamed field under its new name.
		/// </summary>
		private void OnPropertyValueChanged(object sender, PropertyValueChangedEventArgs e) {
			int index = fieldsListBox.SelectedIndex;
			// Putting the same object back into its slot makes the list box read its text again.
			if (index >= 0) fieldsListBox.Items[index] = fieldsListBox.Items[index];
		}

		private void OnOk(object sender, EventArgs e) {
			// The table takes the list's objects in list order, so added fields join, removed ones
			// are gone and edits are kept.
			m_table.Fields.Clear();
			foreach (C1ExpressField field in fieldsListBox.Items) {
				m_table.Fields.Add(field);
			}
		}
	}
}
