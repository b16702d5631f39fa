/*
 * Drop-down editor listing C1ExpressTable components from every open designer host, sorted and
 * without duplicates. Tables in the edited component's own container appear by site name alone.
 * Tables in other containers get a prefix: the site name of the first sited Form in that
 * container, for example Form2.table1.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Collections;

using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using C1.Data;
using C1.Data.Design;
using C1.Data.Express;

namespace C1.Data.Express.Designers
{
	public class FullTableNameEditor : BaseEnumEditor
	{
		public FullTableNameEditor()
			: base()
		{
		}

		public override void FillListBox(ListBox box, ITypeDescriptorContext context)
		{
			if(!(context.Instance is IComponent))
				return;

			ISite site = ((IComponent)context.Instance).Site;
			if (site == null)
				return;
			IDesignerEventService des= site.GetService(typeof(IDesignerEventService)) as IDesignerEventService;
			if (des == null)
				return;

			ArrayList names = new ArrayList();
			foreach(IDesignerHost dh in des.Designers)
			{
				IContainer dhC = dh.Container;
				if (dhC != null)
				{
					// If a container has no sited Form, the prefix stays empty and names from that
					// container start with a dot.
					string s="";
					for (int i = 0; i < dhC.Components.Count; i++)
					{
						IComponent c=dhC.Components[i];
						if(c is Form && (c.Site!=null))
						{
							s=c.Site.Name;
							break;
						}
					}
					for (int i = 0; i < dhC.Components.Count; i++)
					{
						IComponent c=dhC.Components[i];
						if(c is C1ExpressTable && (c.Site != null))
						{
							string n ="";
							if(dhC!=site.Container)
								n=s+".";

							n+=c.Site.Name;
							if(!names.Contains(n))
								names.Add(n);
						}
					}
				}
			}
			names.Sort();
			box.Items.AddRange(names.ToArray());
		}
	}
}
