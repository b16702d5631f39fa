// Stand-in for the runtime library's schema object model (C1.Data.SchemaObjects): connections, tables and fields,
// relations with joins, table views, composite tables and data set defs, kept in an XML format of its own.
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Data.Odbc;
using System.Drawing.Design;
using System.Globalization;
using System.Linq;
using System.Xml;
using C1.Data.Express;

namespace C1.Data.SchemaObjects
{
	public enum ConnectionTypeEnum { None, OleDBConnection, ODBC_MSSQL, ODBC_Oracle, OLE_DB_Oracle, XML }

	// Same order and values as System.Data.Rule.
	public enum ReferentialIntegrityRuleEnum { None, Cascade, SetNull, SetDefault }

	public enum DataModeEnum { Table, SQL }

	public abstract class SchemaObject
	{
		private string name = "";

		public virtual string Name { get { return name; } set { name = value; } }

		public override string ToString() { return Name; }
	}

	// Items are found by name, ignoring case.
	public class NamedCollection<T> : Collection<T> where T : SchemaObject
	{
		public T this[string name]
		{
			get { return this.FirstOrDefault(o => string.Compare(o.Name, name, true, CultureInfo.InvariantCulture) == 0); }
		}
	}

	public class Schema
	{
		public NamedCollection<Connection> Connections { get; } = new NamedCollection<Connection>();
		public NamedCollection<Table> Tables { get; } = new NamedCollection<Table>();
		public NamedCollection<Relation> Relations { get; } = new NamedCollection<Relation>();
		public NamedCollection<DataSetDef> DataSetDefs { get; } = new NamedCollection<DataSetDef>();
		// The relations of the express connection that owns this schema.
		internal C1ExpressRelationCollection ExpressRelations { get; } = new C1ExpressRelationCollection();

		public static string GetUniqueName(IEnumerable collection, string prefix, string name)
		{
			return GetUniqueName(collection, prefix, name, null);
		}

		// Returns name when no element other than ignored is called so, else prefix plus the first free number.
		public static string GetUniqueName(IEnumerable collection, string prefix, string name, object ignored)
		{
			string n = name;
			for (int i = 1; collection.Cast<object>().Any(o => o != ignored && string.Compare(o.ToString(), n, true, CultureInfo.InvariantCulture) == 0); i++)
				n = prefix + i.ToString(CultureInfo.InvariantCulture);
			return n;
		}

		public string ToXml()
		{
			XmlDocument doc = new XmlDocument();
			XmlElement root = El(doc, "schema");
			foreach (Connection c in Connections)
				El(root, "connection", "name", c.Name, "type", c.ConnectionType.ToString(), "string", c.ConnectionString);
			foreach (Table t in Tables)
			{
				DbTable db = t as DbTable;
				XmlElement e = El(root, "table", "name", t.Name, "kind", t is SimpleTable ? "simple" : db != null ? "db" : "composite");
				if (db != null)
				{
					Attrs(e, "dbTable", db.DbTableName, "connection", N(db.Connection), "mode", db.DataMode.ToString(),
						"commandType", db.SelectCommandType.ToString(), "select", db.SelectCommandText);
					foreach (Field f in t.Fields)
						El(e, "field", "name", f.Name, "type", f.DataType == null ? "" : f.DataType.FullName);
					continue;
				}
				WriteDiagram(e, ((CompositeTable)t).CompositeTableDef);
				foreach (CompositeTableField f in t.Fields)
					El(e, "field", "name", f.Name, "view", f.TableViewField == null ? "" : N(f.TableViewField.TableView), "viewField", N(f.TableViewField));
			}
			foreach (Relation r in Relations)
			{
				XmlElement e = El(root, "relation", "name", r.Name, "parent", N(r.Parent), "child", N(r.Child),
					"enforce", r.EnforceConstraints.ToString(), "overridable", r.Overridable.ToString());
				foreach (JoinCondition j in r.Joins)
					El(e, "join", "parent", N(j.ParentField), "child", N(j.ChildField));
			}
			foreach (DataSetDef d in DataSetDefs)
				WriteDiagram(El(root, "dataSetDef", "name", d.Name), d);
			foreach (C1ExpressRelation r in ExpressRelations)
				r.Write(El(root, "expressRelation"));
			return doc.OuterXml;
		}

