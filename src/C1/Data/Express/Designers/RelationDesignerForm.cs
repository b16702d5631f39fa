/*
 * Provides a dialog for editing a connection's relations: parent and child tables, the view inside
 * a composite table, join field pairs, referential rules and flags. Setting Connection loads the
 * table names and relations and selects the first relation. Each selection change in the list view
 * points m_relation at that item's relation, and UpdateDisplay copies it into the controls.
 * Control handlers write straight into m_relation and then call UpdateDisplay again; the
 * _initializing flag stops them from firing while UpdateDisplay sets controls itself. Pressing OK
 * runs AreRelationsValid and keeps the dialog open at the first invalid relation.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Globalization;
using C1.Data.Express;
using C1.Data.Design;
using C1.Data.SchemaObjects;

namespace C1.Data.Express.Designers
{
	public partial class RelationDesignerForm : System.Windows.Forms.Form
	{
		private Label label13;
		private Label label14;
		private Label label15;
		private ComboBox Parentcombo;
		private ComboBox Childcombo;
		private ComboBox ParentMastercombo;
		private ComboBox ChildMastercombo;
		private Label label16;
		private Button buttonOK;
		private Button buttonCancel;
		private ListView listView1;
		private ListBox listBox1;
		private CheckBox MasterDetailCheckBox;
		private CheckBox EnforceConstraintsCheckBox;
		private Button NewButton;
		private Button RemoveButton;
		private Button EditJoinButton;
		private Button DeleteJoinButton;
		private Button NewJoinButton;
		private Label DisplayNameLabel;
		private Label label1;
		private System.Windows.Forms.ToolTip toolTip1;
		private ImageList relationsImages;
		private ColumnHeader columnHeader1;
		private ComboBox comboBoxUpdateRule;
		private ComboBox comboBoxDeleteRule;
		private TextBox textBoxDisplayName;
		private Label labelMasterTable;
		private Label labelDetailTable;
		private Label labelRelationsName;
		private Button buttonMoveUp;
		private Button buttonMoveDown;
		private ContextMenu contextMenu1;
		private MenuItem menuItemMoveDown;
		private MenuItem menuItemMoveUp;
		private CheckBox checkBoxGetRowsEvent;
		private IContainer components;

		/// <summary>
		/// The connection being edited; its Relations list and the list view items are kept in the
		/// same order so one index addresses both.
		/// </summary>
		C1ExpressConnection m_connection;
		/// <summary>
		/// The relation shown in the controls, or null when nothing is selected; the property
		/// handlers write their changes into it.
		/// </summary>
		C1ExpressRelation m_relation;
		/// <summary>
		/// True while controls are being set from code, so the change handlers return early instead
		/// of writing those values back into the relation.
		/// </summary>
		bool _initializing;

		internal C1ExpressConnection Connection
		{
			get 
			{ 
				return m_connection; 
			}

			set
			{
				_initializing = true;

				m_connection = value;

				FillSchema();

				listView1.Items.Clear();

				// Each list item's Tag holds the relation it shows, which is how the selection and
				// move handlers find the relation behind an item.
				for (int i = 0; i < value.Relations.Count; i++)
				{
					C1ExpressRelation rel = value.Relations[i];
					C1ExpressDesignTimeHelper.SetNewlyAdded(rel, false);
					ListViewItem item = listView1.Items.Add(rel.SchemaRelationName);
					item.Tag = value.Relations[i];
				}
				
				// Selecting item 0 raises ListView_SelectedIndexChanged, which calls
				// UpdateDisplay. With no relations no selection event fires, so UpdateDisplay is
				// called directly to clear and disable the controls.
				if (listView1.Items.Count > 0)
				{
					m_relation = listView1.Items[0].Tag as C1ExpressRelation;
					listView1.Items[0].Selected = true;
				}
				else
				{
					m_relation = null;
					UpdateDisplay();
				}

				_initializing = false;
			}
		}

		//========================================================================
		// Construction

		public RelationDesignerForm()
		{
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}

		// Load table list from database schema
		private void FillSchema()
		{
			int i;

			// Both table combos receive the table names in the same order; UpdateDisplay and the
			// combo handlers later match tables by these names.
			for (i = 0; i < m_connection.ExpressTables.Count; i++)
			{
				C1ExpressTable expressTable = m_connection.ExpressTables[i];

				if (expressTable != null)
				{
					Parentcombo.Items.Add(expressTable.TableName);
					Childcombo.Items.Add(expressTable.TableName);
				}
			}

			SchemaImporter importer = new SchemaImporter(C1ExpressDesignTimeHelper.Schema(m_connection), m_connection.ConnectionType);

			// The importer is opened only for the tables in use: a composite table contributes the
			// name of each of its views, and any other table its DbTableName. The importer is then
			// passed to RefreshConnectionSchema for the connection.
			ArrayList tableNames = new ArrayList();

			for (int i1 = 0; i1 < C1ExpressDesignTimeHelper.ExpressTablesArray(m_connection).Count; i1++)
			{
				C1ExpressTable expressTable = C1ExpressDesignTimeHelper.ExpressTablesArray(m_connection)[i1] as C1ExpressTable;

				if (C1ExpressDesignTimeHelper.IsComposite(expressTable))
				{
					CompositeTable compositeTable = C1ExpressDesignTimeHelper.Schema(expressTable).Tables[expressTable.SchemaTableName] as CompositeTable;
					for (int j = 0; j < compositeTable.CompositeTableDef.TableViews.Count; j++)
						tableNames.Add(compositeTable.CompositeTableDef.TableViews[j].Name);
				}
				else
				{
					tableNames.Add(expressTable.DbTableName);
				}
			}

			importer.Open(m_connection.ConnectionString, false, tableNames);

			DesignerActions.RefreshConnectionSchema(m_connection, importer);
		}

		//-------------------------------------------------------------------
		private void UpdateDisplay()
		{
			// Copies m_relation into every control while _initializing suppresses the change
			// handlers; when m_relation is null, the controls are cleared and disabled instead.
			_initializing = true;

			bool enabled = m_relation != null;

			Parentcombo.Enabled = enabled;
			Childcombo.Enabled = enabled;
			ParentMastercombo.Enabled = enabled;
			ChildMastercombo.Enabled = enabled;
			MasterDetailCheckBox.Enabled = enabled;
			checkBoxGetRowsEvent.Enabled = enabled;
			EnforceConstraintsCheckBox.Enabled = enabled;
			comboBoxUpdateRule.Enabled = enabled;
			comboBoxDeleteRule.Enabled = enabled;
			textBoxDisplayName.Enabled = enabled;
			RemoveButton.Enabled = enabled;

			if (m_relation == null)
			{
				NewJoinButton.Enabled = false;
				DeleteJoinButton.Enabled = false;
				EditJoinButton.Enabled = false;

				textBoxDisplayName.Text = "";
				Parentcombo.SelectedIndex = -1;
				Childcombo.SelectedIndex = -1;
				ParentMastercombo.Items.Clear();
				ChildMastercombo.Items.Clear();
				listBox1.Items.Clear();
				MasterDetailCheckBox.Checked = false;
				checkBoxGetRowsEvent.Checked = false;
				EnforceConstraintsCheckBox.Checked = false;
				buttonMoveDown.Enabled = false;
				buttonMoveUp.Enabled = false;
				return;
			}
			else
			{
				// Move Up is disabled on the first item and Move Down on the last; with three
				// items, index 0 enables only Down and index 2 only Up.
				buttonMoveUp.Enabled = listView1.SelectedItems.Count > 0 ? listView1.SelectedItems[0].Index > 0 : false;
				buttonMoveDown.Enabled = listView1.SelectedItems.Count > 0 ? listView1.SelectedItems[0].Index < listView1.Items.Count-1 : false;

				// The name is refreshed first because it is shown below in both the text box and
				// the selected list item.
				C1ExpressDesignTimeHelper.RefreshSchemaRelationName(m_relation);

				// IndexOf yields -1 when the table is unset or its name is not in the combo, which
				// leaves the combo with no selection.
				Parentcombo.SelectedIndex = Parentcombo.Items.IndexOf(m_relation.ParentTable != null ? m_relation.ParentTable.TableName : "");
				Childcombo.SelectedIndex = Childcombo.Items.IndexOf(m_relation.ChildTable != null ? m_relation.ChildTable.TableName : "");

				// The view combos apply only to composite tables. Each combo is refilled from its
				// current table's views before the stored main table name is selected, because the
				// parent or child table may have changed since the last refresh.
				ParentMastercombo.Enabled = m_relation.ParentTable != null ? C1ExpressDesignTimeHelper.IsComposite(m_relation.ParentTable) : false;
				labelMasterTable.Enabled = ParentMastercombo.Enabled;
				if (ParentMastercombo.Enabled)
				{
					ReParentMasterTable();
					ParentMastercombo.SelectedIndex = ParentMastercombo.Items.IndexOf(m_relation.MainParentTableName);
				}
				else
					ParentMastercombo.SelectedIndex = -1;

				ChildMastercombo.Enabled = m_relation.ChildTable != null ? C1ExpressDesignTimeHelper.IsComposite(m_relation.ChildTable) : false;
				labelDetailTable.Enabled = ChildMastercombo.Enabled;
				if (ChildMastercombo.Enabled)
				{
					ReParentChildTable();
					ChildMastercombo.SelectedIndex = ChildMastercombo.Items.IndexOf(m_relation.MainChildTableName);
				}
				else
					ChildMastercombo.SelectedIndex = -1;

				listBox1.Items.Clear();
				for (int i = 0; i < m_relation.Joins.Count; i++)
					listBox1.Items.Add(C1ExpressDesignTimeHelper.ParentTableName(m_relation) + "." + m_relation.Joins[i].ParentFieldName + " = " + C1ExpressDesignTimeHelper.ChildTableName(m_relation) + "." + m_relation.Joins[i].ChildFieldName);
				// A join can be added only once both tables are set and a view is chosen for each
				// composite table, since RunJoinEditor needs a concrete table to list fields.
				NewJoinButton.Enabled = (Parentcombo.SelectedIndex != -1 && (!(ParentMastercombo.Enabled) || ParentMastercombo.SelectedIndex > -1) && Childcombo.SelectedIndex != -1 && (!(ChildMastercombo.Enabled) || ChildMastercombo.SelectedIndex > -1));
				// Selecting the first join resets the join selection on every refresh, which is
				// why EditJoinButton_Click restores its index afterwards.
				if (listBox1.Items.Count > 0)
					listBox1.SelectedIndex = 0;
				EditJoinButton.Enabled = listBox1.SelectedIndex > -1;
				DeleteJoinButton.Enabled = listBox1.SelectedIndex > -1;

				MasterDetailCheckBox.Checked = m_relation.MasterDetail;
				checkBoxGetRowsEvent.Checked = m_relation.GetRowsEvent;
				EnforceConstraintsCheckBox.Checked = m_relation.EnforceConstraints;
				// The rule combos are indexed by enum value, so their items must stay in the order
				// of ReferentialIntegrityRuleEnum.
				comboBoxUpdateRule.SelectedIndex = (int)m_relation.UpdateRule;
				comboBoxDeleteRule.SelectedIndex = (int)m_relation.DeleteRule;
				textBoxDisplayName.Text = m_relation.SchemaRelationName;

				if (listView1.SelectedItems.Count == 1)
					listView1.SelectedItems[0].Text = m_relation.SchemaRelationName;
			}

			_initializing = false;
		}

		// Build the join editor form for a new or an existing join
		private AddJoinForm RunJoinEditor(int joinIndex)
		{
			// Returns null, so the caller shows nothing, when either table is unset or its schema
			// table cannot be found; for a composite table the fields come from the chosen view's
			// table. An index of -1 builds an editor for a new join; any other index preselects
			// that join's fields by name.
			AddJoinForm addJoinForm = new AddJoinForm();

			if (m_relation.ParentTable != null)
			{
				Table parentSchemaTable = null;
				if (C1ExpressDesignTimeHelper.IsComposite(m_relation.ParentTable))
				{
					CompositeTable compositeDef = C1ExpressDesignTimeHelper.Schema(m_relation.ParentTable).Tables[m_relation.ParentTable.SchemaTableName] as CompositeTable;
					TableView tableView = compositeDef.CompositeTableDef.TableViews[m_relation.MainParentTableName] as TableView;
					if (tableView != null)
						parentSchemaTable = tableView.Table;
				}
				else
				{
					parentSchemaTable = C1ExpressDesignTimeHelper.Schema(m_relation.ParentTable).Tables[m_relation.ParentTable.SchemaTableName];
				}

				if (parentSchemaTable == null)
					return null;

				for (int i = 0; i < parentSchemaTable.Fields.Count; i++)
					addJoinForm.comboBoxParent.Items.Add(parentSchemaTable.Fields[i].Name);
			}
			else
				return null;

			if (m_relation.ChildTable != null)
			{
				Table childSchemaTable = null;
				if (C1ExpressDesignTimeHelper.IsComposite(m_relation.ChildTable))
				{
					CompositeTable compositeDef = C1ExpressDesignTimeHelper.Schema(m_relation.ChildTable).Tables[m_relation.ChildTable.SchemaTableName] as CompositeTable;
					TableView tableView = compositeDef.CompositeTableDef.TableViews[m_relation.MainChildTableName] as TableView;
					if (tableView != null)
						childSchemaTable = tableView.Table;
				}
				else
				{
					childSchemaTable = C1ExpressDesignTimeHelper.Schema(m_relation.ChildTable).Tables[m_relation.ChildTable.SchemaTableName];
				}

				if (childSchemaTable == null)
					return null;

				for (int i = 0; i < childSchemaTable.Fields.Count; i++)
					addJoinForm.comboBoxChild.Items.Add(childSchemaTable.Fields[i].Name);
			}
			else
				return null;

			if (joinIndex > -1)
			{
				addJoinForm.comboBoxParent.SelectedIndex = addJoinForm.comboBoxParent.Items.IndexOf(m_relation.Joins[joinIndex].ParentFieldName);
				addJoinForm.comboBoxChild.SelectedIndex = addJoinForm.comboBoxChild.Items.IndexOf(m_relation.Joins[joinIndex].ChildFieldName);
			}

			return addJoinForm;
		}

		/// <summary>
		/// Refills the parent view combo with the composite table's view names; for an unset or
		/// non-composite parent table, the combo ends up empty.
		/// </summary>
		private void ReParentMasterTable()
		{
			if (m_relation == null)
				return;

			ParentMastercombo.Items.Clear();

			CompositeTable compositeTable = null;
			if (m_relation.ParentTable != null && C1ExpressDesignTimeHelper.IsComposite(m_relation.ParentTable))
				compositeTable = C1ExpressDesignTimeHelper.Schema(m_relation.ParentTable).Tables[m_relation.ParentTable.SchemaTableName] as CompositeTable;

			if (compositeTable == null)
				return;

			for (int i = 0; i < compositeTable.CompositeTableDef.TableViews.Count; i++)
				ParentMastercombo.Items.Add(compositeTable.CompositeTableDef.TableViews[i].Name);
		}

		/// <summary>
		/// Same as ReParentMasterTable, applied to the child table and its view combo.
		/// </summary>
		private void ReParentChildTable()
		{
			if (m_relation == null)
				return;

			ChildMastercombo.Items.Clear();

			CompositeTable compositeTable = null;
			if (m_relation.ChildTable != null && C1ExpressDesignTimeHelper.IsComposite(m_relation.ChildTable))
				compositeTable = C1ExpressDesignTimeHelper.Schema(m_relation.ChildTable).Tables[m_relation.ChildTable.SchemaTableName] as CompositeTable;

			if (compositeTable == null)
				return;

			for (int i = 0; i < compositeTable.CompositeTableDef.TableViews.Count; i++)
				ChildMastercombo.Items.Add(compositeTable.CompositeTableDef.TableViews[i].Name);
		}

		void ShowError(string msg)
		{
			MessageBox.Show(msg, DesignerStrings.DataExpressProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
		}

		/// <summary>
		/// Checks the relations in list order and stops at the first failure, showing one message
		/// that names that relation. A relation is rejected when a table is missing, when a
		/// composite table has no view chosen, or when it has no joins and GetRowsEvent is off.
		/// </summary>
		private bool AreRelationsValid()
		{
			for (int i = 0; i < m_connection.Relations.Count; i++)
			{
				C1ExpressRelation relation = m_connection.Relations[i];

				if (relation.ParentTable == null || C1ExpressDesignTimeHelper.ChildTableName(relation) == null)
				{
					ShowError(string.Format(CultureInfo.CurrentUICulture, DesignerStrings.RelationParentChildMissing, relation.SchemaRelationName));
					return false;
				}
				if (relation.ParentTable != null && C1ExpressDesignTimeHelper.IsComposite(relation.ParentTable) && relation.MainParentTableName.Length == 0)
				{
					ShowError(string.Format(CultureInfo.CurrentUICulture, DesignerStrings.RelationUsingFieldsMissing, relation.SchemaRelationName));
					return false;
				}
				if (relation.ChildTable != null && C1ExpressDesignTimeHelper.IsComposite(relation.ChildTable) && relation.MainChildTableName.Length == 0)
				{
					ShowError(string.Format(CultureInfo.CurrentUICulture, DesignerStrings.RelationUsingFieldsMissing, relation.SchemaRelationName));
					return false;
				}
				if (relation.Joins.Count == 0 && relation.GetRowsEvent == false)
				{
					ShowError(string.Format(CultureInfo.CurrentUICulture, DesignerStrings.RelationJoinsMissing, relation.SchemaRelationName));
					return false;
				}
			}

			return true;
		}

		//========================================================================
		// Event handlers

		private void NewButton_Click(object sender, System.EventArgs e)
		{
			// Selecting the new item raises the list view's selection handler, which takes
			// m_relation from the item's Tag and refreshes the controls.
			m_relation = new C1ExpressRelation(m_connection);
			ListViewItem item = listView1.Items.Add(m_relation.ToString());
			item.Tag = m_relation;
			item.Selected = true;
		}

		private void Parentcombo_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (_initializing)
				return;

			// Looks the table up by the selected name; if nothing matches, ParentTable is left
			// unchanged.
			for (int i = 0; i < C1ExpressDesignTimeHelper.ExpressTablesArray(m_connection).Count; i++)
			{
				C1ExpressTable table = C1ExpressDesignTimeHelper.ExpressTablesArray(m_connection)[i] as C1ExpressTable;
				if (table != null && table.TableName == Parentcombo.SelectedItem.ToString())
				{
					m_relation.ParentTable = table;
					break;
				}
			}

			UpdateDisplay();
		}

		private void Childcombo_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (_initializing)
				return;

			// Uses the same name lookup as the parent handler, assigning ChildTable instead.
			for (int i = 0; i < C1ExpressDesignTimeHelper.ExpressTablesArray(m_connection).Count; i++)
			{
				C1ExpressTable table = C1ExpressDesignTimeHelper.ExpressTablesArray(m_connection)[i] as C1ExpressTable;
				if (table.TableName == Childcombo.SelectedItem.ToString())
				{
					m_relation.ChildTable = table;
					break;
				}
			}

			UpdateDisplay();
		}

		private void ListView_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// With no selection, m_relation becomes null and UpdateDisplay clears and disables the
			// editors; otherwise the relation comes from the selected item's Tag.
			if (listView1.SelectedItems.Count == 0)
				m_relation = null;
			else
				m_relation = listView1.SelectedItems[0].Tag as C1ExpressRelation;

			UpdateDisplay();
		}

		private void ParentMastercombo_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (_initializing)
				return;

			// The chosen view decides which table's fields RunJoinEditor lists for this relation.
			m_relation.MainParentTableName = ParentMastercombo.SelectedItem.ToString();
			UpdateDisplay();
		}

		private void ChildMastercombo_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (_initializing)
				return;

			m_relation.MainChildTableName = ChildMastercombo.SelectedItem.ToString();
			UpdateDisplay();
		}

		private void NewJoinButton_Click(object sender, System.EventArgs e)
		{
			if (m_relation == null)
				return;

			AddJoinForm addJoinForm = RunJoinEditor(-1);
			if (addJoinForm != null && addJoinForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				// The new join takes the two field names selected in the editor, and UpdateDisplay
				// then adds it to the join list.
				m_relation.Joins.Add(addJoinForm.comboBoxParent.SelectedItem.ToString(), addJoinForm.comboBoxChild.SelectedItem.ToString());
				UpdateDisplay();
			}
		}

		private void RemoveButton_Click(object sender, System.EventArgs e)
		{
			if (listView1.SelectedItems.Count == 0)
				return;

			// The same index is removed from Relations and from the list view, which relies on
			// both being in the same order. Selecting item 0 afterwards refreshes the controls
			// through the selection handler; an empty list is cleared directly.
			int index = m_connection.Relations.IndexOf(m_relation);
			if (index > -1)
			{
				m_connection.Relations.RemoveAt(index);
				listView1.Items.RemoveAt(index);

				if (listView1.Items.Count > 0)
					listView1.Items[0].Selected = true;
				else
				{
					m_relation = null;
					UpdateDisplay();
				}
			}
		}

		private void EnforceConstraintsCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			if (_initializing || m_relation == null)
				return;

			m_relation.EnforceConstraints = EnforceConstraintsCheckBox.Checked;

			UpdateDisplay();
		}

		private void EventCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			if (_initializing || m_relation == null)
				return;

			// With GetRowsEvent on, a relation that has no joins passes AreRelationsValid.
			m_relation.GetRowsEvent = checkBoxGetRowsEvent.Checked;

			UpdateDisplay();
		}

		private void MasterDetailCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			if (_initializing || m_relation == null)
				return;

			m_relation.MasterDetail = MasterDetailCheckBox.Checked;

			UpdateDisplay();
		}

		private void EditJoinButton_Click(object sender, System.EventArgs e)
		{
			// The index is saved because UpdateDisplay reselects the first join; it is restored
			// afterwards so the edited join stays selected.
			int joinIndex = this.listBox1.SelectedIndex;

			if (joinIndex == -1)
				return;

			AddJoinForm addJoinForm = RunJoinEditor(this.listBox1.SelectedIndex);
			if (addJoinForm != null && addJoinForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				m_relation.Joins[this.listBox1.SelectedIndex].ParentFieldName = addJoinForm.comboBoxParent.SelectedItem.ToString();
				m_relation.Joins[this.listBox1.SelectedIndex].ChildFieldName = addJoinForm.comboBoxChild.SelectedItem.ToString();
				UpdateDisplay();
				this.listBox1.SelectedIndex = joinIndex;
			}
		}

		private void DeleteJoinButton_Click(object sender, System.EventArgs e)
		{
			if (listBox1.SelectedItem == null)
				return;

			m_relation.Joins.RemoveAt(this.listBox1.SelectedIndex);
			UpdateDisplay();
		}

		private void comboBoxDeleteRule_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (_initializing || m_relation == null)
				return;

			// No refresh follows because no other control on the form depends on the rules.
			m_relation.DeleteRule = (ReferentialIntegrityRuleEnum)comboBoxDeleteRule.SelectedIndex;
		}

		private void comboBoxUpdateRule_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (_initializing || m_relation == null)
				return;

			m_relation.UpdateRule = (ReferentialIntegrityRuleEnum)comboBoxUpdateRule.SelectedIndex;
		}

		private void okButton_Click(object sender, System.EventArgs e)
		{
			// Setting DialogResult to None keeps the dialog open so the user can correct the
			// relation that was reported.
			if (!AreRelationsValid())
				this.DialogResult = DialogResult.None;
		}

		private void editListItem_Click(object sender, System.EventArgs e)
		{
			// Reuses the Edit button's logic for the selected join; that handler ignores its
			// arguments, so nulls are passed.
			if (listBox1.SelectedIndex > -1)
				EditJoinButton_Click(null, null);
		}

		private void displayNameTextBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (_initializing == true || m_relation == null)
				return;

			// Commits the name when the text box is validated and shows the same text on the
			// selected list item.
			m_relation.SchemaRelationName = textBoxDisplayName.Text;

			if (listView1.SelectedItems.Count == 1)
				listView1.SelectedItems[0].Text = textBoxDisplayName.Text;
		}

		/// <summary>
		/// Swaps the relation with the one above, then rebuilds the list item in its new slot. With
		/// index 2 selected, a copy is inserted at 1, which pushes the original to 3. The
		/// original's Tag and image are copied before it is removed, so the list and Relations stay
		/// in the same order.
		/// </summary>
		private void buttonMoveUp_Click(object sender, System.EventArgs e)
		{
			if (listView1.SelectedItems.Count == 0 || listView1.SelectedIndices[0] == 0)
				return;

			int oldIndex = listView1.SelectedIndices[0];
			C1ExpressDesignTimeHelper.Swap(m_connection.Relations, oldIndex, oldIndex - 1);
			ListViewItem item = listView1.Items.Insert(oldIndex - 1, listView1.Items[oldIndex].Text);
			item.Tag = listView1.Items[oldIndex+1].Tag;
			item.ImageIndex = listView1.Items[oldIndex+1].ImageIndex;
			listView1.Items.RemoveAt(oldIndex+1);
			item.Selected = true;
		}

		/// <summary>
		/// With index 2 selected, the relation swaps with the one at 3. A copy of item 3 is
		/// inserted at 2, which shifts the selected item to 3 and the copied item to 4. Item 4's
		/// Tag and image are taken before it is removed, so the moved relation ends at 3 and is
		/// selected there.
		/// </summary>
		private void buttonMoveDown_Click(object sender, System.EventArgs e)
		{
			if (listView1.SelectedItems.Count == 0 || listView1.SelectedIndices[0] == listView1.Items.Count - 1)
				return;

			int oldIndex = listView1.SelectedIndices[0];
			C1ExpressDesignTimeHelper.Swap(m_connection.Relations, oldIndex, oldIndex + 1);
			ListViewItem item = listView1.Items.Insert(oldIndex, listView1.Items[oldIndex + 1].Text);
			item.Tag = listView1.Items[oldIndex+2].Tag;
			item.ImageIndex = listView1.Items[oldIndex+2].ImageIndex;
			listView1.Items.RemoveAt(oldIndex+2);
			listView1.Items[oldIndex+1].Selected = true;
		}

		/// <summary>
		/// The move-up menu item follows the Remove button, which UpdateDisplay enables whenever a
		/// relation is selected.
		/// </summary>
		private void contextMenu1_Popup(object sender, System.EventArgs e)
		{
			menuItemMoveUp.Enabled = RemoveButton.Enabled;
		}
	}
}
