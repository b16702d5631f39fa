/*
 * Tool window listing a schema's tables and data set definitions. SetData must run first, since
 * both handlers call the designer it stores. A pick passes the entry's text to
 * SelectLogicComponent with true for a data set and false for a table, and closing clears the
 * designer's LogicForm.
 */
using System.Collections;
using System.Windows.Forms;

namespace C1.Data.Design
{
	/// <summary>
	/// Lists a schema's tables and data set defs; picking one selects its logic component.
	/// </summary>
	internal class BusinessLogicForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label labelTables;
		private System.Windows.Forms.ListBox listTables;
		private System.Windows.Forms.Label labelDataSets;
		private System.Windows.Forms.ListBox listDataSets;
		private SchemaComponentDesigner m_designer;

		public BusinessLogicForm()
		{
			InitializeComponent();
		}

		internal void SetData(SchemaComponentDesigner designer, string componentName, ArrayList tables, ArrayList dataSetDefs)
		{
			m_designer = designer;
			this.Text = componentName + DesignerStrings.BusinessLogicEventsSuffix;
			listTables.Items.Clear();
			listTables.Items.AddRange(tables.ToArray());
			listDataSets.Items.Clear();
			listDataSets.Items.AddRange(dataSetDefs.ToArray());
		}

		// Picking in one list clears the other, so a later pick there is a change again.
		private void listTables_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The other list's handler sets this index to -1, which fires this handler with no
			// item; returning here keeps that clearing from selecting anything.
			if (listTables.SelectedItem == null)
				return;
			listDataSets.SelectedIndex = -1;
			m_designer.SelectLogicComponent(false, listTables.SelectedItem.ToString());
		}

		private void listDataSets_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (listDataSets.SelectedItem == null)
				return;
			listTables.SelectedIndex = -1;
			m_designer.SelectLogicComponent(true, listDataSets.SelectedItem.ToString());
		}

		private void BusinessLogicForm_Closed(object sender, System.EventArgs e)
		{
			// m_designer is still null when the form closes before SetData ran.
			if (m_designer != null)
				m_designer.LogicForm = null;
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.labelTables = new System.Windows.Forms.Label();
			this.listTables = new System.Windows.Forms.ListBox();
			this.labelDataSets = new System.Windows.Forms.Label();
			this.listDataSets = new System.Windows.Forms.ListBox();
			this.SuspendLayout();
			// 
			// labelTables
			// 
			this.labelTables.Location = new System.Drawing.Point(8, 8);
			this.labelTables.Name = "labelTables";
			this.labelTables.Size = new System.Drawing.Size(160, 16);
			this.labelTables.TabIndex = 0;
			this.labelTables.Text = "Tables:";
			// 
			// listTables
			// 
			this.listTables.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left)));
			this.listTables.IntegralHeight = false;
			this.listTables.Location = new System.Drawing.Point(8, 26);
			this.listTables.Name = "listTables";
			this.listTables.Size = new System.Drawing.Size(160, 208);
			this.listTables.TabIndex = 1;
			this.listTables.SelectedIndexChanged += new System.EventHandler(this.listTables_SelectedIndexChanged);
			// 
			// labelDataSets
			// 
			this.labelDataSets.Location = new System.Drawing.Point(176, 8);
			this.labelDataSets.Name = "labelDataSets";
			this.labelDataSets.Size = new System.Drawing.Size(160, 16);
			this.labelDataSets.TabIndex = 2;
			this.labelDataSets.Text = "Data set definitions:";
			// 
			// listDataSets
			// 
			this.listDataSets.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left)));
			this.listDataSets.IntegralHeight = false;
			this.listDataSets.Location = new System.Drawing.Point(176, 26);
			this.listDataSets.Name = "listDataSets";
			this.listDataSets.Size = new System.Drawing.Size(160, 208);
			this.listDataSets.TabIndex = 3;
			this.listDataSets.SelectedIndexChanged += new System.EventHandler(this.listDataSets_SelectedIndexChanged);
			// 
			// BusinessLogicForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(344, 242);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.labelTables,
				this.listTables,
				this.labelDataSets,
				this.listDataSets});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.Name = "BusinessLogicForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Closed += new System.EventHandler(this.BusinessLogicForm_Closed);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
