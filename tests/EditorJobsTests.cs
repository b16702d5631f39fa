/*
 * Tests the designer's property editors. Each test edits a property through Host.Edit, which is
 * given the component, the property name, the current value and the item to pick, and then checks
 * both the value returned and the items offered in Host.Items. The shared fixtures put a schema
 * def built from the Xml constant on one form, and on the other form a schema reference and a data
 * set that reach it only by name. Editors that open dialogs are answered by actions queued with
 * Host.Answer, one per dialog, in the order the dialogs open.
 */
using System;
using System.ComponentModel.Design;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using C1.Data.Express;
using C1.Data.Express.Designers;
using C1.Data.SchemaObjects;
using Xunit;

namespace C1.Data.Design.Tests
{
	public class EditorJobsTests
	{
		// Data set def "Sales" shows orders twice, the SQL table q and the composite c (a view of customers inside).
		const string Xml = "<schema><table name='orders' kind='simple'/><table name='customers' kind='simple'/><table name='q' kind='db'/>"
			+ "<table name='unused' kind='simple'/><table name='c' kind='composite'><view name='cv' table='customers'/></table>"
			+ "<dataSetDef name='Sales'><view name='o2' table='orders'/><view name='o1' table='orders'/><view name='qv' table='q'/><view name='cc' table='c'/></dataSetDef>"
			+ "<dataSetDef name='All'/></schema>";

		// Form1 holds the schema def, Form2 a schema ref naming it (not yet linked).
		static C1SchemaRef RefToDef(out IDesignerHost[] forms)
		{
			forms = Host.Forms(2);
			Host.Add<C1SchemaDef>(forms[0]).SchemaXml = Xml;
			C1SchemaRef r = Host.Add<C1SchemaRef>(forms[1]);
			// This is the site name the def got on forms[0], so the reference on forms[1] reaches
			// a component on another form only through this string.
			r.SchemaDef = "c1SchemaDef1";
			return r;
		}

		static C1DataSet DataSet(out IDesignerHost form)
		{
			IDesignerHost[] forms;
			C1SchemaRef r = RefToDef(out forms);
			form = forms[1];
			// The data set sits on the same form as the reference and sees the schema through it,
			// with the "Sales" def as its diagram.
			C1DataSet ds = Host.Add<C1DataSet>(form);
			ds.SchemaComponent = r;
			ds.DataSetDef = "Sales";
			return ds;
		}

		[Fact]
		public void TableLogicTableListsSortedSchemaTables()
		{
			IDesignerHost[] forms;
			C1SchemaRef r = RefToDef(out forms);
			C1TableLogic own = Host.Add<C1TableLogic>(forms[0]), viaRef = Host.Add<C1TableLogic>(forms[1]);
			own.SchemaComponent = forms[0].Container.Components["c1SchemaDef1"] as C1SchemaDef;
			viaRef.SchemaComponent = r;
			// Expected in plain name order, with every kind of table: the SQL table q, the
			// composite c and unused, which no def shows. The same list must come whether the
			// schema is reached directly or through the reference.
			string[] tables = { "c", "customers", "orders", "q", "unused" };
			Assert.Equal("orders", Host.Edit(own, "Table", "", "orders"));
			Assert.Equal(tables, Host.Items);
			Assert.Equal("q", Host.Edit(viaRef, "Table", "orders", "q"));
			Assert.Equal(tables, Host.Items);
		}

		[Fact]
		public void DataViewListsDiagramTablesAndViews()
		{
			IDesignerHost form;
			C1DataSet ds = DataSet(out form);
			C1DataView view = Host.Add<C1DataView>(form);
			view.DataSet = ds;
			Assert.Equal("orders", Host.Edit(view, "TableName", "", "orders"));
			// Only the simple tables the diagram reaches: orders, shown twice, appears once, and
			// customers comes in through the view cv inside the composite c. The SQL table q is
			// left out.
			Assert.Equal(new[] { "customers", "orders" }, Host.Items);
			Assert.Equal("o1", Host.Edit(view, "TableViewName", "", "o1"));
			// All four views of "Sales" are expected sorted, although the Xml declares o2 before
			// o1.
			Assert.Equal(new[] { "cc", "o1", "o2", "qv" }, Host.Items);
		}

		[Fact]
		public void DataSetDefEditorListsDefNames()
		{
			IDesignerHost form;
			C1DataSet ds = DataSet(out form);
			C1DataSetLogic logic = Host.Add<C1DataSetLogic>(form);
			logic.SchemaComponent = ds.SchemaComponent;
			Assert.Equal("All", Host.Edit(logic, "DataSetDef", "", "All"));
			Assert.Equal(new[] { "All", "Sales" }, Host.Items);
			((C1SchemaRef)ds.SchemaComponent).SchemaDefComponent = null;
			Assert.Equal("Sales", Host.Edit(ds, "DataSetDef", "", "Sales"));
			Assert.Equal(new[] { "All", "Sales" }, Host.Items);
		}

