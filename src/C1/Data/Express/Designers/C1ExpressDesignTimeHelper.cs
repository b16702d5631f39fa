using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using C1.Data.SchemaObjects;

namespace C1.Data.Express.Designers
{
	/// <summary>
	/// Design-time access to the schema behind express connections and tables.
	/// </summary>
	internal static class C1ExpressDesignTimeHelper
	{
		internal static Schema Schema(C1ExpressTable table) {
			return table.ExpressConnection.Schema;
		}

		internal static Schema Schema(C1ExpressConnection connection) {
			return connection.Schema;
		}

		internal static bool IsSqlBased(C1ExpressTable table) {
			return !IsComposite(table) && table.SelectCommandText.Length > 0;
		}

		internal static bool IsComposite(C1ExpressTable table) {
			return table.CompositeTableName.Length > 0 && Schema(table).Tables[table.CompositeTableName] is CompositeTable;
		}

		internal static string SaveExpressSchemaToString(Schema schema) {
			return schema.ToXml();
		}

		internal static Schema LoadSchemaFromString(C1ExpressConnection connection, string xml) {
			return connection.LoadSchema(xml);
		}

		internal static void AttachToSchema(C1ExpressConnection connection, Schema schema) {
			connection.Schema = schema;
		}

		internal static string InternalConnectionString(C1ExpressTable table) {
			return table.ExpressConnection.ConnectionString;
		}

		/// <summary>
		/// The composite table joins the schema and the express table reads it from then on.
		/// </summary>
		internal static void SetCompositeTable(C1ExpressTable table, CompositeTable compositeTable) {
			if (!compositeTable.Schema.Tables.Contains(compositeTable)) compositeTable.Schema.Tables.Add(compositeTable);
			table.CompositeTableName = compositeTable.Name;
		}

		/// <summary>
		/// The table's fields become those of its schema table (for a composite table, of its table views).
		/// </summary>
		internal static void RefreshExpressFields(C1ExpressTable table) {
			C1.Data.Express.InternalImpl.C1ExpressServices.RetrieveFields(table);
		}

		/// <summary>
		/// A new ADO.NET connection object of the connection's type and string, whose own editor may edit the string.
		/// </summary>
		internal static IComponent OwnDBConnection(C1ExpressConnection connection) {
			Connection c = new Connection();
			c.ConnectionType = connection.ConnectionType;
			IDbConnection dbConnection = (IDbConnection)Activator.CreateInstance(c.ConnectionCompType);
			dbConnection.ConnectionString = connection.ConnectionString;
			return (IComponent)dbConnection;
		}

		internal static void SetNewlyAdded(C1ExpressRelation relation, bool newlyAdded) {
			relation.NewlyAdded = newlyAdded;
		}

		internal static IList ExpressTablesArray(C1ExpressConnection connection) {
			return connection.ExpressTables;
		}

		/// <summary>
		/// A relation without a name is named after its tables ("orders_items"), or "Relation", numbered when the
		/// connection has the name already.
		/// </summary>
		internal static void RefreshSchemaRelationName(C1ExpressRelation relation) {
			if (relation.SchemaRelationName.Length > 0) return;
			string name = relation.ParentTable != null && relation.ChildTable != null ? relation.ParentTable.TableName + "_" + relation.ChildTable.TableName : "Relation";
			relation.SchemaRelationName = C1.Data.SchemaObjects.Schema.GetUniqueName(relation.Connection.Relations, name, name);
		}

		internal static string ParentTableName(C1ExpressRelation relation) {
			return TableName(relation.ParentTable, relation.MainParentTableName);
		}

		internal static string ChildTableName(C1ExpressRelation relation) {
			return TableName(relation.ChildTable, relation.MainChildTableName);
		}

		/// <summary>
		/// A composite side is named by the table view its joins use; a missing side gives null.
		/// </summary>
		private static string TableName(C1ExpressTable table, string viewName) {
			if (table == null) return null;
			return IsComposite(table) ? viewName : table.TableName;
		}

		internal static void Swap(C1ExpressRelationCollection relations, int index1, int index2) {
			C1ExpressRelation relation = relations[index1];
			relations[index1] = relations[index2];
			relations[index2] = relation;
		}
	}
}
