/*
 * Dialog offering a sorted list of tables and a related-or-child choice, with related checked at
 * first. Cancel closes through its DialogResult, while OK has none and closes only through
 * buttonOK_Click.
 */
using System.Windows.Forms;

namespace C1.Data.Express.Designers
{
	/// <summary>
	/// Picks a database table and whether it is added as a related or a child table.
	/// </summary>
	public class AddTableForm : System.Windows.Forms.Form
	{
		internal System.Windows.Forms.ListBox comboBoxTables;
		internal System.Windows.Forms.RadioButton radioButtonRelatedTable;
		internal System.Windows.Forms.RadioButton radioButtonChildTable;
		private System.Windows.Forms.Label labelTables;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;

		public AddTableForm()
		{
			InitializeComponent();
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.comboBoxTables = new System.Windows.Forms.ListBox();
			this.radioButtonRelatedTable = new System.Windows.Forms.RadioButton();
			this.radioButtonChildTable = new System.Windows.Forms.RadioButton();
			this.labelTables = new System.Windows.Forms.Label();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelTables
			// 
			this.labelTables.Location = new System.Drawing.Point(8, 8);
			this.labelTables.Name = "labelTables";
			this.labelTables.Size = new System.Drawing.Size(232, 16);
			this.labelTables.TabIndex = 0;
			this.labelTables.Text = "Database tables:";
			// 
			// comboBoxTables
			// 
			this.comboBoxTables.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.comboBoxTables.IntegralHeight = false;
			this.comboBoxTables.Location = new System.Drawing.Point(8, 26);
			this.comboBoxTables.Name = "comboBoxTables";
			this.comboBoxTables.Size = new System.Drawing.Size(232, 160);
			this.comboBoxTables.Sorted = true;
			this.comboBoxTables.TabIndex = 1;
			// 
			// radioButtonRelatedTable
			// 
			this.radioButtonRelatedTable.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.radioButtonRelatedTable.Checked = true;
			this.radioButtonRelatedTable.Location = new System.Drawing.Point(8, 192);
			this.radioButtonRelatedTable.Name = "radioButtonRelatedTable";
			this.radioButtonRelatedTable.Size = new System.Drawing.Size(232, 20);
			this.radioButtonRelatedTable.TabIndex = 2;
			this.radioButtonRelatedTable.TabStop = true;
			this.radioButtonRelatedTable.Text = "Related table";
			// 
			// radioButtonChildTable
			// 
			this.radioButtonChildTable.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.radioButtonChildTable.Location = new System.Drawing.Point(8, 214);
			this.radioButtonChildTable.Name = "radioButtonChildTable";
			this.radioButtonChildTable.Size = new System.Drawing.Size(232, 20);
			this.radioButtonChildTable.TabIndex = 3;
			this.radioButtonChildTable.Text = "Child table";
			// 
			// buttonOK
			// 
			this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonOK.Location = new System.Drawing.Point(84, 244);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.TabIndex = 4;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(166, 244);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.TabIndex = 5;
			this.buttonCancel.Text = "Cancel";
			// 
			// AddTableForm
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(248, 276);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.labelTables,
				this.comboBoxTables,
				this.radioButtonRelatedTable,
				this.radioButtonChildTable,
				this.buttonOK,
				this.buttonCancel});
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AddTableForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Add Table";
			this.ResumeLayout(false);

		}
		#endregion

		// The caller reads the picked table after OK, so OK closes only with a pick.
		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			// Without a pick a message is shown and the dialog stays open; setting DialogResult
			// closes the modal dialog.
			if (comboBoxTables.SelectedItem == null)
				MessageBox.Show(C1.Data.Design.DesignerStrings.SelectTableFromListMessage);
			else
				DialogResult = DialogResult.OK;
		}
	}
}
