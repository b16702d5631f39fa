namespace C1.Data.Express.Designers
{
	partial class TableDesignerForm
	{
		private System.Windows.Forms.Button clearButton;
		private System.Windows.Forms.Button buttonCancel;

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.tableTreeView = new System.Windows.Forms.TreeView();
			this.tableTreeContextMenu = new System.Windows.Forms.ContextMenu();
			this.addMenu = new System.Windows.Forms.MenuItem();
			this.topLevelMenu = new System.Windows.Forms.MenuItem();
			this.relatedTableMenu = new System.Windows.Forms.MenuItem();
			this.childTableMenu = new System.Windows.Forms.MenuItem();
			this.removeMenu = new System.Windows.Forms.MenuItem();
			this.TreeImageList = new System.Windows.Forms.ImageList(this.components);
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.addTableButton = new System.Windows.Forms.Button();
			this.removeTableButton = new System.Windows.Forms.Button();
			this.clearButton = new System.Windows.Forms.Button();
			this.readOnlyCheckBox = new System.Windows.Forms.CheckBox();
			this.readOnlyLabel = new System.Windows.Forms.Label();
			this.checkBoxConstraints = new System.Windows.Forms.CheckBox();
			this.joinsLabel = new System.Windows.Forms.Label();
			this.joinsList = new System.Windows.Forms.ListBox();
			this.joinButton = new System.Windows.Forms.Button();
			this.removeJoinButton = new System.Windows.Forms.Button();
			this.buttonConstraintsDesigner = new System.Windows.Forms.Button();
			this.buttonHelp = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// tableTreeView
			// 
			this.tableTreeView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tableTreeView.ContextMenu = this.tableTreeContextMenu;
			this.tableTreeView.HideSelection = false;
			this.tableTreeView.ImageList = this.TreeImageList;
			this.tableTreeView.Location = new System.Drawing.Point(8, 8);
			this.tableTreeView.Name = "tableTreeView";
			this.tableTreeView.Size = new System.Drawing.Size(250, 268);
			this.tableTreeView.TabIndex = 0;
			this.tableTreeView.BeforeCollapse += new System.Windows.Forms.TreeViewCancelEventHandler(this.OnTableTreeViewBeforeLabelEdit);
			this.tableTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.OnTableTreeViewAfterSelect);
			// 
			// tableTreeContextMenu
			// 
			this.tableTreeContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.addMenu,
				this.removeMenu});
			this.tableTreeContextMenu.Popup += new System.EventHandler(this.OnTableOnPopup);
			// 
			// addMenu
			// 
			this.addMenu.Index = 0;
			this.addMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.topLevelMenu,
				this.relatedTableMenu,
				this.childTableMenu});
			this.addMenu.Text = "Add Table";
			// 
			// topLevelMenu
			// 
			this.topLevelMenu.Index = 0;
			this.topLevelMenu.Text = "Top Level Table";
			// 
			// relatedTableMenu
			// 
			this.relatedTableMenu.Index = 1;
			this.relatedTableMenu.Text = "Related Table";
			// 
			// childTableMenu
			// 
			this.childTableMenu.Index = 2;
			this.childTableMenu.Text = "Child Table";
			// 
			// removeMenu
			// 
			this.removeMenu.Index = 1;
			this.removeMenu.Text = "Remove Table";
			this.removeMenu.Click += new System.EventHandler(this.OnRemoveTableButtonClick);
			// 
			// addTableButton
			// 
			this.addTableButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.addTableButton.Location = new System.Drawing.Point(8, 284);
			this.addTableButton.Name = "addTableButton";
			this.addTableButton.Size = new System.Drawing.Size(80, 23);
			this.addTableButton.TabIndex = 1;
			this.addTableButton.Text = "Add Table...";
			this.toolTip1.SetToolTip(this.addTableButton, "Add a table under the selected one");
			this.addTableButton.Click += new System.EventHandler(this.AddTable_Click);
			// 
			// removeTableButton
			// 
			this.removeTableButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.removeTableButton.Location = new System.Drawing.Point(93, 284);
			this.removeTableButton.Name = "removeTableButton";
			this.removeTableButton.Size = new System.Drawing.Size(80, 23);
			this.removeTableButton.TabIndex = 2;
			this.removeTableButton.Text = "Remove Table";
			this.toolTip1.SetToolTip(this.removeTableButton, "Remove the selected table and its branch");
			this.removeTableButton.Click += new System.EventHandler(this.OnRemoveTableButtonClick);
			// 
			// clearButton
			// 
			this.clearButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.clearButton.Location = new System.Drawing.Point(178, 284);
			this.clearButton.Name = "clearButton";
			this.clearButton.Size = new System.Drawing.Size(80, 23);
			this.clearButton.TabIndex = 3;
			this.clearButton.Text = "Clear";
			this.toolTip1.SetToolTip(this.clearButton, "Remove all tables");
			this.clearButton.Click += new System.EventHandler(this.OnClearButtonClick);
			// 
			// readOnlyCheckBox
			// 
			this.readOnlyCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.readOnlyCheckBox.Location = new System.Drawing.Point(270, 8);
			this.readOnlyCheckBox.Name = "readOnlyCheckBox";
			this.readOnlyCheckBox.Size = new System.Drawing.Size(242, 20);
			this.readOnlyCheckBox.TabIndex = 4;
			this.readOnlyCheckBox.Text = "Read only";
			this.readOnlyCheckBox.CheckedChanged += new System.EventHandler(this.OnReadOnlyChanged);
			// 
			// readOnlyLabel
			// 
			this.readOnlyLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.readOnlyLabel.Location = new System.Drawing.Point(270, 38);
			this.readOnlyLabel.Name = "readOnlyLabel";
			this.readOnlyLabel.Size = new System.Drawing.Size(242, 16);
			this.readOnlyLabel.TabIndex = 5;
			this.readOnlyLabel.Text = "Relation to the parent table:";
			// 
			// checkBoxConstraints
			// 
			this.checkBoxConstraints.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.checkBoxConstraints.Location = new System.Drawing.Point(270, 58);
			this.checkBoxConstraints.Name = "checkBoxConstraints";
			this.checkBoxConstraints.Size = new System.Drawing.Size(242, 20);
			this.checkBoxConstraints.TabIndex = 6;
			this.checkBoxConstraints.Text = "Enforce constraints";
			this.checkBoxConstraints.CheckedChanged += new System.EventHandler(this.checkBoxConstraints_CheckedChanged);
			// 
			// joinsLabel
			// 
			this.joinsLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.joinsLabel.Location = new System.Drawing.Point(270, 84);
			this.joinsLabel.Name = "joinsLabel";
			this.joinsLabel.Size = new System.Drawing.Size(242, 16);
			this.joinsLabel.TabIndex = 7;
			this.joinsLabel.Text = "Joins (click one to edit it):";
			// 
			// joinsList
			// 
			this.joinsList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.joinsList.IntegralHeight = false;
			this.joinsList.Location = new System.Drawing.Point(270, 102);
			this.joinsList.Name = "joinsList";
			this.joinsList.Size = new System.Drawing.Size(242, 174);
			this.joinsList.TabIndex = 8;
			this.joinsList.SelectedIndexChanged += new System.EventHandler(this.joinsList_SelectedIndexChanged);
			this.joinsList.DoubleClick += new System.EventHandler(this.joinsList_DoubleClick);
			// 
			// joinButton
			// 
			this.joinButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.joinButton.Location = new System.Drawing.Point(270, 284);
			this.joinButton.Name = "joinButton";
			this.joinButton.Size = new System.Drawing.Size(80, 23);
			this.joinButton.TabIndex = 9;
			this.joinButton.Text = "Add Join...";
			this.toolTip1.SetToolTip(this.joinButton, "Join the selected table to its parent");
			this.joinButton.Click += new System.EventHandler(this.OnJoinButtonClick);
			// 
			// removeJoinButton
			// 
			this.removeJoinButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.removeJoinButton.Location = new System.Drawing.Point(355, 284);
			this.removeJoinButton.Name = "removeJoinButton";
			this.removeJoinButton.Size = new System.Drawing.Size(80, 23);
			this.removeJoinButton.TabIndex = 10;
			this.removeJoinButton.Text = "Remove Join";
			this.removeJoinButton.Click += new System.EventHandler(this.removeJoinButton_Click);
			// 
			// buttonConstraintsDesigner
			// 
			this.buttonConstraintsDesigner.Location = new System.Drawing.Point(440, 284);
			this.buttonConstraintsDesigner.Name = "buttonConstraintsDesigner";
			this.buttonConstraintsDesigner.Size = new System.Drawing.Size(72, 23);
			this.buttonConstraintsDesigner.TabIndex = 11;
			this.buttonConstraintsDesigner.Text = "Constraints...";
			this.buttonConstraintsDesigner.Visible = false;
			// 
			// buttonHelp
			// 
			this.buttonHelp.Location = new System.Drawing.Point(8, 320);
			this.buttonHelp.Name = "buttonHelp";
			this.buttonHelp.TabIndex = 12;
			this.buttonHelp.Text = "Help";
			this.buttonHelp.Visible = false;
			// 
			// buttonOK
			// 
			this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(355, 320);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 13;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.okButton_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(437, 320);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 14;
			this.buttonCancel.Text = "Cancel";
			// 
			// TableDesignerForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(520, 352);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.tableTreeView,
				this.addTableButton,
				this.removeTableButton,
				this.clearButton,
				this.readOnlyCheckBox,
				this.readOnlyLabel,
				this.checkBoxConstraints,
				this.joinsLabel,
				this.joinsList,
				this.joinButton,
				this.removeJoinButton,
				this.buttonConstraintsDesigner,
				this.buttonHelp,
				this.buttonOK,
				this.buttonCancel});
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(400, 300);
			this.Name = "TableDesignerForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Composite Table Designer";
			this.Activated += new System.EventHandler(this.TableDesignerForm_Activated);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
