// Stand-in for the runtime library's data components (C1.Data): schema definitions and references, business logic
// components, data sets and their views, whose attributes name the design-time classes; plus BdpServices.
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Data;
using System.Drawing.Design;
using System.IO;
using System.Linq;
using System.Resources;
using System.Xml;
using C1.Data.SchemaObjects;

// Found by name through ITypeResolutionService; the data objects assembly is written beside its assembly.
public class C1DataObjectsAssemblyManager { }

namespace C1.Data
{
	public enum CommandTypeEnum { Unknown, SqlText, StoredProcedure }

	[Flags]
	public enum DataObjectsAssemblyFlags { None = 0, CreateAssembly = 1, AddReference = 2 }

	public interface IExpressTable
	{
		CommandTypeEnum CommandType { get; }
		ConnectionTypeEnum ConnectionType { get; }
		string InternalConnectionString { get; }
	}

	public class C1DataException : Exception
	{
		public C1DataException(string message) : base(message) { }
	}

	// Marks the properties the schema definition's serializer stores in the form's resources.
	[AttributeUsage(AttributeTargets.Property)]
	public class SchemaDefPropertyAttribute : Attribute { }

	public abstract class SchemaBase : Component
	{
		[Browsable(false)]
		public abstract Schema Schema { get; }
	}

	[Designer("C1.Data.Design.SchemaDefDesigner, C1.Data.Design")]
	[DesignerSerializer("C1.Data.Design.SchemaDefCodeDomSerializer, C1.Data.Design", "System.ComponentModel.Design.Serialization.CodeDomSerializer, System.Design")]
	public class C1SchemaDef : SchemaBase
	{
		private string xml = "";
		private Schema schema;

		// Setting the text drops the parsed schema; it is parsed again when next asked for, and written from it while parsed.
		[SchemaDefProperty, Browsable(false)]
		public string SchemaXml
		{
			get { return schema != null ? schema.ToXml() : xml; }
			set
			{
				xml = value ?? "";
				schema = null;
			}
		}

		public override Schema Schema { get { return schema ?? (schema = Schema.FromXml(xml)); } }

		[Browsable(false)]
		public bool DirtySchemaXml { get; set; }

		[DefaultValue(DataObjectsAssemblyFlags.None)]
		public DataObjectsAssemblyFlags DataObjectsAssemblyFlags { get; set; }

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string SerializedSchemaXML { get { return SchemaXml; } set { SchemaXml = value; } }

		// Called by generated form code: the serializer stored the schema text in the resources as "<name>.SchemaXml".
		public string GetSchemaFromResources(ResourceManager resources, string name, object form)
		{
			string text = resources.GetString(name + ".SchemaXml");
			if (text != null)
				SchemaXml = text;
			return SchemaXml;
		}
	}

	// Refers to a schema definition on another form by its name; the designer links the definition while it is open,
	// and until then a sited reference finds it among the open forms, its own form's first.
	[Designer("C1.Data.Design.SchemaComponentDesigner, C1.Data.Design")]
	public class C1SchemaRef : SchemaBase
	{
		private string schemaDef = "";

		[Editor("C1.Data.Design.SchemaNameEditor, C1.Data.Design", typeof(UITypeEditor))]
		public string SchemaDef
		{
			get { return schemaDef; }
			set
			{
				schemaDef = value;
				SchemaDefComponent = null;
			}
		}

		[Browsable(false)]
		public C1SchemaDef SchemaDefComponent { get; set; }

		public override Schema Schema { get { return Def == null ? null : Def.Schema; } }

		internal C1SchemaDef Def
		{
			get
			{
				if (SchemaDefComponent != null || Site == null)
					return SchemaDefComponent;
				IDesignerEventService des = Site.GetService(typeof(IDesignerEventService)) as IDesignerEventService;
				if (des == null)
					return null;
				var defs = des.Designers.Cast<IDesignerHost>().SelectMany(h => h.Container.Components.OfType<C1SchemaDef>()).Where(d => d.Site != null && d.Site.Name == schemaDef).ToList();
				return defs.FirstOrDefault(d => d.Site.Container == Site.Container) ?? defs.FirstOrDefault();
			}
		}
	}

	public abstract class BaseLogic : Component
	{
		private C1SchemaDef schema;

		public SchemaBase SchemaComponent { get; set; }

