/*
 * Lets the user pick a join's parent and child field from two drop-down lists the caller fills. OK
 * starts disabled, and one handler shared by both lists enables it only while both have a selected
 * item.
 */
using System.Windows.Forms;

namespace C1.Data.Express.Designers
{
	/// <summary>
	/// Picks the parent and the child field of a join.
	/// </summary>
	public class AddJoinForm : System.Windows.Forms.Form
	{
		internal System.Windows.Forms.ComboBox comboBoxParent;
		internal System.Windows.Forms.ComboBox comboBoxChild;
		private System.Windows.Forms.Label labelParent;
		private System.Windows.Forms.Label labelChild;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;

		public AddJoinForm()
		{
			InitializeComponent();
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.comboBoxParent = new System.Windows.Forms.ComboBox();
			this.comboBoxChild = new System.Windows.Forms.ComboBox();
			this.labelParent = new System.Windows.Forms.Label();
			this.labelChild = new System.Windows.Forms.Label();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelParent
			// 
			this.labelParent.Location = new System.Drawing.Point(8, 8);
			this.labelParent.Name = "labelParent";
			this.labelParent.Size = new System.Drawing.Size(160, 16);
			this.labelParent.TabIndex = 0;
			this.labelParent.Text = "Parent field:";
			// 
			// comboBoxParent
			// 
			this.comboBoxParent.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxParent.Location = new System.Drawing.Point(8, 26);
			this.comboBoxParent.Name = "comboBoxParent";
			this.comboBoxParent.Size = new System.Drawing.Size(160, 21);
			this.comboBoxParent.TabIndex = 1;
			this.comboBoxParent.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);
			// 
			// labelChild
			// 
			this.labelChild.Location = new System.Drawing.Point(184, 8);
			this.labelChild.Name = "labelChild";
			this.labelChild.Size = new System.Drawing.Size(160, 16);
			this.labelChild.TabIndex = 2;
			this.labelChild.Text = "Child field:";
			// 
			// comboBoxChild
			// 
			this.comboBoxChild.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxChild.Location = new System.Drawing.Point(184, 26);
			this.comboBoxChild.Name = "comboBoxChild";
			this.comboBoxChild.Size = new System.Drawing.Size(160, 21);
			this.comboBoxChild.TabIndex = 3;
			this.comboBoxChild.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Enabled = false;
			this.buttonOK.Location = new System.Drawing.Point(188, 64);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.TabIndex = 4;
			this.buttonOK.Text = "OK";
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(270, 64);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.TabIndex = 5;
			this.buttonCancel.Text = "Cancel";
			// 
			// AddJoinForm
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(352, 96);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.labelParent,
				this.comboBoxParent,
				this.labelChild,
				this.comboBoxChild,
				this.buttonOK,
				this.buttonCancel});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AddJoinForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Add Join";
			this.ResumeLayout(false);

		}
		#endregion

		// The caller reads both picks after OK.
		private void comboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			buttonOK.Enabled = comboBoxParent.SelectedItem != null && comboBoxChild.SelectedItem != null;
		}
	}
}
