/*
 * Drop-down editors that each fill the shared BaseEnumEditor list with sorted names for a
 * different property. They list the tables of a table logic's schema, simple tables occurring in a
 * data view's diagram, data set definitions, the table views of a diagram, or schema definition
 * components sited in any open designer. Each editor reads the edited instance from the context
 * and loads schema information through DesignTimeHelper. When the instance or its schema is
 * missing, the editor returns and leaves the list empty.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Collections;

using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Data;

using C1.Data;

namespace C1.Data.Design
{
	/// <summary>
	/// Type editor for table logic "Name" property.
	/// </summary>
	public class EntityNameEditor : BaseEnumEditor
	{
		public EntityNameEditor() : base()
			{}

 		public override void FillListBox(ListBox box, ITypeDescriptorContext context)
		{
			C1TableLogic tl = context.Instance as C1TableLogic;
			if (tl == null)
				return;

			// When no schema is loaded but the component is a C1SchemaRef, the definition is
			// looked up through it before tl.Schema is checked again.
			if (tl.Schema == null && tl.SchemaComponent != null && tl.SchemaComponent is C1SchemaRef)
			{
				DesignTimeHelper.FindSchemaDef((C1SchemaRef)tl.SchemaComponent, true);
			}

			if (tl.Schema == null || tl.Schema.Schema == null)
				return;

			ArrayList names = new ArrayList();
			foreach(SchemaObjects.Table table in tl.Schema.Schema.Tables)
				names.Add(table.Name);
			names.Sort();
			box.Items.AddRange(names.ToArray());
		}
	}

	/// <summary>
	/// Type editor for "Entity" of DataView in a DataSet (not a storage).
	/// </summary>
    public class ViewEntityNameEditor : BaseEnumEditor
    {
        public ViewEntityNameEditor()
        : base()
        { }

        public override void FillListBox(ListBox box, ITypeDescriptorContext context)
        {
            C1DataView dataView = context.Instance as C1DataView;
            if (dataView == null || dataView.DataSet == null)
                return;

            DesignTimeHelper.RefreshSchemaDef(dataView.DataSet);

            if (dataView.DataSet.Schema == null)
                return;

            if (dataView.DataSet.Diagram != null)
            {
                ArrayList occurrings = new ArrayList();
                // Collects the tables that occur in the diagram; only simple tables are listed,
                // and Contains skips a name that occurs more than once.
                DesignTimeHelper.GetOccuringEntities(dataView.DataSet.Diagram, occurrings, null);

                ArrayList names = new ArrayList();
                foreach (SchemaObjects.Table node in occurrings)
                {
                    if (node is SchemaObjects.SimpleTable && !names.Contains(node.Name))
                        names.Add(node.Name);
                }
                names.Sort();
                box.Items.AddRange(names.ToArray());
            }
        }
    }
	
	public class DiagramNameEditor : BaseEnumEditor
	{
		public DiagramNameEditor() : base()
			{}

		public override void FillListBox(ListBox box, ITypeDescriptorContext context)
		{
			C1DataSetLogic dataSet = context.Instance as C1DataSetLogic;
			// Handles a C1DataSetLogic instance; any other instance, or a logic whose schema is
			// still missing, falls to the else branch, which handles C1DataSet.
			if (dataSet!=null && dataSet.Schema == null && dataSet.SchemaComponent != null && dataSet.SchemaComponent is C1SchemaRef)
			{
				DesignTimeHelper.FindSchemaDef((C1SchemaRef)dataSet.SchemaComponent, true);
			}

			if (dataSet != null && dataSet.Schema != null && dataSet.Schema.Schema != null)
			{
				ArrayList names = new ArrayList();
				// Names come from the schema's DataSetDefs, each read as a Diagram.
				foreach(SchemaObjects.Diagram dataSetDef in dataSet.Schema.Schema.DataSetDefs)
					names.Add(dataSetDef.Name);
				names.Sort();
				box.Items.AddRange(names.ToArray());
			}
			else
			{
				// This branch is also reached for a C1DataSetLogic whose schema stays null; the
				// cast then yields null and the list stays empty.
				C1DataSet dataSet2 = context.Instance as C1DataSet;
				if (dataSet2 != null)
				{
					// refresh design-time schemadef
					DesignTimeHelper.RefreshSchemaDef(dataSet2, false);

					// get names
					if (dataSet2.Schema != null)
					{
						ArrayList names = new ArrayList();
						foreach(SchemaObjects.DataSetDef dataSetDef in dataSet2.Schema.DataSetDefs)
							names.Add(dataSetDef.Name);
						names.Sort();
						box.Items.AddRange(names.ToArray());
					}
				}
			}
		}
	}

	public class DiagramEntityNameEditor : BaseEnumEditor
	{
		public DiagramEntityNameEditor() : base()
			{}

		public override void FillListBox(ListBox box, ITypeDescriptorContext context)
		{
			C1DataTableSource dataTableSource = context.Instance as C1DataTableSource;
			if (dataTableSource == null)
				return;

			C1DataSet dataSet = dataTableSource.DataSet;
			if (dataSet != null)
			{
				DesignTimeHelper.RefreshSchemaDef(dataSet);

				ArrayList names = new ArrayList();
				// Without a diagram the empty sorted list is still added, which leaves the
				// drop-down empty.
				if (dataSet.Diagram != null)
				{	
					foreach(SchemaObjects.TableView tableView in dataSet.Diagram.TableViews)
						names.Add(tableView.Name);
				}
				names.Sort();
				box.Items.AddRange(names.ToArray());
			}
		}
	}

	public class ViewDiagramEntityNameEditor : BaseEnumEditor
	{
		public ViewDiagramEntityNameEditor() : base()
			{}

		public override void FillListBox(ListBox box, ITypeDescriptorContext context)
		{
			C1DataView dataView = context.Instance as C1DataView;
			if (dataView == null || dataView.DataSet == null)
				return;

			DesignTimeHelper.RefreshSchemaDef(dataView.DataSet);

			if (dataView.DataSet.Schema == null)
				return;

			if (dataView.DataSet.Diagram != null)
			{
				ArrayList names = new ArrayList();
				// Unlike ViewEntityNameEditor, every table view of the diagram is listed, with no
				// filtering by kind and no removal of duplicates.
				foreach(SchemaObjects.TableView tableView in dataView.DataSet.Diagram.TableViews)
					names.Add(tableView.Name);
				names.Sort();
				box.Items.AddRange(names.ToArray());
			}
		}
	}

	public class SchemaNameEditor : BaseEnumEditor
	{
		public SchemaNameEditor() : base()
			{}

		public override void FillListBox(ListBox box, ITypeDescriptorContext context)
		{
            // Treats the edited instance as a component; without a site there are no services to
            // query.
            ISite site = ((IComponent)context.Instance).Site;
            if (site == null)
            return;
			IDesignerEventService des= site.GetService(typeof(IDesignerEventService)) as IDesignerEventService;
            if (des == null)
				return;

			ArrayList names = new ArrayList();
			// Walks every open designer host, so schema definitions from other open designers are
			// listed too, by site name; duplicate names across hosts are not removed.
			foreach (IDesignerHost dh in des.Designers)
			{
				IContainer dhC = dh.Container;
				if (dhC != null)
				{
					for (int i = 0; i < dhC.Components.Count; i++)
					{
						C1SchemaDef c1SchemaDef = dhC.Components[i] as C1SchemaDef;
						if (c1SchemaDef != null && c1SchemaDef.Site != null)
							names.Add(c1SchemaDef.Site.Name);
					}
				}
			}
			names.Sort();
			box.Items.AddRange(names.ToArray());
		}
	}
}