		// The definition set by the designer, else the one the schema component is or refers to.
		[Browsable(false)]
		public C1SchemaDef Schema
		{
			get
			{
				C1SchemaRef r = SchemaComponent as C1SchemaRef;
				return schema ?? SchemaComponent as C1SchemaDef ?? (r == null ? null : r.Def);
			}
			set { schema = value; }
		}
	}

	[Designer("C1.Data.Design.C1TableLogicDesigner, C1.Data.Design")]
	public class C1TableLogic : BaseLogic
	{
		[Editor("C1.Data.Design.EntityNameEditor, C1.Data.Design", typeof(UITypeEditor))]
		public string Table { get; set; } = "";

		public IDbDataAdapter DataAdapter { get; set; }
	}

	public class C1DataSetLogic : BaseLogic
	{
		[Editor("C1.Data.Design.DiagramNameEditor, C1.Data.Design", typeof(UITypeEditor))]
		public string DataSetDef { get; set; } = "";
	}

	[Designer("C1.Data.Design.C1DataSetDesigner, C1.Data.Design")]
	public class C1DataSet : Component
	{
		public SchemaBase SchemaComponent { get; set; }

		[Editor("C1.Data.Design.DiagramNameEditor, C1.Data.Design", typeof(UITypeEditor))]
		public string DataSetDef { get; set; } = "";

		[Browsable(false)]
		public Schema Schema { get { return SchemaComponent == null ? null : SchemaComponent.Schema; } }

		[Browsable(false)]
		public Diagram Diagram { get { return Schema == null ? null : Schema.DataSetDefs[DataSetDef]; } }

		// A table per table view with the columns of the view's table, and (withRelations) a relation per view relation.
		public DataSet GetExportDataSet(bool withRelations)
		{
			DataSet ds = new DataSet(DataSetDef.Length > 0 ? DataSetDef : "C1DataSet");
			Diagram d = Diagram;
			if (d == null)
				return ds;
			foreach (TableView v in d.TableViews)
			{
				DataTable dt = ds.Tables.Add(v.Name);
				if (v.Table != null)
					foreach (Field f in v.Table.Fields)
						dt.Columns.Add(f.Name, f.DataType ?? typeof(string));
			}
			if (withRelations)
				foreach (ViewRelation vr in d.ViewRelations)
				{
					Relation r = vr.Relation;
					if (r == null || r.Joins.Count == 0 || vr.Parent == null || vr.Child == null)
						continue;
					bool reverse = vr.Parent.Table != r.Parent;
					DataColumn[] parent = new DataColumn[r.Joins.Count], child = new DataColumn[r.Joins.Count];
					for (int i = 0; i < r.Joins.Count; i++)
					{
						JoinCondition j = r.Joins[i];
						parent[i] = ds.Tables[vr.Parent.Name].Columns[(reverse ? j.ChildField : j.ParentField).Name];
						child[i] = ds.Tables[vr.Child.Name].Columns[(reverse ? j.ParentField : j.ChildField).Name];
					}
					ds.Relations.Add(vr.Name, parent, child, r.EnforceConstraints);
				}
			return ds;
		}
	}

	public class C1DataView : Component
	{
		public C1DataSet DataSet { get; set; }

		[Editor("C1.Data.Design.ViewEntityNameEditor, C1.Data.Design", typeof(UITypeEditor))]
		public string TableName { get; set; } = "";

		[Editor("C1.Data.Design.ViewDiagramEntityNameEditor, C1.Data.Design", typeof(UITypeEditor))]
		public string TableViewName { get; set; } = "";
	}

	public class C1DataTableSource : Component
	{
		public C1DataSet DataSet { get; set; }

		[Editor("C1.Data.Design.DiagramEntityNameEditor, C1.Data.Design", typeof(UITypeEditor))]
		public string TableViewName { get; set; } = "";
	}

	// Named connections of bdpConnections.xml beside the running program:
	// <connections><connection name="..." Provider="..." ConnectionString="..."/></connections>.
	public static class BdpServices
	{
		public static Hashtable GetConnections(string filter)
		{
			Hashtable result = new Hashtable();
			string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "bdpConnections.xml");
			if (!File.Exists(path))
				return result;
			XmlDocument doc = new XmlDocument();
			doc.Load(path);
			foreach (XmlElement e in doc.DocumentElement.SelectNodes("connection"))
				if (string.IsNullOrEmpty(filter) || e.GetAttribute("Provider") == filter)
					result[e.GetAttribute("name")] = e;
			return result;
		}

		public static string GetConnStrProperty(object connection, string propertyName)
		{
			return ((XmlElement)connection).GetAttribute(propertyName);
		}
	}
}