		[Fact]
		public void DataTableSourceListsTableViews()
		{
			IDesignerHost form;
			C1DataSet ds = DataSet(out form);
			C1DataTableSource source = Host.Add<C1DataTableSource>(form);
			source.DataSet = ds;
			Assert.Equal("qv", Host.Edit(source, "TableViewName", "", "qv"));
			Assert.Equal(new[] { "cc", "o1", "o2", "qv" }, Host.Items);
		}

		[Fact]
		public void SchemaNameEditorListsDefsOfAllForms()
		{
			IDesignerHost[] forms;
			C1SchemaRef r = RefToDef(out forms);
			// The second def is renamed on forms[1]. Defs from both forms are expected without any
			// form prefix.
			Host.Add<C1SchemaDef>(forms[1]).Site.Name = "otherDef";
			Assert.Equal("otherDef", Host.Edit(r, "SchemaDef", "c1SchemaDef1", "otherDef"));
			Assert.Equal(new[] { "c1SchemaDef1", "otherDef" }, Host.Items);
		}

		[Fact]
		public void FullTableNameEditorQualifiesOtherFormsTables()
		{
			IDesignerHost[] forms = Host.Forms(2);
			Host.Add<C1ExpressTable>(forms[0]);
			Host.Add<C1ExpressTable>(forms[1]);
			Host.Add<C1ExpressTable>(forms[1]);
			C1ExpressView view = Host.Add<C1ExpressView>(forms[1]);
			Assert.Equal("Form1.c1ExpressTable1", Host.Edit(view, "TableName", "", "Form1.c1ExpressTable1"));
			// Tables on the view's own form come first and unqualified. The table on the other
			// form is prefixed with that form's name.
			Assert.Equal(new[] { "c1ExpressTable1", "c1ExpressTable2", "Form1.c1ExpressTable1" }, Host.Items);
		}

		static Action<Form> TypeSql(string text)
		{
			// Fills the SQL box and closes the dialog with OK. It only works when the dialog that
			// opens is a SelectSqlEditorForm.
			return f => { ((SelectSqlEditorForm)f).SqlTextBox.Text = text; f.DialogResult = DialogResult.OK; };
		}

		[Fact]
		public void SelectSqlEditorEditsTextOrPicksProcedure()
		{
			DbTable db = new DbTable(new Schema());
			C1ExpressTable t = Host.Add<C1ExpressTable>(Host.Form());
			string caption = null;
			// The four answers serve the next four edits in turn. The third records the dialog
			// caption, and the fourth types text but cancels, so the last edit of db is expected
			// to return its old "select 1".
			Host.Answer(TypeSql("select 2"), TypeSql("select 3"), f => { caption = f.Text; TypeSql("select 4")(f); },
				f => { ((SelectSqlEditorForm)f).SqlTextBox.Text = "changed"; f.DialogResult = DialogResult.Cancel; });
			Assert.Equal("select 2", Host.Edit(db, "SelectCommandText", "select 1"));
			Assert.Equal("select 3", Host.Edit(t, "SelectCommandText", "select 1"));
			Assert.Equal("select 4", Host.Edit(new SqlDialectInfo(), "LastIdentitySelectCommand", ""));
			Assert.Equal(CommonConst.strLastIdentitySelectCmdCaption, caption);
			Assert.Equal("select 1", Host.Edit(db, "SelectCommandText", "select 1"));

			// With stored procedures chosen, the editor is expected to list procedures from the
			// database rather than open the text dialog. db gets its connection through a
			// Connection object, t through its own type and string, and both must offer only
			// add_customer.
			db.SelectCommandType = t.CommandType = CommandTypeEnum.StoredProcedure;
			db.Connection = new Connection { ConnectionType = ConnectionTypeEnum.ODBC_MSSQL, ConnectionString = Host.Conn };
			t.ConnectionType = ConnectionTypeEnum.ODBC_MSSQL;
			t.ConnectionString = Host.Conn;
			foreach (object o in new object[] { db, t })
			{
				Assert.Equal("add_customer", Host.Edit(o, "SelectCommandText", "", "add_customer"));
				Assert.Equal(new[] { "add_customer" }, Host.Items);
			}
		}