		public static Schema FromXml(string xml)
		{
			return FromXml(xml, null);
		}

		// Express relations are read only for a connection, whose tables they name.
		internal static Schema FromXml(string xml, C1ExpressConnection connection)
		{
			Schema s = new Schema();
			if (string.IsNullOrEmpty(xml))
				return s;
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(xml);
			XmlElement root = doc.DocumentElement;
			foreach (XmlElement e in root.SelectNodes("connection"))
				s.Connections.Add(new Connection { Name = e.GetAttribute("name"), ConnectionType = E(e, "type", ConnectionTypeEnum.None), ConnectionString = e.GetAttribute("string") });
			foreach (XmlElement e in root.SelectNodes("table"))
			{
				Table t;
				if (e.GetAttribute("kind") == "composite")
					t = new CompositeTable(s);
				else
				{
					DbTable db = e.GetAttribute("kind") == "simple" ? new SimpleTable(s) : new DbTable(s);
					db.DbTableName = e.GetAttribute("dbTable");
					db.Connection = s.Connections[e.GetAttribute("connection")];
					db.DataMode = E(e, "mode", db.DataMode);
					db.SelectCommandType = E(e, "commandType", db.SelectCommandType);
					db.SelectCommandText = e.GetAttribute("select");
					foreach (XmlElement f in e.SelectNodes("field"))
						new Field(db) { Name = f.GetAttribute("name"), DataType = Type.GetType(f.GetAttribute("type"), false) };
					t = db;
				}
				t.Name = e.GetAttribute("name");
				s.Tables.Add(t);
			}
			foreach (XmlElement e in root.SelectNodes("relation"))
			{
				SimpleRelation r = new SimpleRelation(s) { Name = e.GetAttribute("name"), Parent = s.Tables[e.GetAttribute("parent")], Child = s.Tables[e.GetAttribute("child")],
					EnforceConstraints = B(e, "enforce"), Overridable = B(e, "overridable") };
				foreach (XmlElement j in e.SelectNodes("join"))
					new JoinCondition(r.Joins) { ParentField = r.Parent == null ? null : r.Parent.Fields[j.GetAttribute("parent")], ChildField = r.Child == null ? null : r.Child.Fields[j.GetAttribute("child")] };
			}
			foreach (XmlElement e in root.SelectNodes("table[@kind='composite']"))
			{
				CompositeTable t = (CompositeTable)s.Tables[e.GetAttribute("name")];
				s.ReadDiagram(e, t.CompositeTableDef);
				foreach (XmlElement f in e.SelectNodes("field"))
				{
					TableView v = t.CompositeTableDef.TableViews[f.GetAttribute("view")];
					new CompositeTableField(t) { Name = f.GetAttribute("name"), TableViewField = v == null ? null : v.Fields[f.GetAttribute("viewField")] };
				}
			}
			foreach (XmlElement e in root.SelectNodes("dataSetDef"))
			{
				DataSetDef d = new DataSetDef(s) { Name = e.GetAttribute("name") };
				s.DataSetDefs.Add(d);
				s.ReadDiagram(e, d);
			}
			if (connection != null)
				foreach (XmlElement e in root.SelectNodes("expressRelation"))
					C1ExpressRelation.Read(e, connection, s);
			return s;
		}

		private static void WriteDiagram(XmlElement e, Diagram d)
		{
			foreach (TableView v in d.TableViews)
				El(e, "view", "name", v.Name, "table", N(v.Table), "readOnly", v.ReadOnly.ToString());
			foreach (ViewRelation r in d.ViewRelations)
				El(e, "viewRelation", "name", r.Name, "parent", N(r.Parent), "child", N(r.Child), "relation", N(r.Relation));
		}

