/*
 * Edits a composite table definition as a tree of table views linked by view relations, where each
 * view relation wraps a SimpleRelation whose join conditions pair a parent field with a child
 * field. Setting Table rebuilds the tree from the definition. Selecting a node then drives the
 * joins list and the read-only and constraints check boxes, and those controls write straight back
 * into the selected view or relation. Menus and dialogs add tables and joins to the same
 * definition and schema. OK validates every view and relation, and resyncs the fields of a
 * composite express table. Table must be set before the form's events run, because nearly every
 * handler dereferences it.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using C1.Data;
using C1.Data.Design;
using C1.Data.Express;
using C1.Data.SchemaObjects;

namespace C1.Data.Express.Designers
{
	public partial class TableDesignerForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button addTableButton;
		private System.Windows.Forms.Button removeTableButton;
		private System.Windows.Forms.Label readOnlyLabel;
		private System.Windows.Forms.ContextMenu tableTreeContextMenu;
		private System.Windows.Forms.MenuItem relatedTableMenu;
		private System.Windows.Forms.MenuItem childTableMenu;
		private System.Windows.Forms.MenuItem topLevelMenu;
		private System.Windows.Forms.TreeView tableTreeView;
		private System.Windows.Forms.ListBox joinsList;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.Button removeJoinButton;
		private System.Windows.Forms.Button joinButton;
		private System.Windows.Forms.Label joinsLabel;
		private System.Windows.Forms.MenuItem addMenu;
		private System.Windows.Forms.CheckBox readOnlyCheckBox;
		private System.Windows.Forms.MenuItem removeMenu;
		private System.Windows.Forms.ImageList TreeImageList;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.Button buttonConstraintsDesigner;
		private System.Windows.Forms.Button buttonHelp;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.CheckBox checkBoxConstraints;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Guard lowered while OnTableTreeViewAfterSelect loads the check boxes, so their change
		/// handlers do not write the loaded values back into the view or relation.
		/// </summary>
		private bool checkBoxesFilled;
		/// <summary>
		/// Composite table whose CompositeTableDef views and relations this form edits in place;
		/// assigned only through the Table property.
		/// </summary>
		private C1.Data.SchemaObjects.CompositeTable table = null;
		private C1ExpressTable tableObject = null;
		private SchemaImporter importer = null;

		public TableDesignerForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
		//Fills joins for a relation between two selected tables
        private void FillJoins()
        {
            // Clearing first leaves the list empty when the selection is the root or nothing,
            // because then no relation is found.
            this.joinsList.Items.Clear();
			bool reverse = false;
			SimpleRelation r = GetSelectedRelation( ref reverse );
            if (r == null)
                return;

			// List positions match positions in r.Joins; removeJoinButton_Click and
			// joinsList_SelectedIndexChanged index the joins by the list's SelectedIndex.
			for(int i = 0; i < r.Joins.Count; i++)
                this.joinsList.Items.Add( GetJoinString( r.Joins[i], reverse ) );
		}

		//Broker
		private SimpleRelation GetSelectedRelation()
		{
			bool reverse = false;
			return GetSelectedRelation( ref reverse );
		}

		//Gets the relation selected in the tableTreeView
		private SimpleRelation GetSelectedRelation( ref bool lookReverse )
		{
			// The relation is looked up by the pair (tree parent view, selected view); lookReverse
			// is left untouched when this early return is taken.
			if (this.tableTreeView.SelectedNode == null
				|| this.tableTreeView.SelectedNode.Parent == null)
				return null;

			TableView view = (TableView)this.tableTreeView.SelectedNode.Tag;
			TableView parentView = (TableView)this.tableTreeView.SelectedNode.Parent.Tag;
			// A reverse image marks a node whose tree parent holds the schema relation's child
			// table, so the relation is walked child-to-parent in the tree.
			lookReverse = ( this.tableTreeView.SelectedNode.ImageIndex == DesignerStrings.ReverseRelationImageIndex );

			foreach(ViewRelation relation in this.table.CompositeTableDef.ViewRelations)
			{
				if (relation.Parent == parentView && relation.Child == view)
					return (SimpleRelation)relation.Relation;
			}
			return null;
		}

		//Returns the display string for a JoinCondition
		private string GetJoinString( JoinCondition j, bool reverse )
		{
			// For a reverse relation the child field is written first, then " = ", then the parent
			// field, with "<?>" for either field that is unset, so the text reads in tree order;
			// otherwise JoinCondition.ToString is used.
			if (j == null)
				return "";
			if (!reverse)
				return j.ToString();
			string res = "";
			if (j.ChildField != null)
				res += j.ChildField.ToString();
			else
				res += "<?>";
			res += " = ";
			if (j.ParentField != null)
				res += j.ParentField.ToString();
			else
				res += "<?>";

			return res;
		}
		
		//Fills table tree view
		private void FillTableTree()
		{
			this.tableTreeView.Nodes.Clear();
			TableView topView = null;
			TreeNode topNode = null;
			// The root is the first view that is not the child of any view relation; only that
			// view gets a top-level node, and the loop stops there.
			foreach(TableView view in this.table.CompositeTableDef.TableViews)
			{
				bool found = false;
				foreach(ViewRelation relation in this.table.CompositeTableDef.ViewRelations)
				{
					if (relation.Child == view)
					{
						found = true;
						break;
					}
				}
				if (!found)
				{
					topView = view;
					topNode = this.tableTreeView.Nodes.Add( topView.Name );
					topNode.Tag = topView;
					topNode.ImageIndex = DesignerStrings.RelationImageIndex;
					topNode.SelectedImageIndex = DesignerStrings.RelationImageIndex;
					break;
				}
			}
			if (topNode != null)
				AddTreeBranch( topNode );
			this.tableTreeView.ExpandAll();
		}

		//Add Branch for a table in tableTreeView
		private void AddTreeBranch( TreeNode node )
		{
			TableView view = (TableView)node.Tag;
			// Depth-first: each view relation whose parent is this node's view adds a child node,
			// which is then expanded in turn.
			foreach(ViewRelation relation in this.table.CompositeTableDef.ViewRelations)
			{
				if (relation.Parent == view)
				{
					TreeNode n = node.Nodes.Add(relation.Child.Name);
					n.Tag = relation.Child;
					// Forward image when the tree parent's table is the schema relation's parent;
					// otherwise reverse, which GetSelectedRelation and GetJoinString later read
					// back.
					if (relation.Parent.Table == relation.Relation.Parent)
						n.ImageIndex = DesignerStrings.RelationImageIndex;
					else
						n.ImageIndex = DesignerStrings.ReverseRelationImageIndex;
					n.SelectedImageIndex = n.ImageIndex;
					AddTreeBranch( n );
				}
			}
		}

		private void ShowError( string msg )
		{
			MessageBox.Show( msg, DesignerStrings.DataExpressProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning );
		}
		
		//Checks JoinCondtitions
		private bool IsValidRelation()
		{
			string errMsg = "";
			// Checks run in order and stop at the first failure, which is shown in a message box:
			// every view has a table, every view relation has an underlying relation with at least
			// one join, and every join has both fields set.
			foreach(TableView view in this.table.CompositeTableDef.TableViews)
				if (view.Table == null)
				{
					errMsg = String.Format( CultureInfo.CurrentUICulture, DesignerStrings.TableNameNotSpecified, view.Name );
					ShowError( errMsg );
					return false;
				}

			foreach(ViewRelation relation in this.table.CompositeTableDef.ViewRelations)
			{
				if (relation.Relation == null )
				{
					errMsg = DesignerStrings.NoUnderlyingRelationError;
					ShowError( errMsg );
					return false;
				}
				// Every underlying relation is treated as a SimpleRelation here.
				SimpleRelation sr = (SimpleRelation)relation.Relation;
				if (sr.Joins.Count == 0)
				{
					errMsg = String.Format( CultureInfo.CurrentUICulture, DesignerStrings.TableJoinMissingError, relation.Child.Name );
					ShowError( errMsg );
					return false;
				}
	
				foreach(JoinCondition jc in sr.Joins)
				{
					if (jc.ChildField == null || jc.ParentField == null)
					{
						errMsg = String.Format( CultureInfo.CurrentUICulture, DesignerStrings.InvalidJoinConditionError, relation.Child.Name );
						ShowError( errMsg );
						return false;
					}
				}
			}
			return true;
		}

		//Creates a new table in tableTreeView.SelectedNode
		private void NewTable( TreeNode parentNode, string srcTable, bool isRelated )
		{
			//Adds a new table
            TableView newView = new CompositeDefView(this.table.CompositeTableDef, null);
            // A related table (parent-to-child along the tree) starts writable and a child table
            // starts read-only.
            newView.ReadOnly = !isRelated;
			// Name starts from the source table name and is made unique among the existing views,
			// with srcTable + "_" used as the prefix for further copies.
			newView.Name = Schema.GetUniqueName(this.table.CompositeTableDef.TableViews, srcTable + "_", srcTable);

			// srcTable is the text of the menu item or combo box item, so the schema table is
			// looked up by its DbTableName.
			newView.Table = this.table.Schema.Tables[srcTable];
			TreeNode newNode = new TreeNode( newView.Name );
			newNode.Tag = newView;

			// A relation is built only under a parent node; a top-level table gets none.
			if (parentNode != null)
			{
				SimpleRelation rel = new SimpleRelation(this.table.Schema);
				rel.Name = Schema.GetUniqueName(this.table.Schema.Relations, DesignerStrings.NewRelationName + "_", DesignerStrings.NewRelationName, null);
				// Related: the tree parent is the schema parent. Child: the new table becomes the
				// schema parent and the tree parent becomes the schema child, which is why the
				// node gets the reverse image below.
				if (isRelated)
				{
					rel.Parent = ((TableView)parentNode.Tag).Table;
					rel.Child = newView.Table;
				}
				else
				{
					rel.Child = ((TableView)parentNode.Tag).Table;
					rel.Parent = newView.Table;
				}
				rel.Overridable = true;
				ViewRelation newRelation = new CompositeDefRelation(table.CompositeTableDef, rel);
				newRelation.Parent = (TableView)parentNode.Tag;
				newRelation.Child = newView;
				newRelation.Name = Schema.GetUniqueName(this.table.CompositeTableDef.ViewRelations, DesignerStrings.NewViewRelationName + "_", DesignerStrings.NewViewRelationName, null);
			}

			newNode.ImageIndex = isRelated ? DesignerStrings.RelationImageIndex : DesignerStrings.ReverseRelationImageIndex;
			newNode.SelectedImageIndex = newNode.ImageIndex;

			if (parentNode != null)
				parentNode.Nodes.Add(newNode);
			else
				this.tableTreeView.Nodes.Add(newNode);

			// Selecting the new node raises AfterSelect, which refreshes the joins list and the
			// check boxes for it.
			this.tableTreeView.SelectedNode = newNode;
		}

		//Fills a menu with existing tables
		private void FillTableMenu( MenuItem mainTableMenu, ListBox itemsList )
		{
			// Only DbTable entries with a non-empty DbTableName are offered; passing null for the
			// menu or the list skips that target.
			for(int i = 0; i < this.table.Schema.Tables.Count; i++)
				if (this.table.Schema.Tables[i] is DbTable)
				{
					DbTable table = (DbTable)this.table.Schema.Tables[i];
					if (table.DbTableName != null && table.DbTableName.Length > 0)
					{
						if (mainTableMenu != null)
						{
							MenuItem item = mainTableMenu.MenuItems.Add(table.DbTableName);
							item.Click += new EventHandler(tableMenu_Click);
						}
						if (itemsList != null)
							itemsList.Items.Add(table.DbTableName);
					}
				}
		}
		
		private void tableMenu_Click(object sender, EventArgs e)
		{
			// An item from childTableMenu creates a child table (isRelated false); an item from
			// the related or top-level menu creates a related table.
			bool isRelated = true;
			for(int i = 0; i < this.childTableMenu.MenuItems.Count; i++)
				if (this.childTableMenu.MenuItems[i] == sender)
				{
					isRelated = false;
					break;
				}
			NewTable( this.tableTreeView.SelectedNode, ((MenuItem)sender).Text, isRelated );
		}
		
		//Removes the child nodes of a table and their views
		private void RemoveTableNode( TreeNode node )
		{
			// Walks backwards so removing a node does not shift the indexes still to be visited;
			// each descendant is removed bottom-up with its view, while the node passed in is left
			// for the caller to remove.
			for(int i = node.Nodes.Count - 1; i >= 0; i--)
			{
				TreeNode n = node.Nodes[i];
				RemoveTableNode( n );
				TableView v = (TableView)n.Tag;
                int index = this.table.CompositeTableDef.TableViews.IndexOf(v);
                if (index > -1)
                    this.table.CompositeTableDef.TableViews.RemoveAt(index);
				n.Remove();
			}
		}

		public SchemaImporter Importer
		{
			get { return importer; }
			set 
			{ 
				importer = value; 
			}
		}

		public C1ExpressTable ExpressTable
		{
			get { return tableObject; }
			set
			{ 
				tableObject = value;
			}
		}
		
		public C1.Data.SchemaObjects.CompositeTable Table
		{
			get{ return table; }
			set 
			{ 
				table = value;
				// Assigning a table immediately rebuilds the tree from its definition.
				FillTableTree();
			}
		}
		
		private void OnTableOnPopup(object sender, System.EventArgs e)
		{
			// All three submenus are rebuilt on every popup so they follow the schema's current
			// tables.
			this.relatedTableMenu.MenuItems.Clear();
			this.childTableMenu.MenuItems.Clear();
			this.topLevelMenu.MenuItems.Clear();

			FillTableMenu( this.topLevelMenu, null );
			FillTableMenu( this.relatedTableMenu, null );
			FillTableMenu( this.childTableMenu, null );
            
			bool haveTables = this.tableTreeView.Nodes.Count > 0;
            this.removeMenu.Enabled = this.tableTreeView.SelectedNode != null;
            this.addMenu.Enabled = haveTables;

            // A top-level table can be added only while the tree is empty.
            this.topLevelMenu.Enabled = !haveTables;

            if (haveTables && this.tableTreeView.SelectedNode != null)
			{
				// Related tables are offered only when ComCtrlServices.BranchingExists returns
				// false for the selected node and the forward image; child tables are always
				// offered for a selected node.
				this.relatedTableMenu.Enabled = !C1.Data.Designer.Common.ComCtrlServices.BranchingExists( this.tableTreeView,
					DesignerStrings.RelationImageIndex, this.tableTreeView.SelectedNode );
				this.childTableMenu.Enabled = true;
			}
			else
			{
				this.relatedTableMenu.Enabled = false;
				this.childTableMenu.Enabled = false;
			}
		}

		private void OnJoinButtonClick(object sender, System.EventArgs e)
		{
			if (this.tableTreeView.SelectedNode == null)
				return;
			TreeNode parentNode = this.tableTreeView.SelectedNode.Parent;
			if (parentNode == null)
				return;

			AddJoinForm form = new AddJoinForm();

			TableView rt = (TableView)this.tableTreeView.SelectedNode.Tag;
			TableView pt = null;
			// Child combo box lists the selected view's table fields and parent combo box lists
			// the tree parent's table fields, both read as DbTable.
			DbTable selectedTable = (DbTable)rt.Table;
			if (selectedTable == null || parentNode == null || ((TableView)parentNode.Tag).Table == null)
			{
				MessageBox.Show( DesignerStrings.CouldNotAddJoinError );
				return;
			}
			for(int i = 0; i < selectedTable.Fields.Count; i++)
				form.comboBoxChild.Items.Add(selectedTable.Fields[i].Name);
			pt = (TableView)parentNode.Tag;
			DbTable parentTable = (DbTable)pt.Table;
			for(int i = 0; i < parentTable.Fields.Count; i++)
				form.comboBoxParent.Items.Add(parentTable.Fields[i].Name);
		
			if (form.ShowDialog() == DialogResult.OK)
			{
				string childName = form.comboBoxChild.SelectedItem.ToString();
				string parentName = form.comboBoxParent.SelectedItem.ToString();

				bool isReverse = false;
				SimpleRelation r = GetSelectedRelation( ref isReverse );
                JoinCondition jc = new JoinCondition(r.Joins);
				// When reversed, the selected table is the schema parent, so the field chosen in
				// the child combo box becomes ParentField; this keeps each field on its schema
				// side.
				if (isReverse)
				{
					jc.ParentField = rt.Table.Fields[childName];
					jc.ChildField = pt.Table.Fields[parentName];
				}
				else
				{
					jc.ParentField = pt.Table.Fields[parentName];
					jc.ChildField = rt.Table.Fields[childName];
				}
				FillJoins();
			}
		}

		//tree menu Click
		private void AddTable_Click(object sender, System.EventArgs e)
		{
			// With a non-empty tree a node must be selected, since the new table is attached
			// beneath it.
			if (this.tableTreeView.SelectedNode == null && this.tableTreeView.Nodes.Count > 0)
				return;
                
			AddTableForm form = new AddTableForm();
			FillTableMenu( null, form.comboBoxTables );
			if (this.tableTreeView.SelectedNode != null)
			{
				form.radioButtonRelatedTable.Enabled = !C1.Data.Designer.Common.ComCtrlServices.BranchingExists(
					this.tableTreeView, DesignerStrings.RelationImageIndex, this.tableTreeView.SelectedNode );
				if (form.radioButtonRelatedTable.Enabled)
					form.radioButtonRelatedTable.Checked = true;
				else
					form.radioButtonChildTable.Checked = true;
			}
			// With an empty tree neither relation kind can be chosen, and NewTable is called with
			// a null parent.
			if (this.tableTreeView.Nodes.Count == 0)
			{
				form.radioButtonRelatedTable.Enabled = false;
				form.radioButtonChildTable.Enabled = false;
			}

			if (form.ShowDialog() == DialogResult.OK)
				NewTable( this.tableTreeView.SelectedNode, form.comboBoxTables.SelectedItem.ToString(),
					form.radioButtonRelatedTable.Checked );
		}

		private void OnTableTreeViewBeforeLabelEdit(object sender, System.Windows.Forms.TreeViewCancelEventArgs e)
		{
			// Label editing is always cancelled; node text comes only from the view names set in
			// NewTable.
			e.Cancel = true;
		}

		private void TableDesignerForm_Activated(object sender, System.EventArgs e)
		{
			// On activation the root is selected if nothing is; with an empty tree the editing
			// controls and OK are disabled instead.
			if (this.tableTreeView.SelectedNode == null && this.tableTreeView.Nodes.Count > 0)
				this.tableTreeView.SelectedNode = this.tableTreeView.Nodes[0];
			if (this.tableTreeView.SelectedNode == null)
			{
				this.readOnlyCheckBox.Enabled = false;
				this.checkBoxConstraints.Enabled = false;
				this.buttonOK.Enabled = false;
				this.readOnlyLabel.Enabled = false;
			}
			this.BringToFront();
		}

		//Fills join details for a node selected in tree
		private void OnTableTreeViewAfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			// Lowered so that setting Checked below does not fire writes through OnReadOnlyChanged
			// or checkBoxConstraints_CheckedChanged; raised again at the end.
			checkBoxesFilled = false;
			this.readOnlyCheckBox.Enabled = true;
			FillJoins();
			this.readOnlyCheckBox.Checked = ((TableView)e.Node.Tag).ReadOnly;
			// The root has no relation, so its join buttons, constraints designer button and
			// constraints box are disabled.
			this.readOnlyLabel.Enabled = (e.Node.Parent != null);
			this.removeJoinButton.Enabled = this.readOnlyLabel.Enabled;
			joinButton.Enabled = this.readOnlyLabel.Enabled;
			buttonConstraintsDesigner.Enabled = this.readOnlyLabel.Enabled;
			this.readOnlyCheckBox.Enabled = !(e.Node == null);
			this.buttonOK.Enabled = (e.Node != null);

			this.checkBoxConstraints.Checked = false;
			this.checkBoxConstraints.Enabled = !(e.Node.Parent == null);
			SimpleRelation rel = GetSelectedRelation();
			if (rel != null)
				this.checkBoxConstraints.Checked = rel.EnforceConstraints; 
			checkBoxesFilled = true;              
		}

		//Clears tree
		private void OnClearButtonClick(object sender, System.EventArgs e)
		{
			// Empties the tree together with both view and relation collections of the definition.
			this.tableTreeView.Nodes.Clear();
            this.table.CompositeTableDef.TableViews.Clear();
            this.table.CompositeTableDef.ViewRelations.Clear();
			
			if (this.tableTreeView.SelectedNode == null)
			{
				this.readOnlyCheckBox.Enabled = false;
				this.checkBoxConstraints.Enabled = false;
				this.buttonOK.Enabled = false;
				this.readOnlyLabel.Enabled = false;
				removeJoinButton.Enabled = joinButton.Enabled = buttonConstraintsDesigner.Enabled = false;
			}
		}
		
		private void okButton_Click(object sender, System.EventArgs e)
		{
			if (IsValidRelation())
			{
				// Valid input on a composite express table resyncs its fields before the dialog
				// closes.
				if (C1ExpressDesignTimeHelper.IsComposite(ExpressTable))
				{
                    DesignerActions.ResyncCompositeFields(ExpressTable);
                    return;
				}
			}
			else
				this.DialogResult = DialogResult.None;
		}

		private void OnReadOnlyChanged(object sender, System.EventArgs e)
		{
			if (!checkBoxesFilled)
				return;
			if (this.tableTreeView.SelectedNode == null)
				return;
			TableView view = (TableView)this.tableTreeView.SelectedNode.Tag;
            // Writes the check state straight into the selected view; the guards above skip
            // loading and the no-selection case.
            view.ReadOnly = this.readOnlyCheckBox.Checked;
		}

		//Removes table
		private void OnRemoveTableButtonClick(object sender, EventArgs e)
		{
			if (this.tableTreeView.SelectedNode == null)
				return;
			// The view is captured before its node is removed, because SelectedNode changes once
			// the node leaves the tree.
			TableView view = (TableView)this.tableTreeView.SelectedNode.Tag;
			// Descendants and their views are removed first, then the node itself, then its own
			// view.
			RemoveTableNode( this.tableTreeView.SelectedNode );
			this.tableTreeView.SelectedNode.Remove();
			this.table.CompositeTableDef.TableViews.RemoveAt( this.table.CompositeTableDef.TableViews.IndexOf(view) );
			if (this.tableTreeView.SelectedNode == null)
			{
				this.readOnlyCheckBox.Enabled = false;
				this.checkBoxConstraints.Enabled = false;
				this.buttonOK.Enabled = false;
				this.readOnlyLabel.Enabled = false;
				removeJoinButton.Enabled = joinButton.Enabled = buttonConstraintsDesigner.Enabled = false;
			}

		}

		private void removeJoinButton_Click(object sender, EventArgs e)
		{
			if (this.joinsList.SelectedItem == null)
				return;
			SimpleRelation r = GetSelectedRelation();
			if (r == null)
				return;
            // Works because FillJoins lists joins in the same order as r.Joins.
            r.Joins.RemoveAt(this.joinsList.SelectedIndex);
			this.FillJoins();
		}

		private void joinsList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (this.joinsList.SelectedItem == null)
				return;
			bool rev = false;
			SimpleRelation r = GetSelectedRelation( ref rev );
			if (r == null)
				return;
            // Every selection change opens the edit dialog for that join.
            JoinCondition jc = r.Joins[this.joinsList.SelectedIndex];
            AddJoinForm form = new AddJoinForm();
			form.Text = DesignerStrings.EditJoinTitle;
            // For a reverse relation the combo box labelled parent lists the schema child's
            // fields, and the child box lists the schema parent's fields, matching the tree's
            // direction. For example, a pick in the parent box becomes jc.ChildField from r.Child.
            if (rev)
            {
                for (int i = 0; i < r.Child.Fields.Count;i++)
	                form.comboBoxParent.Items.Add(r.Child.Fields[i].Name );
                for (int i = 0; i < r.Parent.Fields.Count;i++)
	                form.comboBoxChild.Items.Add(r.Parent.Fields[i].Name );

				form.comboBoxParent.SelectedIndex = form.comboBoxParent.Items.IndexOf( jc.ChildField.Name );
				form.comboBoxChild.SelectedIndex = form.comboBoxChild.Items.IndexOf( jc.ParentField.Name );
			}
            else
            {
                for (int i = 0; i < r.Parent.Fields.Count;i++)
	                form.comboBoxParent.Items.Add(r.Parent.Fields[i].Name );
                for (int i = 0; i < r.Child.Fields.Count;i++)
	                form.comboBoxChild.Items.Add(r.Child.Fields[i].Name );

				form.comboBoxParent.SelectedIndex = form.comboBoxParent.Items.IndexOf( jc.ParentField.Name );
				form.comboBoxChild.SelectedIndex = form.comboBoxChild.Items.IndexOf( jc.ChildField.Name );
			}

			if (form.ShowDialog() == DialogResult.OK )
			{
				if (rev)
				{
                    jc.ParentField = r.Parent.Fields[form.comboBoxChild.SelectedItem.ToString()];
                    jc.ChildField = r.Child.Fields[form.comboBoxParent.SelectedItem.ToString()];
				}
				else
				{
                    jc.ParentField = r.Parent.Fields[form.comboBoxParent.SelectedItem.ToString()];
                    jc.ChildField = r.Child.Fields[form.comboBoxChild.SelectedItem.ToString()];
				}
				// Rebuilding the list also clears the selection in it.
				FillJoins();
			}
		}

		private void checkBoxConstraints_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!checkBoxesFilled)
				return;
			if (this.tableTreeView.SelectedNode == null)
				return;
			// The root has no relation whose constraints could be set.
			if (this.tableTreeView.SelectedNode.Parent == null)
				return;
			SimpleRelation rel = GetSelectedRelation();
			if (rel != null)
				rel.EnforceConstraints = this.checkBoxConstraints.Checked;
		}

		private void joinsList_DoubleClick(object sender, EventArgs e)
		{
			if (this.joinsList.SelectedIndex > -1)
				joinsList_SelectedIndexChanged(null, null);
		}
	}
}
