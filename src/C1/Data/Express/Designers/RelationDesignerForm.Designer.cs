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
			this.buttonMoveUp = new System.Windows.Forms.Button();
			this.buttonMoveDown = new System.Windows.Forms.Button();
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
			this.NewJoinButton = new System.Windows.Forms.Button();
			this.EditJoinButton = new System.Windows.Forms.Button();
			this.DeleteJoinButton = new System.Windows.Forms.Button();
			this.label15 = new System.Windows.Forms.Label();
			this.comboBoxUpdateRule = new System.Windows.Forms.ComboBox();
			this.label16 = new System.Windows.Forms.Label();
			this.comboBoxDeleteRule = new System.Windows.Forms.ComboBox();
			this.MasterDetailCheckBox = new System.Windows.Forms.CheckBox();
			this.EnforceConstraintsCheckBox = new System.Windows.Forms.CheckBox();
			this.checkBoxGetRowsEvent = new System.Windows.Forms.CheckBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.contextMenu1 = new System.Windows.Forms.ContextMenu();
			this.menuItemMoveUp = new System.Windows.Forms.MenuItem();
			this.menuItemMoveDown = new System.Windows.Forms.MenuItem();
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
			// buttonMoveUp
			// 
			this.buttonMoveUp.Location = new System.Drawing.Point(8, 378);
			this.buttonMoveUp.Name = "buttonMoveUp";
			this.buttonMoveUp.Size = new System.Drawing.Size(98, 23);
			this.buttonMoveUp.TabIndex = 4;
			this.buttonMoveUp.Text = "Move Up";
			this.buttonMoveUp.Click += new System.EventHandler(this.buttonMoveUp_Click);
			// 
			// buttonMoveDown
			// 
			this.buttonMoveDown.Location = new System.Drawing.Point(110, 378);
			this.buttonMoveDown.Name = "buttonMoveDown";
			this.buttonMoveDown.Size = new System.Drawing.Size(98, 23);
			this.buttonMoveDown.TabIndex = 5;
			this.buttonMoveDown.Text = "Move Down";
			this.buttonMoveDown.Click += new System.EventHandler(this.buttonMoveDown_Click);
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
			// NewJoinButton
			// 
			this.NewJoinButton.Location = new System.Drawing.Point(516, 172);
			this.NewJoinButton.Name = "NewJoinButton";
			this.NewJoinButton.Size = new System.Drawing.Size(76, 23);
			this.NewJoinButton.TabIndex = 18;
			this.NewJoinButton.Text = "Add...";
			this.NewJoinButton.Click += new System.EventHandler(this.NewJoinButton_Click);
			// 
			// EditJoinButton
			// 
			this.EditJoinButton.Location = new System.Drawing.Point(516, 202);
			this.EditJoinButton.Name = "EditJoinButton";
			this.EditJoinButton.Size = new System.Drawing.Size(76, 23);
			this.EditJoinButton.TabIndex = 19;
			this.EditJoinButton.Text = "Edit...";
			this.EditJoinButton.Click += new System.EventHandler(this.EditJoinButton_Click);
			// 
			// DeleteJoinButton
			// 
			this.DeleteJoinButton.Location = new System.Drawing.Point(516, 232);
			this.DeleteJoinButton.Name = "DeleteJoinButton";
			this.DeleteJoinButton.Size = new System.Drawing.Size(76, 23);
			this.DeleteJoinButton.TabIndex = 20;
			this.DeleteJoinButton.Text = "Delete";
			this.DeleteJoinButton.Click += new System.EventHandler(this.DeleteJoinButton_Click);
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
			// EnforceConstraintsCheckBox
			// 
			this.EnforceConstraintsCheckBox.Location = new System.Drawing.Point(344, 320);
			this.EnforceConstraintsCheckBox.Name = "EnforceConstraintsCheckBox";
			this.EnforceConstraintsCheckBox.Size = new System.Drawing.Size(140, 20);
			this.EnforceConstraintsCheckBox.TabIndex = 26;
			this.EnforceConstraintsCheckBox.Text = "Enforce constraints";
			this.EnforceConstraintsCheckBox.CheckedChanged += new System.EventHandler(this.EnforceConstraintsCheckBox_CheckedChanged);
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
				this.menuItemMoveUp,
				this.menuItemMoveDown});
			this.contextMenu1.Popup += new System.EventHandler(this.contextMenu1_Popup);
			// 
			// menuItemMoveUp
			// 
			this.menuItemMoveUp.Index = 0;
			this.menuItemMoveUp.Text = "Move Up";
			this.menuItemMoveUp.Click += new System.EventHandler(this.buttonMoveUp_Click);
			// 
			// menuItemMoveDown
			// 
			this.menuItemMoveDown.Index = 1;
			this.menuItemMoveDown.Text = "Move Down";
			this.menuItemMoveDown.Click += new System.EventHandler(this.buttonMoveDown_Click);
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
				this.buttonMoveUp,
				this.buttonMoveDown,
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
				this.NewJoinButton,
				this.EditJoinButton,
				this.DeleteJoinButton,
				this.label15,
				this.comboBoxUpdateRule,
				this.label16,
				this.comboBoxDeleteRule,
				this.MasterDetailCheckBox,
				this.EnforceConstraintsCheckBox,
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