		private void ReadDiagram(XmlElement e, Diagram d)
		{
			foreach (XmlElement v in e.SelectNodes("view"))
				new TableView(d) { Name = v.GetAttribute("name"), Table = Tables[v.GetAttribute("table")], ReadOnly = B(v, "readOnly") };
			foreach (XmlElement r in e.SelectNodes("viewRelation"))
				new ViewRelation(d, Relations[r.GetAttribute("relation")]) { Name = r.GetAttribute("name"), Parent = d.TableViews[r.GetAttribute("parent")], Child = d.TableViews[r.GetAttribute("child")] };
		}

		internal static XmlElement El(XmlNode parent, string name, params string[] attrs)
		{
			XmlElement e = (parent as XmlDocument ?? parent.OwnerDocument).CreateElement(name);
			parent.AppendChild(e);
			Attrs(e, attrs);
			return e;
		}

		internal static void Attrs(XmlElement e, params string[] attrs)
		{
			for (int i = 0; i < attrs.Length; i += 2)
				e.SetAttribute(attrs[i], attrs[i + 1] ?? "");
		}

		internal static bool B(XmlElement e, string name)
		{
			return string.Compare(e.GetAttribute(name), "true", true, CultureInfo.InvariantCulture) == 0;
		}

		internal static T E<T>(XmlElement e, string name, T missing)
		{
			return e.HasAttribute(name) ? (T)Enum.Parse(typeof(T), e.GetAttribute(name)) : missing;
		}

		private static string N(SchemaObject o)
		{
			return o == null ? "" : o.Name;
		}
	}

	// A database connection: its type picks the ADO.NET classes (ODBC, or none for XML). Mono's OLE DB
	// classes throw from their constructors and finalizers, so the ODBC classes stand in for OLE DB too.
	public class Connection : SchemaObject
	{
		public ConnectionTypeEnum ConnectionType { get; set; }
		public string ConnectionString { get; set; } = "";

		public Type DataAdapterType { get { return Pick(typeof(OdbcDataAdapter)); } }
		public Type CommandCompType { get { return Pick(typeof(OdbcCommand)); } }
		public Type ConnectionCompType { get { return Pick(typeof(OdbcConnection)); } }
		public string ConnectionTypeName { get { return ConnectionType.ToString(); } }
		public string NewSelectCommandName { get { return "odbcSelectCommand"; } }

		// The Data Link dialog edits OLE DB strings, so an ODBC string goes through the ODBC provider.
		public static string InitConnectionStringBeforeEditing(string connectionString, ConnectionTypeEnum type)
		{
			return IsOdbc(type) && connectionString.IndexOf("Provider=", StringComparison.OrdinalIgnoreCase) < 0 ? "Provider=MSDASQL;" + connectionString : connectionString;
		}

		// An ODBC string keeps its driver keys and loses the OLE DB ones; other types keep every key.
		public static string FilterConnectionString(string connectionString, ConnectionTypeEnum type)
		{
			if (!IsOdbc(type))
				return connectionString;
			string[] oleDbKeys = { "provider", "persist security info" };
			return string.Join(";", connectionString.Split(';').Select(p => p.Trim())
				.Where(p => p.Length > 0 && !oleDbKeys.Contains(p.Split('=')[0].Trim().ToLowerInvariant())).ToArray());
		}

		private Type Pick(Type odbc)
		{
			return IsOdbc(ConnectionType) || IsOleDb(ConnectionType) ? odbc : null;
		}

		private static bool IsOdbc(ConnectionTypeEnum type)
		{
			return type == ConnectionTypeEnum.ODBC_MSSQL || type == ConnectionTypeEnum.ODBC_Oracle;
		}

		private static bool IsOleDb(ConnectionTypeEnum type)
		{
			return type == ConnectionTypeEnum.OleDBConnection || type == ConnectionTypeEnum.OLE_DB_Oracle;
		}

		// The schema's first connection (added when there is none), set to the given type and string.
		internal static Connection Ensure(Schema schema, ConnectionTypeEnum type, string connectionString)
		{
			if (schema.Connections.Count == 0)
				schema.Connections.Add(new Connection { Name = "Connection" });
			Connection c = schema.Connections[0];
			c.ConnectionType = type;
			c.ConnectionString = connectionString;
			return c;
		}

