// Stand-in for the runtime library's express components (C1.Data.Express): a connection owning a schema, tables
// reading one schema table through a table view, their fields, relations and joins; and C1ExpressServices
// (C1.Data.Express.InternalImpl), which refreshes that schema from a database.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Drawing.Design;
using System.Linq;
using System.Xml;
using C1.Data.Express.InternalImpl;
using C1.Data.SchemaObjects;

namespace C1.Data.Express
{
	public class C1ExpressFieldCollection : Collection<C1ExpressField> { }

	public class C1ExpressTableCollection : Collection<C1ExpressTable> { }

	public class C1ExpressRelationCollection : Collection<C1ExpressRelation> { }

	public class C1ExpressJoinCollection : Collection<C1ExpressJoin>
	{
		public C1ExpressJoin Add(string parentFieldName, string childFieldName)
		{
			C1ExpressJoin j = new C1ExpressJoin { ParentFieldName = parentFieldName, ChildFieldName = childFieldName };
			Add(j);
			return j;
		}
	}

	public class C1ExpressJoin
	{
		public string ParentFieldName { get; set; } = "";
		public string ChildFieldName { get; set; } = "";
	}

	[Designer("C1.Data.Express.Designers.C1ExpressConnectionComponentDesigner, C1.Data.Design")]
	public class C1ExpressConnection : Component
	{
		private Schema schema = new Schema();

		[Editor("C1.Data.Express.Designers.C1ExpressConnectionTypeEditor, C1.Data.Design", typeof(UITypeEditor))]
		public ConnectionTypeEnum ConnectionType { get; set; } = ConnectionTypeEnum.OleDBConnection;

		[Editor("C1.Data.Express.Designers.C1ExpressConnectionStringEditor, C1.Data.Design", typeof(UITypeEditor))]
		public string ConnectionString { get; set; } = "";

		// The tables reading through this connection.
		[Browsable(false)]
		public C1ExpressTableCollection ExpressTables { get; } = new C1ExpressTableCollection();

		[Browsable(false)]
		public C1ExpressRelationCollection Relations { get { return schema.ExpressRelations; } }

		// Attaching a schema binds the tables' view fields to the fields of the same name in it.
		[Browsable(false)]
		public Schema Schema
		{
			get { return schema; }
			set
			{
				schema = value;
				foreach (C1ExpressTable t in ExpressTables)
				{
					Table st = t.TableView.Table;
					foreach (TableViewField f in t.TableView.Fields.Where(f => f.TableField != null))
						f.TableField = st == null ? null : st.Fields[f.TableField.Name];
				}
			}
		}

		// Reads a schema written by Schema.ToXml, its express relations naming this connection's tables.
		public Schema LoadSchema(string xml)
		{
			return Schema.FromXml(xml, this);
		}

		internal Connection DbConnection { get { return Connection.Ensure(schema, ConnectionType, ConnectionString); } }
	}

	// Reads a database table (DbTableName), the result of a select command (SelectCommandText) or a composite table.
	// Without a connection component the table has a connection of its own.
	[Designer("C1.Data.Express.Designers.C1ExpressTableComponentDesigner, C1.Data.Design")]
	public class C1ExpressTable : Component, IExpressTable
	{
		private readonly C1ExpressConnection own = new C1ExpressConnection();
		private C1ExpressConnection connectionComponent;
		private string tableName = "";
		private string selectCommandText = "";
		private CommandTypeEnum commandType = CommandTypeEnum.SqlText;

		public C1ExpressTable()
		{
			own.ExpressTables.Add(this);
			TableView = new ExpressTableView(this);
		}

		public C1ExpressConnection ConnectionComponent
		{
			get { return connectionComponent; }
			set
			{
				ExpressConnection.ExpressTables.Remove(this);
				connectionComponent = value;
				ExpressConnection.ExpressTables.Add(this);
			}
		}

		[Browsable(false)]
		public C1ExpressConnection ExpressConnection { get { return connectionComponent ?? own; } }

		[Editor("C1.Data.Express.Designers.C1ExpressConnectionTypeEditor, C1.Data.Design", typeof(UITypeEditor))]
		public ConnectionTypeEnum ConnectionType { get { return ExpressConnection.ConnectionType; } set { own.ConnectionType = value; } }

