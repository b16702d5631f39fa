/*
 * Modal dialog holding a multiline SQL text box with OK and Cancel buttons; SelectSqlEditor sets
 * and reads SqlTextBox directly and acts on the returned DialogResult.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace C1.Data.Design
{
	public class SelectSqlEditorForm : System.Windows.Forms.Form
	{
		internal System.Windows.Forms.TextBox SqlTextBox;
		private System.Windows.Forms.Label labelSql;
		internal System.Windows.Forms.Button OkButton;
		private System.Windows.Forms.Button buttonCancel;
		private System.ComponentModel.Container components = null;

		public SelectSqlEditorForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Component cleanup runs only when disposing; the base call runs in both cases to
			// release the form itself.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.OkButton = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SqlTextBox = new System.Windows.Forms.TextBox();
			this.labelSql = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// OkButton
			// 
			this.OkButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.OkButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OkButton.Location = new System.Drawing.Point(264, 224);
			this.OkButton.Name = "buttonOK";
			this.OkButton.TabIndex = 0;
			this.OkButton.Text = "OK";
			// 
			// buttonCancel
			// 
			this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(344, 224);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.TabIndex = 1;
			this.buttonCancel.Text = "Cancel";
			// 
			// SqlTextBox
			// 
			this.SqlTextBox.AcceptsReturn = true;
			this.SqlTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.SqlTextBox.Location = new System.Drawing.Point(8, 24);
			this.SqlTextBox.Multiline = true;
			this.SqlTextBox.Name = "textSql";
			this.SqlTextBox.Size = new System.Drawing.Size(424, 192);
			this.SqlTextBox.TabIndex = 2;
			this.SqlTextBox.Text = "SELECT * FROM ";
			// 
			// labelSql
			// 
			this.labelSql.Location = new System.Drawing.Point(8, 8);
			this.labelSql.Name = "label1";
			this.labelSql.TabIndex = 3;
			this.labelSql.Text = "SQL statement:";
			// 
			// SelectSqlEditorForm
			// 
			this.AcceptButton = this.OkButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(440, 253);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.SqlTextBox,
																		  this.labelSql,
																		  this.buttonCancel,
																		  this.OkButton});
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SelectSqlEditorForm";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "SelectCommandText property";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