		[Fact]
		public void ConnectionTypeEditorListsTypesButNone()
		{
			C1ExpressConnection c = Host.Add<C1ExpressConnection>(Host.Form());
			// The editor returns the enum value whose name was picked. Only these five names are
			// expected to be offered.
			Assert.Equal(ConnectionTypeEnum.XML, Host.Edit(c, "ConnectionType", c.ConnectionType, "XML"));
			Assert.Equal(new[] { "OleDBConnection", "ODBC_MSSQL", "ODBC_Oracle", "OLE_DB_Oracle", "XML" }, Host.Items);
		}

		[Fact]
		public void FieldTypeEditorOnlyForUnboundFields()
		{
			Assert.Equal("System.Int32", Host.Edit(new C1ExpressField(), "DataType", "System.String", "System.Int32"));
			// The offered names are expected in the index order of FieldTypes.DotNetFieldTypes.
			Assert.Equal(Enumerable.Range(0, FieldTypes.DotNetFieldTypes.Count).Select(FieldTypes.DotNetFieldTypes.GetTypeNameAt), Host.Items);
			// A field built with a table name keeps its type and offers no list, unlike the
			// default-constructed field above.
			Assert.Equal("System.Int32", Host.Edit(new C1ExpressField("id", "System.Int32", "orders"), "DataType", "System.Int32", "System.String"));
			Assert.Null(Host.Items);
		}

		[Fact]
		public void ConnectionStringEditorPromptsOrListsNamedConnections()
		{
			IDesignerHost form = Host.Form();
			C1ExpressConnection c = Host.Add<C1ExpressConnection>(form);
			C1ExpressTable own = Host.Add<C1ExpressTable>(form), bound = Host.Add<C1ExpressTable>(form);
			c.ConnectionType = own.ConnectionType = ConnectionTypeEnum.ODBC_MSSQL;
			bound.ConnectionComponent = c;
			string edit = DesignerStrings.EditConnectionItemLabel, custom = DesignerStrings.CustomItemLabel, shown = null;
			Action<Form> dataLink = f =>
			{
				TextBox box = f.Controls.OfType<TextBox>().Single();
				shown = box.Text;
				box.Text = "Provider=MSDASQL;Persist Security Info=False;" + Host.Conn;
				f.DialogResult = DialogResult.OK;
			};
			Host.Answer(dataLink);
			Assert.Equal(Host.Conn, Host.Edit(c, "ConnectionString", "", edit));
			Assert.Equal(new[] { edit }, Host.Items);
			// An empty string on an ODBC_MSSQL connection is expected to open the dialog prefilled
			// with the SQL Server provider text.
			Assert.Equal(CommonConst.strSqlServerProvider, shown);
			// A new connection is of the OLE DB type; the host lives on through a collection after its drop-down.
			Assert.Equal("", Host.Edit(Host.Add<C1ExpressConnection>(form), "ConnectionString", ""));
			Assert.Equal(new[] { edit }, Host.Items);
			GC.Collect();
			GC.WaitForPendingFinalizers();
			Host.Answer(dataLink);
			Assert.Equal(Host.Conn, Host.Edit(own, "ConnectionString", "Dsn=x", edit));
			// Here an existing "Dsn=x" is expected to be shown with a "Provider=MSDASQL;" prefix.
			Assert.Equal("Provider=MSDASQL;Dsn=x", shown);
			// A table bound to a connection component is expected to keep its string and offer no
			// items, so no dialog answer is queued.
			Assert.Equal("Dsn=x", Host.Edit(bound, "ConnectionString", "Dsn=x", edit));
			Assert.Null(Host.Items);

			c.ConnectionType = ConnectionTypeEnum.XML;
			// The XML type is expected to read named connections from this file in the base
			// directory. The finally block deletes it, so it does not stay behind for other tests.
			string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "bdpConnections.xml");
			File.WriteAllText(file, "<connections><connection name='pg' Provider='p' ConnectionString='cs1'/></connections>");
			try
			{
				Assert.Equal("cs1", Host.Edit(c, "ConnectionString", "", "pg"));
				// The names from the file are followed by the custom item. Picking "pg" returns
				// that connection's ConnectionString attribute.
				Assert.Equal(new[] { "pg", custom }, Host.Items);
				// The custom item opens a BdpConnectionEditorForm. Its DP is expected to hold the
				// current value cs1, and whatever it holds on OK becomes the result.
				Host.Answer(f => { shown = ((BdpConnectionEditorForm)f).DP; ((BdpConnectionEditorForm)f).DP = "cs2"; f.DialogResult = DialogResult.OK; });
				Assert.Equal("cs2", Host.Edit(c, "ConnectionString", "cs1", custom));
				Assert.Equal("cs1", shown);
			}
			finally
			{
				File.Delete(file);
			}
		}
	}
}