		[Editor("C1.Data.Express.Designers.C1ExpressConnectionStringEditor, C1.Data.Design", typeof(UITypeEditor))]
		public string ConnectionString { get { return own.ConnectionString; } set { own.ConnectionString = value; } }

		// Defaults to the component's name.
		public string TableName
		{
			get { return tableName.Length > 0 || Site == null ? tableName : Site.Name; }
			set { tableName = value; }
		}

		public string DbTableName { get; set; } = "";

		// Once the table has its SQL table, the select command is kept there, where the data adapter's edits go.
		[Editor("C1.Data.Design.SelectSqlEditor, C1.Data.Design", typeof(UITypeEditor))]
		public string SelectCommandText
		{
			get { return SqlTable == null ? selectCommandText : SqlTable.SelectCommandText; }
			set
			{
				selectCommandText = value;
				if (SqlTable != null)
					SqlTable.SelectCommandText = value;
			}
		}

		public CommandTypeEnum CommandType
		{
			get { return SqlTable == null ? commandType : SqlTable.SelectCommandType; }
			set
			{
				commandType = value;
				if (SqlTable != null)
					SqlTable.SelectCommandType = value;
			}
		}

		private DbTable SqlTable
		{
			get { return CompositeTableName.Length == 0 && selectCommandText.Length > 0 ? ExpressConnection.Schema.Tables[TableName] as DbTable : null; }
		}

