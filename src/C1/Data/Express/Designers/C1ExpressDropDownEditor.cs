using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;

namespace C1.Data.Express.Designers
{
	/// <summary>
	/// Base of the drop-down list editors: the derived editor fills a DropDownListCtrl and shows
	/// it; a picked item goes through OnSelectItem into editedValue, the value returned.
	/// </summary>
	public class C1ExpressDropDownEditor : UITypeEditor
	{
		protected internal object m_vsOldValue;
		internal object editedValue;
		private IWindowsFormsEditorService m_edSvc;
		private DropDownListCtrl m_listCtrl;

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.DropDown;
		}

		protected internal bool InitEditCollection(ITypeDescriptorContext context, IServiceProvider provider)
		{
			if (provider == null)
				return false;
			m_edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
			if (m_edSvc == null)
				return false;
			m_listCtrl = new DropDownListCtrl();
			m_listCtrl.EditorService = m_edSvc;
			m_listCtrl.DropDownEditor = this;
			return true;
		}

		protected internal virtual void FillListControl()
		{
			m_listCtrl.ItemsListBox.Items.Clear();
		}

		protected internal void AddListViewItem(object value, string text)
		{
			m_listCtrl.ItemsListBox.Items.Add(new ListPair(value, text));
		}

		protected internal void AddListViewItem(string text)
		{
			AddListViewItem(text, text);
		}

		protected internal object SelectEditCollection(object value)
		{
			return SelectEditCollection(value, value == null ? null : value.ToString());
		}

		/// <summary>
		/// Selects the item shown as selectedName (or holding value), drops the list down and
		/// returns the value picked, or the old value when nothing was picked.
		/// </summary>
		protected internal object SelectEditCollection(object value, string selectedName)
		{
			m_vsOldValue = value;
			editedValue = value;
			foreach (ListPair pair in m_listCtrl.ItemsListBox.Items)
			{
				if (pair.ToString() == selectedName || (pair.Value != null && pair.Value.Equals(value)))
				{
					m_listCtrl.ItemsListBox.SelectedItem = pair;
					break;
				}
			}
			m_edSvc.DropDownControl(m_listCtrl);
			return editedValue;
		}

		protected internal virtual void OnSelectItem(object selection, ref object value)
		{
			value = selection;
		}
	}
}
