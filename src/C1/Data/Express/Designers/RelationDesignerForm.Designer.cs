namespace C1.Data.Express.Designers
{
	partial class RelationDesignerForm
	{
		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.labelRelationsName = new System.Windows.Forms.Label();
			this.listView1 = new System.Windows.Forms.ListView();
			this.NewButton = new System.Windows.Forms.Button();
			this.RemoveButton = new System.Windows.Forms.Button();
			this.buttonUpdate = new System.Windows.Forms.Button();
			this.buttonDelete = new System.Windows.Forms.Button();
			this.DisplayNameLabel = new System.Windows.Forms.Label();
			this.textBoxDisplayName = new System.Windows.Forms.TextBox();
			this.label13 = new System.Windows.Forms.Label();
			this.Parentcombo = new System.Windows.Forms.ComboBox();
			this.labelMasterTable = new System.Windows.Forms.Label();
			this.ParentMastercombo = new System.Windows.Forms.ComboBox();
			this.label14 = new System.Windows.Forms.Label();
			this.Childcombo = new System.Windows.Forms.ComboBox();
			this.labelDetailTable = new System.Windows.Forms.Label();
			this.ChildMastercombo = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.listBox1 = new System.Windows.Forms.ListBox();
			this.ClearButton = new System.Windows.Forms.Button();
			this.EditButton = new System.Windows.Forms.Button();
			this.DeleteButton = new System.Windows.Forms.Button();
			this.label15 = new System.Windows.Forms.Label();
			this.comboBoxUpdateRule = new System.Windows.Forms.ComboBox();
			this.label16 = new System.Windows.Forms.Label();
			this.comboBoxDeleteRule = new System.Windows.Forms.ComboBox();
			this.MasterDetailCheckBox = new System.Windows.Forms.CheckBox();
			this.NestedCheckBox = new System.Windows.Forms.CheckBox();
			this.checkBoxGetRowsEvent = new System.Windows.Forms.CheckBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.contextMenu1 = new System.Windows.Forms.ContextMenu();
			this.menuItemSwap = new System.Windows.Forms.MenuItem();
			this.menuItemSwap2 = new System.Windows.Forms.MenuItem();
			this.relationsImages = new System.Windows.Forms.ImageList(this.components);
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.SuspendLayout();
			// 
			// labelRelationsName
			// 
			this.labelRelationsName.Location = new System.Drawing.Point(8, 8);
			this.labelRelationsName.Name = "labelRelationsName";
			this.labelRelationsName.Size = new System.Drawing.Size(200, 16);
			this.labelRelationsName.TabIndex = 0;
			this.labelRelationsName.Text = "Relations:";
			// 
			// listView1
			// 
			this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
				this.columnHeader1});
			this.listView1.ContextMenu = this.contextMenu1;
			this.listView1.FullRowSelect = true;
			this.listView1.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.listView1.HideSelection = false;
			this.listView1.Location = new System.Drawing.Point(8, 26);
			this.listView1.MultiSelect = false;
			this.listView1.Name = "listView1";
			this.listView1.Size = new System.Drawing.Size(200, 318);
			this.listView1.SmallImageList = this.relationsImages;
			this.listView1.TabIndex = 1;
			this.listView1.View = System.Windows.Forms.View.Details;
			this.listView1.SelectedIndexChanged += new System.EventHandler(this.ListView_SelectedIndexChanged);
			// 
			// NewButton
			// 
			this.NewButton.Location = new System.Drawing.Point(8, 350);
			this.NewButton.Name = "NewButton";
			this.NewButton.Size = new System.Drawing.Size(98, 23);
			this.NewButton.TabIndex = 2;
			this.NewButton.Text = "New";
			this.NewButton.Click += new System.EventHandler(this.NewButton_Click);
			// 
			// RemoveButton
			// 
			this.RemoveButton.Location = new System.Drawing.Point(110, 350);
			this.RemoveButton.Name = "RemoveButton";
			this.RemoveButton.Size = new System.Drawing.Size(98, 23);
			this.RemoveButton.TabIndex = 3;
			this.RemoveButton.Text = "Remove";
			this.RemoveButton.Click += new System.EventHandler(this.RemoveButton_Click);
			// 
			// buttonUpdate
			// 
			this.buttonUpdate.Location = new System.Drawing.Point(8, 378);
			this.buttonUpdate.Name = "buttonUpdate";
			this.buttonUpdate.Size = new System.Drawing.Size(98, 23);
			this.buttonUpdate.TabIndex = 4;
			this.buttonUpdate.Text = "Move Up";
			this.buttonUpdate.Click += new System.EventHandler(this.buttonUpdate_Click);
			// 
			// buttonDelete
			// 
			this.buttonDelete.Location = new System.Drawing.Point(110, 378);
			this.buttonDelete.Name = "buttonDelete";
			this.buttonDelete.Size = new System.Drawing.Size(98, 23);
			this.buttonDelete.TabIndex = 5;
			this.buttonDelete.Text = "Move Down";
			this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
			// 
			// DisplayNameLabel
			// 
			this.DisplayNameLabel.Location = new System.Drawing.Point(220, 13);
			this.DisplayNameLabel.Name = "DisplayNameLabel";
			this.DisplayNameLabel.Size = new System.Drawing.Size(108, 16);
			this.DisplayNameLabel.TabIndex = 6;
			this.DisplayNameLabel.Text = "Name:";
			// 
			// textBoxDisplayName
			// 
			this.textBoxDisplayName.Location = new System.Drawing.Point(330, 10);
			this.textBoxDisplayName.Name = "textBoxDisplayName";
			this.textBoxDisplayName.Size = new System.Drawing.Size(262, 21);
			this.textBoxDisplayName.TabIndex = 7;
			this.textBoxDisplayName.Validating += new System.ComponentModel.CancelEventHandler(this.displayNameTextBox_Validating);
			// 
			// label13
			// 
			this.label13.Location = new System.Drawing.Point(220, 41);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(108, 16);
			this.label13.TabIndex = 8;
			this.label13.Text = "Parent table:";
			// 
			// Parentcombo
			// 
			this.Parentcombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.Parentcombo.Location = new System.Drawing.Point(330, 38);
			this.Parentcombo.Name = "Parentcombo";
			this.Parentcombo.Size = new System.Drawing.Size(262, 21);
			this.Parentcombo.TabIndex = 9;
			this.Parentcombo.SelectedIndexChanged += new System.EventHandler(this.Parentcombo_SelectedIndexChanged);
			// 
			// labelMasterTable
			// 
			this.labelMasterTable.Location = new System.Drawing.Point(220, 69);
			this.labelMasterTable.Name = "labelMasterTable";
			this.labelMasterTable.Size = new System.Drawing.Size(108, 16);
			this.labelMasterTable.TabIndex = 10;
			this.labelMasterTable.Text = "Parent table view:";
			// 
			// ParentMastercombo
			// 
			this.ParentMastercombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ParentMastercombo.Location = new System.Drawing.Point(330, 66);
			this.ParentMastercombo.Name = "ParentMastercombo";
			this.ParentMastercombo.Size = new System.Drawing.Size(262, 21);
			this.ParentMastercombo.TabIndex = 11;
			this.ParentMastercombo.SelectedIndexChanged += new System.EventHandler(this.ParentMastercombo_SelectedIndexChanged);
			// 
			// label14
			// 
			this.label14.Location = new System.Drawing.Point(220, 97);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(108, 16);
			this.label14.TabIndex = 12;
			this.label14.Text = "Child table:";
			// 
			// Childcombo
			// 
			this.Childcombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.Childcombo.Location = new System.Drawing.Point(330, 94);
			this.Childcombo.Name = "Childcombo";
			this.Childcombo.Size = new System.Drawing.Size(262, 21);
			this.Childcombo.TabIndex = 13;
			this.Childcombo.SelectedIndexChanged += new System.EventHandler(this.Childcombo_SelectedIndexChanged);
			// 
			// labelDetailTable
			// 
			this.labelDetailTable.Location = new System.Drawing.Point(220, 125);
			this.labelDetailTable.Name = "labelDetailTable";
			this.labelDetailTable.Size = new System.Drawing.Size(108, 16);
			this.labelDetailTable.TabIndex = 14;
			this.labelDetailTable.Text = "Child table view:";
			// 
			// ChildMastercombo
			// 
			this.ChildMastercombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ChildMastercombo.Location = new System.Drawing.Point(330, 122);
			this.ChildMastercombo.Name = "ChildMastercombo";
			this.ChildMastercombo.Size = new System.Drawing.Size(262, 21);
			this.ChildMastercombo.TabIndex = 15;
			this.ChildMastercombo.SelectedIndexChanged += new System.EventHandler(this.ChildMastercombo_SelectedIndexChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(220, 154);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(200, 16);
			this.label1.TabIndex = 16;
			this.label1.Text = "Joins:";
			// 
			// listBox1
			// 
			this.listBox1.IntegralHeight = false;
			this.listBox1.Location = new System.Drawing.Point(220, 172);
			this.listBox1.Name = "listBox1";
			this.listBox1.Size = new System.Drawing.Size(290, 84);
			this.listBox1.TabIndex = 17;
			this.listBox1.DoubleClick += new System.EventHandler(this.editListItem_Click);
			// 
			// ClearButton
			// 
			this.ClearButton.Location = new System.Drawing.Point(516, 172);
			this.ClearButton.Name = "ClearButton";
			this.ClearButton.Size = new System.Drawing.Size(76, 23);
			this.ClearButton.TabIndex = 18;
			this.ClearButton.Text = "Add...";
			this.ClearButton.Click += new System.EventHandler(this.NewJoinButton_Click);
			// 
			// EditButton
			// 
			this.EditButton.Location = new System.Drawing.Point(516, 202);
			this.EditButton.Name = "EditButton";
			this.EditButton.Size = new System.Drawing.Size(76, 23);
			this.EditButton.TabIndex = 19;
			this.EditButton.Text = "Edit...";
			this.EditButton.Click += new System.EventHandler(this.EditJoinButton_Click);
			// 
			// DeleteButton
			// 
			this.DeleteButton.Location = new System.Drawing.Point(516, 232);
			this.DeleteButton.Name = "DeleteButton";
			this.DeleteButton.Size = new System.Drawing.Size(76, 23);
			this.DeleteButton.TabIndex = 20;
			this.DeleteButton.Text = "Delete";
			this.DeleteButton.Click += new System.EventHandler(this.DeleteJoinButton_Click);
			// 
			// label15
			// 
			this.label15.Location = new System.Drawing.Point(220, 267);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(108, 16);
			this.label15.TabIndex = 21;
			this.label15.Text = "Update rule:";
			// 
			// comboBoxUpdateRule
			// 
			this.comboBoxUpdateRule.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxUpdateRule.Items.AddRange(new object[] {
				"None",
				"Cascade",
				"SetNull",
				"SetDefault"});
			this.comboBoxUpdateRule.Location = new System.Drawing.Point(330, 264);
			this.comboBoxUpdateRule.Name = "comboBoxUpdateRule";
			this.comboBoxUpdateRule.Size = new System.Drawing.Size(140, 21);
			this.comboBoxUpdateRule.TabIndex = 22;
			this.comboBoxUpdateRule.SelectedIndexChanged += new System.EventHandler(this.comboBoxUpdateRule_SelectedIndexChanged);
			// 
			// label16
			// 
			this.label16.Location = new System.Drawing.Point(220, 295);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(108, 16);
			this.label16.TabIndex = 23;
			this.label16.Text = "Delete rule:";
			// 
			// comboBoxDeleteRule
			// 
			this.comboBoxDeleteRule.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxDeleteRule.Items.AddRange(new object[] {
				"None",
				"Cascade",
				"SetNull",
				"SetDefault"});
			this.comboBoxDeleteRule.Location = new System.Drawing.Point(330, 292);
			this.comboBoxDeleteRule.Name = "comboBoxDeleteRule";
			this.comboBoxDeleteRule.Size = new System.Drawing.Size(140, 21);
			this.comboBoxDeleteRule.TabIndex = 24;
			this.comboBoxDeleteRule.SelectedIndexChanged += new System.EventHandler(this.comboBoxDeleteRule_SelectedIndexChanged);
			// 
			// MasterDetailCheckBox
			// 
			this.MasterDetailCheckBox.Location = new System.Drawing.Point(220, 320);
			this.MasterDetailCheckBox.Name = "MasterDetailCheckBox";
			this.MasterDetailCheckBox.Size = new System.Drawing.Size(120, 20);
			this.MasterDetailCheckBox.TabIndex = 25;
			this.MasterDetailCheckBox.Text = "Master-detail";
			this.MasterDetailCheckBox.CheckedChanged += new System.EventHandler(this.MasterDetailCheckBox_CheckedChanged);
			// 
			// NestedCheckBox
			// 
			this.NestedCheckBox.Location = new System.Drawing.Point(344, 320);
			this.NestedCheckBox.Name = "NestedCheckBox";
			this.NestedCheckBox.Size = new System.Drawing.Size(140, 20);
			this.NestedCheckBox.TabIndex = 26;
			this.NestedCheckBox.Text = "Enforce constraints";
			this.NestedCheckBox.CheckedChanged += new System.EventHandler(this.NestedCheckBox_CheckedChanged);
			// 
			// checkBoxGetRowsEvent
			// 
			this.checkBoxGetRowsEvent.Location = new System.Drawing.Point(484, 320);
			this.checkBoxGetRowsEvent.Name = "checkBoxGetRowsEvent";
			this.checkBoxGetRowsEvent.Size = new System.Drawing.Size(110, 20);
			this.checkBoxGetRowsEvent.TabIndex = 27;
			this.checkBoxGetRowsEvent.Text = "GetRows event";
			this.checkBoxGetRowsEvent.CheckedChanged += new System.EventHandler(this.EventCheckBox_CheckedChanged);
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(436, 378);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 28;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.okButton_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(517, 378);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 29;
			this.buttonCancel.Text = "Cancel";
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Relation";
			this.columnHeader1.Width = 180;
			// 
			// contextMenu1
			// 
			this.contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.menuItemSwap,
				this.menuItemSwap2});
			this.contextMenu1.Popup += new System.EventHandler(this.contextMenu1_Popup);
			// 
			// menuItemSwap
			// 
			this.menuItemSwap.Index = 0;
			this.menuItemSwap.Text = "Move Up";
			this.menuItemSwap.Click += new System.EventHandler(this.buttonUpdate_Click);
			// 
			// menuItemSwap2
			// 
			this.menuItemSwap2.Index = 1;
			this.menuItemSwap2.Text = "Move Down";
			this.menuItemSwap2.Click += new System.EventHandler(this.buttonDelete_Click);
			// 
			// RelationDesignerForm
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(600, 409);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.labelRelationsName,
				this.listView1,
				this.NewButton,
				this.RemoveButton,
				this.buttonUpdate,
				this.buttonDelete,
				this.DisplayNameLabel,
				this.textBoxDisplayName,
				this.label13,
				this.Parentcombo,
				this.labelMasterTable,
				this.ParentMastercombo,
				this.label14,
				this.Childcombo,
				this.labelDetailTable,
				this.ChildMastercombo,
				this.label1,
				this.listBox1,
				this.ClearButton,
				this.EditButton,
				this.DeleteButton,
				this.label15,
				this.comboBoxUpdateRule,
				this.label16,
				this.comboBoxDeleteRule,
				this.MasterDetailCheckBox,
				this.NestedCheckBox,
				this.checkBoxGetRowsEvent,
				this.buttonOK,
				this.buttonCancel});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "RelationDesignerForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Relations";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
