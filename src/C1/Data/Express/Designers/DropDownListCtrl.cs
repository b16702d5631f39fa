/*
 * Supplies the list shown inside an editor drop-down hosted by IWindowsFormsEditorService. A
 * borderless ListBox fills the control. A click, or Enter with exactly one item selected, passes
 * that item's ListPair.Value and the owner's editedValue by reference to
 * C1ExpressDropDownEditor.OnSelectItem, then closes the drop-down through the service.
 * DropDownEditor must be set before any selection, because the handlers call into it without a
 * check.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using C1.Util.Localization;

namespace C1.Data.Express.Designers {
	[ToolboxItem(false)]
	public class DropDownListCtrl : System.Windows.Forms.UserControl {
		internal System.Windows.Forms.ListBox ItemsListBox;

		System.Windows.Forms.Design.IWindowsFormsEditorService _Edsvc;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		C1ExpressDropDownEditor _Owner;

		private System.ComponentModel.Container components = null;

		public DropDownListCtrl() {
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		// Clean up any resources being used.
		protected override void Dispose(bool disposing) {
			// Clean up any components being used.
			if(disposing && (components != null))
				components.Dispose();
			
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
            this.ItemsListBox = new System.Windows.Forms.ListBox();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // ItemsListBox
            // 
            this.ItemsListBox.BackColor = System.Drawing.SystemColors.Window;
            this.ItemsListBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.ItemsListBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ItemsListBox.HorizontalScrollbar = true;
            this.ItemsListBox.IntegralHeight = false;
            this.ItemsListBox.Name = "listItems";
            this.ItemsListBox.Size = new System.Drawing.Size(150, 150);
            this.ItemsListBox.TabIndex = 0;
            this.ItemsListBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listItems_KeyDown);
            this.ItemsListBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listItems_MouseDown);
            this.ItemsListBox.Click += new System.EventHandler(this.listItems_Click);
            // 
            // DropDownListCtrl
            // 
            this.columnHeader1.Width = 146;
            this.Controls.Add(this.ItemsListBox);
            this.Name = "DropDownListCtrl";
            this.ResumeLayout(false);

		}
		
		/// <summary>
		/// The null check lets this run before EditorService has been assigned; in that case
		/// nothing is closed.
		/// </summary>
		private void CloseDropDown() {
			if(_Edsvc != null)
				_Edsvc.CloseDropDown();
		}


		/// <summary>
		/// With zero or several items selected, OnSelectItem is skipped, yet the drop-down still
		/// closes.
		/// </summary>
		private void listItems_Click(object sender, System.EventArgs e) {
			if(ItemsListBox.SelectedItems.Count == 1)
				_Owner.OnSelectItem(((ListPair)ItemsListBox.SelectedItems[0]).Value, ref _Owner.editedValue);
			CloseDropDown();
		}
		
		/// <summary>
		/// Escape also closes the drop-down, without a selection being made; other keys move through
		/// the list.
		/// </summary>
		private void listItems_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e) {
			// Enter commits only when exactly one item is selected, but it closes the drop-down
			// either way.
			if(e.KeyCode == Keys.Enter && ItemsListBox.SelectedItems.Count == 1)
				_Owner.OnSelectItem(((ListPair)ItemsListBox.SelectedItems[0]).Value, ref _Owner.editedValue);
			if(e.KeyCode == Keys.Enter || e.KeyCode == Keys.Escape)
				CloseDropDown();
		}
		private void listItems_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e) {
		}

		internal System.Windows.Forms.Design.IWindowsFormsEditorService EditorService {
			get { return _Edsvc; }
			set { _Edsvc = value; }
		}
		internal C1ExpressDropDownEditor DropDownEditor {
			get { return _Owner; }
			set { _Owner = value; }
		}
	}
}
