/*
 * Drop-down property editor that shows a list of string choices supplied by a subclass through
 * FillListBox. EditValue fetches the editor service and stores it in a field so the list's Click
 * handler can close the drop-down. It then preselects the current value, blocks in DropDownControl
 * until the drop-down closes, and returns the chosen item or the old value.
 */
using System;
using System.ComponentModel;

using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Data.Common;

using C1.Data;

namespace C1.Data.Design
{
	/// <summary>
	/// Base class for all enumeration editors.
	/// </summary>
	public abstract class BaseEnumEditor : UITypeEditor
	{
        private IWindowsFormsEditorService edSvc;

        protected BaseEnumEditor()
		{
		}

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			// A drop-down is offered only for an instance with a container; otherwise the base
			// style applies, which gives no editing UI.
			if(context!= null && context.Instance!=null && context.Container!=null)
				return UITypeEditorEditStyle.DropDown;
			else 
				return base.GetEditStyle (context);
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			if(context == null || context.Container == null || provider == null)
				return value;

			edSvc = (IWindowsFormsEditorService)provider.GetService(
				typeof(IWindowsFormsEditorService));
			if (edSvc == null) 
				return value;

			/* Create the listbox */
			ListBox lb = new ListBox();
			lb.Click += new EventHandler(listBox_Click);
			lb.BorderStyle = BorderStyle.None;

			this.FillListBox(lb, context);

			int index = -1;
			if(value!=null)
				index = lb.Items.IndexOf((string)(value));
			if(index > -1)
				lb.SelectedIndex = index;
			/* Put the listbox on the dropdown UI */
			/* Pop 'er up! */
			edSvc.DropDownControl(lb);
			/* Clean up */
			edSvc = null;

			object selected = lb.SelectedItem;
			if (selected == null)
				// Nothing selected, return old value
				return value;
			else
				// Use new selected value
				return lb.Items[lb.SelectedIndex];
		}
    	public abstract void FillListBox(ListBox box, ITypeDescriptorContext context);
    	void listBox_Click(object sender, EventArgs e)
		{
			// Relies on edSvc being set by EditValue; clicking an item ends the DropDownControl
			// call there.
			edSvc.CloseDropDown();
		}
	}
}
