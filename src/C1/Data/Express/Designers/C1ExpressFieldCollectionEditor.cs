using System;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace C1.Data.Express.Designers
{
	///<summary>
	///List item wrapper
	///</summary>
	public class ListPair
	{
		/// <summary>
		/// Pairs a list value with its display text; the text is what ToString returns.
		/// </summary>
		private object m_Value;
		private string m_StrVal="";

		///<summary>
		///Constructor
		///</summary>
		public ListPair (object value,string strVal)
		{
			m_Value = value;
			m_StrVal = strVal;
		}

		///<summary>
		///Returns the display string
		///</summary>
		public override string ToString()
		{
			return m_StrVal;
		}

		public object Value
		{
			get
			{
				return m_Value;
			}
		}
		public string StringValue
		{
			get
			{
				return m_StrVal;
			}
		}
	}

	///<summary>
	///C1.Data.Express.C1ExpressField field collection editor
	///</summary>
	public class C1ExpressFieldCollectionEditor : CollectionEditor 
	{
		/// <summary>
		/// Initializes a new instance of 
		/// the C1.Data.Express.Designers.C1ExpressFieldCollectionEditor
		/// class using the specified collection type.
		/// </summary>
		///<param name="type">collection type</param>
		public C1ExpressFieldCollectionEditor(Type type) : base(type) 
		{

		}

		/// <summary>
		/// Handle editvalue
		/// </summary>
		public override object EditValue(ITypeDescriptorContext context, 
			IServiceProvider provider, 
			object value) 
		{
			// Edits go through the fields dialog rather than the standard collection form; the
			// instance must be an express table or the cast throws.
			C1ExpressTable objTable = (C1ExpressTable)context.Instance ;
			DesignerActions.EditFields(objTable);
			// The same collection is returned, changed in place or restored by the dialog on
			// cancel.
			return objTable.Fields;
		}
	}
}
