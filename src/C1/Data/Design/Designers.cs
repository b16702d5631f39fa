using System.ComponentModel.Design;

namespace C1.Data.Design
{
	/// <summary>Base of the designers of components that live on a form.</summary>
	public class BaseFormAwareDesigner : ComponentDesigner
	{
	}

	/// <summary>Base of the designers of the data objects components.</summary>
	public class C1DataComponentDesigner : ComponentDesigner
	{
		public C1DataComponentDesigner()
		{
		}
	}
}