		[Editor("C1.Data.Express.Designers.C1ExpressFieldCollectionEditor, C1.Data.Design", typeof(UITypeEditor))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public C1ExpressFieldCollection Fields { get; } = new C1ExpressFieldCollection();

		public IDbDataAdapter DataAdapter { get; set; }

		[Browsable(false)]
		public string CompositeTableName { get; set; } = "";

		[Browsable(false)]
		public string SchemaTableName
		{
			get { return CompositeTableName.Length > 0 ? CompositeTableName : SelectCommandText.Length > 0 ? TableName : DbTableName; }
		}

		[Browsable(false)]
		public TableView TableView { get; }

		string IExpressTable.InternalConnectionString { get { return ExpressConnection.ConnectionString; } }

		// The schema table behind the table: an SQL table follows the select command; a database table not yet
		// in the schema is added without fields.
		internal Table SchemaTable
		{
			get
			{
				if (CompositeTableName.Length == 0 && SelectCommandText.Length > 0)
					return C1ExpressServices.RefreshSqlTable(this, null, false);
				Schema s = ExpressConnection.Schema;
				Table t = s.Tables[SchemaTableName];
				if (t == null && CompositeTableName.Length == 0 && DbTableName.Length > 0)
				{
					t = new SimpleTable(s) { Name = DbTableName, DbTableName = DbTableName, Connection = ExpressConnection.DbConnection };
					s.Tables.Add(t);
				}
				return t;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				ConnectionComponent = null;
			base.Dispose(disposing);
		}
	}

	internal class ExpressTableView : TableView
	{
		private readonly C1ExpressTable owner;

		internal ExpressTableView(C1ExpressTable owner) : base(null) { this.owner = owner; }

		public override Table Table { get { return owner.SchemaTable; } set { } }

		public override string Name { get { return owner.TableName; } set { } }
	}

	// DbTableName is empty for a field of no database table.
	public class C1ExpressField
	{
		public C1ExpressField() { }

		public C1ExpressField(string name, string dataType, string dbTableName)
		{
			Name = name;
			DataType = dataType;
			DbTableName = dbTableName;
		}

		public string Name { get; set; } = "";

		[Editor("C1.Data.Express.Designers.C1ExpressFieldTypeEditor, C1.Data.Design", typeof(UITypeEditor))]
		public string DataType { get; set; } = "System.String";

		public string DbTableName { get; private set; } = "";

		public override string ToString() { return Name; }
	}

	// Kept in the connection's schema, so saving and reloading the schema covers the relations too.
	public class C1ExpressRelation
	{
		public C1ExpressRelation(C1ExpressConnection connection) : this(connection, connection.Schema) { }

		private C1ExpressRelation(C1ExpressConnection connection, Schema schema)
		{
			Connection = connection;
			schema.ExpressRelations.Add(this);
		}

		[Browsable(false)]
		public C1ExpressConnection Connection { get; }
		public string SchemaRelationName { get; set; } = "";
		public C1ExpressTable ParentTable { get; set; }
		public C1ExpressTable ChildTable { get; set; }
		// The table views the relation joins when a side is a composite table.
		public string MainParentTableName { get; set; } = "";
		public string MainChildTableName { get; set; } = "";
		public C1ExpressJoinCollection Joins { get; } = new C1ExpressJoinCollection();
		public bool MasterDetail { get; set; }
		public bool GetRowsEvent { get; set; }
		public bool EnforceConstraints { get; set; }
		public ReferentialIntegrityRuleEnum UpdateRule { get; set; }
		public ReferentialIntegrityRuleEnum DeleteRule { get; set; }
		[Browsable(false)]
		public bool NewlyAdded { get; set; }

		public override string ToString() { return SchemaRelationName; }

		internal void Write(XmlElement e)
		{
			Schema.Attrs(e, "name", SchemaRelationName, "parent", ParentTable == null ? "" : ParentTable.TableName, "child", ChildTable == null ? "" : ChildTable.TableName,
				"mainParent", MainParentTableName, "mainChild", MainChildTableName, "masterDetail", MasterDetail.ToString(), "getRows", GetRowsEvent.ToString(),
				"enforce", EnforceConstraints.ToString(), "update", UpdateRule.ToString(), "delete", DeleteRule.ToString());
			foreach (C1ExpressJoin j in Joins)
				Schema.El(e, "join", "parent", j.ParentFieldName, "child", j.ChildFieldName);
		}

		internal static void Read(XmlElement e, C1ExpressConnection connection, Schema schema)
		{
			C1ExpressRelation r = new C1ExpressRelation(connection, schema)
			{
				SchemaRelationName = e.GetAttribute("name"),
				ParentTable = connection.ExpressTables.FirstOrDefault(t => t.TableName == e.GetAttribute("parent")),
				ChildTable = connection.ExpressTables.FirstOrDefault(t => t.TableName == e.GetAttribute("child")),
				MainParentTableName = e.GetAttribute("mainParent"),
				MainChildTableName = e.GetAttribute("mainChild"),
				MasterDetail = Schema.B(e, "masterDetail"),
				GetRowsEvent = Schema.B(e, "getRows"),
				EnforceConstraints = Schema.B(e, "enforce"),
				UpdateRule = Schema.E(e, "update", ReferentialIntegrityRuleEnum.None),
				DeleteRule = Schema.E(e, "delete", ReferentialIntegrityRuleEnum.None)
			};
			foreach (XmlElement j in e.SelectNodes("join"))
				r.Joins.Add(j.GetAttribute("parent"), j.GetAttribute("child"));
		}
	}

	// A component whose TableName names an express table of any open form.
	public class C1ExpressView : Component
	{
		[Editor("C1.Data.Express.Designers.FullTableNameEditor, C1.Data.Design", typeof(UITypeEditor))]
		public string TableName { get; set; } = "";
	}
}

namespace C1.Data.Express.InternalImpl
{
	public static class C1ExpressServices
	{
		// Adds or refreshes the database table the importer read; null when it read no such table.
		public static DbTable RefreshSimpleTable(Schema schema, SchemaImporter importer, string tableName)
		{
			DataTable dt = importer.InternalDataSet.Tables[tableName];
			Table t = schema.Tables[tableName];
			if (dt == null || (t != null && !(t is DbTable)))
				return null;
			DbTable db = (DbTable)t;
			if (db == null)
			{
				db = new SimpleTable(schema) { Name = tableName, DbTableName = dt.TableName };
				schema.Tables.Add(db);
			}
			db.Connection = importer.Connection;
			SyncFields(db, dt);
			return db;
		}

		// Makes the table's SQL table follow its select command; bindFields reads its columns from the database.
		public static DbTable RefreshSqlTable(C1ExpressTable table, object reserved, bool bindFields)
		{
			Schema s = table.ExpressConnection.Schema;
			DbTable db = s.Tables[table.SchemaTableName] as DbTable;
			if (db == null)
			{
				db = new DbTable(s) { Name = table.SchemaTableName, SelectCommandText = table.SelectCommandText, SelectCommandType = table.CommandType };
				s.Tables.Add(db);
			}
			db.DataMode = DataModeEnum.SQL;
			db.Connection = table.ExpressConnection.DbConnection;
			if (bindFields && db.Connection.DataAdapterType != null)
				using (IDbConnection cn = db.Connection.Open())
					SyncFields(db, db.Connection.FillSchema(cn, new DataSet(), db.Name, db.SelectCommandText,
						db.SelectCommandType == CommandTypeEnum.StoredProcedure ? CommandType.StoredProcedure : CommandType.Text));
			return db;
		}