		internal IDbConnection Open()
		{
			IDbConnection cn = (IDbConnection)Activator.CreateInstance(ConnectionCompType);
			cn.ConnectionString = ConnectionString;
			cn.Open();
			return cn;
		}

		// Reads the columns of a query's result, without rows, into a table of the data set.
		internal DataTable FillSchema(IDbConnection cn, DataSet ds, string tableName, string sql, CommandType type)
		{
			IDbCommand cmd = cn.CreateCommand();
			cmd.CommandText = sql;
			cmd.CommandType = type;
			DbDataAdapter da = (DbDataAdapter)Activator.CreateInstance(DataAdapterType);
			((IDbDataAdapter)da).SelectCommand = cmd;
			return da.FillSchema(ds, SchemaType.Source, tableName)[0];
		}
	}

	public abstract class Table : SchemaObject
	{
		protected Table(Schema schema) { Schema = schema; }

		public Schema Schema { get; }
		public NamedCollection<Field> Fields { get; } = new NamedCollection<Field>();
	}

	// A table read from the database with a select command (SQL mode) or as a whole database table.
	public class DbTable : Table
	{
		public DbTable(Schema schema) : base(schema) { }

		public DataModeEnum DataMode { get; set; } = DataModeEnum.SQL;
		public Connection Connection { get; set; }
		[Editor("C1.Data.Design.SelectSqlEditor, C1.Data.Design", typeof(UITypeEditor))]
		public string SelectCommandText { get; set; } = "";
		public CommandTypeEnum SelectCommandType { get; set; } = CommandTypeEnum.SqlText;
		public string DbTableName { get; set; } = "";
	}

	public class SimpleTable : DbTable
	{
		public SimpleTable(Schema schema) : base(schema) { DataMode = DataModeEnum.Table; }
	}

	// A table joined from views of other tables; its fields are CompositeTableFields.
	public class CompositeTable : Table
	{
		public CompositeTable(Schema schema) : base(schema) { CompositeTableDef = new CompositeTableDef(schema); }

		public CompositeTableDef CompositeTableDef { get; }
	}

	public class Field : SchemaObject
	{
		public Field(Table table)
		{
			Table = table;
			if (table != null)
				table.Fields.Add(this);
		}

		public Table Table { get; }
		public virtual Type DataType { get; set; }
	}

	public class CompositeTableField : Field
	{
		public CompositeTableField(CompositeTable table) : base(table) { }

		public TableViewField TableViewField { get; set; }

		public override Type DataType
		{
			get { return TableViewField == null || TableViewField.TableField == null ? null : TableViewField.TableField.DataType; }
			set { }
		}
	}

	// Table views and the view relations between them.
	public class Diagram : SchemaObject
	{
		public Diagram(Schema schema)
		{
			Schema = schema;
			TableViews = new TableViewCollection(this);
		}

		public Schema Schema { get; }
		public TableViewCollection TableViews { get; }
		public NamedCollection<ViewRelation> ViewRelations { get; } = new NamedCollection<ViewRelation>();
	}

	public class DataSetDef : Diagram
	{
		public DataSetDef(Schema schema) : base(schema) { }
	}

	public class CompositeTableDef : Diagram
	{
		public CompositeTableDef(Schema schema) : base(schema) { }
	}

	public class TableViewCollection : NamedCollection<TableView>
	{
		private readonly Diagram owner;

		internal TableViewCollection(Diagram owner) { this.owner = owner; }

		// A removed view takes its view relations with it.
		protected override void RemoveItem(int index)
		{
			TableView v = this[index];
			foreach (ViewRelation r in owner.ViewRelations.Where(r => r.Parent == v || r.Child == v).ToList())
				owner.ViewRelations.Remove(r);
			base.RemoveItem(index);
		}
	}

	public class TableView : SchemaObject
	{
		internal readonly NamedCollection<TableViewField> FieldList = new NamedCollection<TableViewField>();

