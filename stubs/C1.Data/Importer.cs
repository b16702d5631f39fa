// Stand-in for the runtime library's schema importer (C1.Data.SchemaImporter): reads a database's tables (columns,
// no rows) and stored procedures through the catalog views of information_schema.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Linq;
using C1.Data.SchemaObjects;

namespace C1.Data
{
	public class SchemaImporter
	{
		private readonly Schema schema;
		private readonly ConnectionTypeEnum connectionType;

		public SchemaImporter(Schema schema, ConnectionTypeEnum connectionType)
		{
			this.schema = schema;
			this.connectionType = connectionType;
		}

		public DataSet InternalDataSet { get; } = new DataSet();

		// The schema's connection, set to the type and string of the last Open.
		public Connection Connection { get; private set; }

		public void Open(string connectionString)
		{
			Open(connectionString, true, null);
		}

		// Imports every base table of the database, or (allTables false) those named in tableNames.
		// Connection types without ADO.NET classes (XML) import nothing.
		public void Open(string connectionString, bool allTables, ArrayList tableNames)
		{
			Connection = Connection.Ensure(schema, connectionType, connectionString);
			InternalDataSet.Tables.Clear();
			if (Connection.DataAdapterType == null)
				return;
			using (IDbConnection cn = Connection.Open())
				foreach (string name in Query(cn, "SELECT table_name FROM information_schema.tables WHERE table_schema = ? AND table_type = ? ORDER BY table_name", "public", "BASE TABLE"))
					if (allTables || tableNames.Cast<object>().Any(n => string.Equals(n as string, name, StringComparison.OrdinalIgnoreCase)))
						Connection.FillSchema(cn, InternalDataSet, name, "SELECT * FROM \"" + name.Replace("\"", "\"\"") + "\"", CommandType.Text);
		}

		public static StringCollection GetStoredProcedures(ConnectionTypeEnum type, string connectionString)
		{
			StringCollection result = new StringCollection();
			Connection c = new Connection { ConnectionType = type, ConnectionString = connectionString };
			if (c.ConnectionCompType != null)
				using (IDbConnection cn = c.Open())
					result.AddRange(Query(cn, "SELECT routine_name FROM information_schema.routines WHERE routine_schema = ? ORDER BY routine_name", "public").ToArray());
			return result;
		}

		private static List<string> Query(IDbConnection cn, string sql, params string[] values)
		{
			IDbCommand cmd = cn.CreateCommand();
			cmd.CommandText = sql;
			foreach (string v in values)
			{
				IDbDataParameter p = cmd.CreateParameter();
				p.Value = v;
				cmd.Parameters.Add(p);
			}
			List<string> result = new List<string>();
			using (IDataReader r = cmd.ExecuteReader())
				while (r.Read())
					result.Add(r.GetString(0));
			return result;
		}
	}
}