		// Binds the table view to every field of the schema table (a composite table first gets a field per
		// visible view field) and makes the express fields those of the view.
		public static void RetrieveFields(C1ExpressTable table)
		{
			TableView view = table.TableView;
			Table st = view.Table;
			CompositeTable ct = st as CompositeTable;
			if (ct != null)
			{
				TableViewCollection views = ct.CompositeTableDef.TableViews;
				foreach (CompositeTableField f in ct.Fields.Cast<CompositeTableField>().Where(f => f.TableViewField == null || !views.Contains(f.TableViewField.TableView)
					|| !f.TableViewField.TableView.Fields.Contains(f.TableViewField) || C1DataSchemaManager.IsHiddenRelatedField(f.TableViewField)).ToList())
					ct.Fields.Remove(f);
				foreach (TableView v in views)
					foreach (TableViewField vf in v.Fields.Where(vf => !C1DataSchemaManager.IsHiddenRelatedField(vf) && !ct.Fields.Any(f => ((CompositeTableField)f).TableViewField == vf)).ToList())
						new CompositeTableField(ct) { Name = Schema.GetUniqueName(ct.Fields, vf.Name + "_", vf.Name), TableViewField = vf };
			}
			foreach (TableViewField vf in view.Fields.Where(vf => vf.TableField != null && (st == null || !st.Fields.Contains(vf.TableField))).ToList())
				view.Fields.Remove(vf);
			if (st != null)
				foreach (Field f in st.Fields.Where(f => !view.Fields.Any(vf => vf.TableField == f)).ToList())
					new TableViewField(view, f);
			// The view's fields follow the table's; fields of no table come last.
			List<TableViewField> ordered = view.Fields.OrderBy(vf => vf.TableField == null ? int.MaxValue : st.Fields.IndexOf(vf.TableField)).ToList();
			view.Fields.Clear();
			ordered.ForEach(view.Fields.Add);
			table.Fields.Clear();
			foreach (TableViewField vf in view.Fields)
			{
				Type type = vf.TableField == null ? null : vf.TableField.DataType;
				table.Fields.Add(new C1ExpressField(vf.Name, (type ?? typeof(object)).FullName, SourceTable(vf.TableField)));
			}
		}

		// Drops the schema tables and relations that no table of the connection reads.
		public static void RemoveUnusedSchemaElements(C1ExpressConnection connection)
		{
			Schema s = connection.Schema;
			var used = connection.ExpressTables.Select(t => s.Tables[t.SchemaTableName]).Where(t => t != null).ToList();
			var defs = used.OfType<CompositeTable>().Select(t => t.CompositeTableDef).ToList();
			used.AddRange(defs.SelectMany(d => d.TableViews).Select(v => v.Table));
			foreach (Table t in s.Tables.Where(t => !used.Contains(t)).ToList())
				s.Tables.Remove(t);
			foreach (Relation r in s.Relations.Where(r => !defs.Any(d => d.ViewRelations.Any(vr => vr.Relation == r))).ToList())
				s.Relations.Remove(r);
		}

		// Fields keep their objects by name, so joins and views that use them stay bound, and follow the columns' order.
		private static void SyncFields(Table t, DataTable dt)
		{
			foreach (Field f in t.Fields.Where(f => !dt.Columns.Contains(f.Name)).ToList())
				t.Fields.Remove(f);
			foreach (DataColumn c in dt.Columns)
			{
				Field f = t.Fields[c.ColumnName] ?? new Field(t) { Name = c.ColumnName };
				f.DataType = c.DataType;
				t.Fields.Remove(f);
				t.Fields.Add(f);
			}
		}

		private static string SourceTable(Field f)
		{
			CompositeTableField cf = f as CompositeTableField;
			if (cf != null)
				return cf.TableViewField == null ? "" : SourceTable(cf.TableViewField.TableField);
			DbTable db = f == null ? null : f.Table as DbTable;
			return db == null ? "" : db.DbTableName.Length > 0 ? db.DbTableName : db.Name;
		}
	}
}
