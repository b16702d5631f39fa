using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel.Design;

namespace C1.Data.Express.Designers
{
	/// <summary>
	/// Base field type editor which only edits fields not bound to a database table
	/// </summary>
	public abstract class C1ExpressFieldTypeEditorBase : C1ExpressDropDownEditor
	{
		/// <summary>
		/// Supplies the type names shown in the list, in order.
		/// </summary>
		protected abstract C1.Data.SchemaObjects.FieldTypes Types {get;}

		/// <summary>
		/// Fill ListControl with item
		/// </summary>
		protected internal override void FillListControl()
		{
			base.FillListControl();
			for(int i=0;i<this.Types.Count;i++)
			{
				this.AddListViewItem(this.Types.GetTypeNameAt(i));
			}
		}

		public override object EditValue(System.ComponentModel.ITypeDescriptorContext context,IServiceProvider provider,object value)
		{
			if (InitEditCollection(context, provider) == false)
				return value;

			// Fields bound to a database table keep their type from the database, so only unbound
			// fields are editable.
			if (((C1.Data.Express.C1ExpressField)context.Instance).DbTableName.Length!=0)
				return value;

			FillListControl();
			return this.SelectEditCollection(value);
		}
	}

	/// <summary>
	/// Simple fieldtype editor
	/// </summary>
	public class C1ExpressFieldTypeEditor : C1ExpressFieldTypeEditorBase
	{
		/// <summary>
		/// The list offers the .NET field types.
		/// </summary>
		protected override C1.Data.SchemaObjects.FieldTypes Types {get{return C1.Data.SchemaObjects.FieldTypes.DotNetFieldTypes;}}
	}
}
