/*
 * Drop-down editor listing every ConnectionTypeEnum member except None. EditValue returns the
 * value unchanged if InitEditCollection fails; otherwise it fills the list and hands the current
 * value to SelectEditCollection.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel.Design;
using System.Collections;

namespace C1.Data.Express.Designers
{
	/// <summary>
	/// Simple connectiontype editor
	/// </summary>
	public class C1ExpressConnectionTypeEditor : C1ExpressDropDownEditor
	{
		#region Override to edit the connectiontype value

		///////////////////////////////////////////////////////////////////////
		public override object EditValue(System.ComponentModel.ITypeDescriptorContext context,IServiceProvider provider,object value)
		{
			if (InitEditCollection(context, provider) == false)
				return value;
			
			FillListControl();

			return this.SelectEditCollection(value);
		}

		///////////////////////////////////////////////////////////////////////
		protected internal override void FillListControl()
		{
			base.FillListControl();

			// Enum.GetNames and Enum.GetValues both order members by value, so index i pairs each
			// name with its own value.
			string []str = Enum.GetNames(typeof(C1.Data.SchemaObjects.ConnectionTypeEnum));

			IList lst = Enum.GetValues(typeof(C1.Data.SchemaObjects.ConnectionTypeEnum));

			for (int i = 0; i < str.Length; i++)
			{
				// None is left out of the list.
				if ((C1.Data.SchemaObjects.ConnectionTypeEnum)lst[i]!= C1.Data.SchemaObjects.ConnectionTypeEnum.None)
				{
					AddListViewItem(lst[i],str[i]);
				}
			}
		}
		#endregion
	}
}