		public TableView(Diagram diagram)
		{
			Diagram = diagram;
			if (diagram != null)
				diagram.TableViews.Add(this);
		}

		public Diagram Diagram { get; }
		public virtual Table Table { get; set; }
		public bool ReadOnly { get; set; }

		// A diagram's view shows every field of its table; other views keep the fields given to them.
		public NamedCollection<TableViewField> Fields
		{
			get
			{
				if (Diagram != null)
				{
					Table t = Table;
					foreach (TableViewField f in FieldList.Where(f => t == null || !t.Fields.Contains(f.TableField)).ToList())
						FieldList.Remove(f);
					if (t != null)
						foreach (Field f in t.Fields.Where(f => !FieldList.Any(vf => vf.TableField == f)).ToList())
							new TableViewField(this, f);
				}
				return FieldList;
			}
		}
	}

	public class CompositeDefView : TableView
	{
		public CompositeDefView(CompositeTableDef def, Table table) : base(def) { Table = table; }
	}

	public class TableViewField : SchemaObject
	{
		public TableViewField(TableView view, Field field)
		{
			TableView = view;
			TableField = field;
			Name = field == null ? "" : field.Name;
			view.FieldList.Add(this);
		}

		public TableView TableView { get; }
		public Field TableField { get; set; }
	}

	public class ViewRelation : SchemaObject
	{
		public ViewRelation(Diagram diagram, Relation relation)
		{
			Relation = relation;
			diagram.ViewRelations.Add(this);
		}

		public TableView Parent { get; set; }
		public TableView Child { get; set; }
		public Relation Relation { get; }
	}

	public class CompositeDefRelation : ViewRelation
	{
		public CompositeDefRelation(CompositeTableDef def, Relation relation) : base(def, relation) { }
	}

	public abstract class Relation : SchemaObject
	{
		public Table Parent { get; set; }
		public Table Child { get; set; }
		public JoinConditionCollection Joins { get; } = new JoinConditionCollection();
		public bool EnforceConstraints { get; set; }
		public bool Overridable { get; set; }
	}

	public class SimpleRelation : Relation
	{
		public SimpleRelation(Schema schema) { schema.Relations.Add(this); }
	}

	public class JoinConditionCollection : Collection<JoinCondition> { }

	public class JoinCondition
	{
		public JoinCondition(JoinConditionCollection joins) { joins.Add(this); }

		public Field ParentField { get; set; }
		public Field ChildField { get; set; }

		public override string ToString()
		{
			return (ParentField == null ? "<?>" : ParentField.Name) + " = " + (ChildField == null ? "<?>" : ChildField.Name);
		}
	}

	public static class C1DataSchemaManager
	{
		// A view's join field that repeats the field it is joined to in its parent view is hidden.
		public static bool IsHiddenRelatedField(TableViewField field)
		{
			TableView v = field.TableView;
			return v.Diagram != null && v.Diagram.ViewRelations.Any(r => r.Child == v && r.Relation != null
				&& r.Relation.Joins.Any(j => (r.Relation.Child == v.Table ? j.ChildField : j.ParentField) == field.TableField));
		}
	}

	public class FieldTypes
	{
		private readonly Type[] types;

		private FieldTypes(params Type[] types) { this.types = types; }

		public static FieldTypes DotNetFieldTypes { get; } = new FieldTypes(typeof(string), typeof(bool), typeof(byte), typeof(short), typeof(int), typeof(long),
			typeof(decimal), typeof(float), typeof(double), typeof(DateTime), typeof(TimeSpan), typeof(Guid), typeof(byte[]), typeof(object));

		public int Count { get { return types.Length; } }

		public string GetTypeNameAt(int index) { return types[index].FullName; }
	}

	// SQL details of a database; the command reads the identity value last inserted.
	public class SqlDialectInfo
	{
		[Editor("C1.Data.Design.SelectSqlEditor, C1.Data.Design", typeof(UITypeEditor))]
		public string LastIdentitySelectCommand { get; set; } = "";
	}
}
