/*
 * Wraps a type descriptor context so that Instance and PropertyDescriptor refer to another
 * component and one of its properties. Container, GetService and the change notifications all
 * still go to the wrapped context. The connection string editor uses it to run the database
 * connection's own ConnectionString editor.
 */
using System;
using System.ComponentModel;

namespace C1.Data.Express.Designers
{
	///////////////////////////////////////////////////////////////////////
	internal class RedirectingDescriptorContext : ITypeDescriptorContext
	{
		private ITypeDescriptorContext originalContext=null;
		private IComponent redirectComponent=null;
		private PropertyDescriptor propertyDescriptor=null;


		///////////////////////////////////////////////////////////////////////
		internal RedirectingDescriptorContext(ITypeDescriptorContext origCtxt,IComponent redirectComp, string propName)
		{
			this.originalContext = origCtxt;
			this.redirectComponent = redirectComp;
			// The property is found ignoring case and is null if the component has no such
			// property.
			this.propertyDescriptor = TypeDescriptor.GetProperties(redirectComponent).Find(propName,true);
		}

		#region ITypeDescriptorContext Members

		///////////////////////////////////////////////////////////////////////
		public System.ComponentModel.IContainer Container
		{
			get { return originalContext.Container; }
		}

		///////////////////////////////////////////////////////////////////////
		public object Instance
		{
			// The redirected component replaces the original instance.
			get { return (this.redirectComponent); }
		}

		///////////////////////////////////////////////////////////////////////
		public System.ComponentModel.PropertyDescriptor PropertyDescriptor
		{
			get { return (this.propertyDescriptor); }
		}

		///////////////////////////////////////////////////////////////////////
		public void OnComponentChanged()
		{
			// Change notifications are raised on the original context, so the designer tracks the
			// original component, not the redirected one.
			originalContext.OnComponentChanged();
		}

		///////////////////////////////////////////////////////////////////////
		public bool OnComponentChanging()
		{
			return (originalContext.OnComponentChanging());
		}

		#endregion

		#region IServiceProvider Members

		///////////////////////////////////////////////////////////////////////
		public object GetService(Type serviceType)
		{
			return (originalContext.GetService(serviceType));
		}

		#endregion
	}
}
