/*
 * Dialog editing one multi-line connection string, read and written through DP. Enter, as the
 * accept key, and OK return OK, while Escape and Cancel return Cancel, so DP is kept only when the
 * result is OK.
 */
using System.Windows.Forms;

namespace C1.Data.Express.Designers
{
	/// <summary>
	/// Edits a custom connection string.
	/// </summary>
	public class BdpConnectionEditorForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox textBoxConnection;
		private System.Windows.Forms.Label labelConnection;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;

		public BdpConnectionEditorForm()
		{
			InitializeComponent();
		}

		public string DP
		{
			get { return textBoxConnection.Text; }
			set { textBoxConnection.Text = value; }
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.textBoxConnection = new System.Windows.Forms.TextBox();
			this.labelConnection = new System.Windows.Forms.Label();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelConnection
			// 
			this.labelConnection.Location = new System.Drawing.Point(8, 8);
			this.labelConnection.Name = "labelConnection";
			this.labelConnection.Size = new System.Drawing.Size(200, 16);
			this.labelConnection.TabIndex = 0;
			this.labelConnection.Text = "Connection string:";
			// 
			// textBoxConnection
			// 
			this.textBoxConnection.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.textBoxConnection.Location = new System.Drawing.Point(8, 26);
			this.textBoxConnection.Multiline = true;
			this.textBoxConnection.Name = "textBoxConnection";
			this.textBoxConnection.Size = new System.Drawing.Size(384, 64);
			this.textBoxConnection.TabIndex = 1;
			// 
			// buttonOK
			// 
			this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(236, 98);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.TabIndex = 2;
			this.buttonOK.Text = "OK";
			// 
			// buttonCancel
			// 
			this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(318, 98);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.TabIndex = 3;
			this.buttonCancel.Text = "Cancel";
			// 
			// BdpConnectionEditorForm
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(400, 130);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.labelConnection,
				this.textBoxConnection,
				this.buttonOK,
				this.buttonCancel});
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "BdpConnectionEditorForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Connection String";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
