// Schema definitions, business logic components and data adapters, started as the host starts them.
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Data;
using System.Data.Common;
using System.Data.Odbc;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using C1.Data.Express;
using C1.Data.SchemaObjects;
using Xunit;

namespace C1.Data.Design.Tests
{
	public class SchemaJobsTests
	{
		/// <summary>
		/// The tests rely on these names: customers is an SQL-mode table with id and name fields,
		/// orders is a simple table with one field, and Sales views customers.
		/// </summary>
		const string Xml = "<schema><connection name='db' type='ODBC_MSSQL' string='" + Host.Conn + "'/>"
			+ "<table name='customers' kind='db' connection='db' mode='SQL' select='select * from customers'><field name='id' type='System.Int32'/><field name='name' type='System.String'/></table>"
			+ "<table name='orders' kind='simple' connection='db' dbTable='orders'><field name='id' type='System.Int32'/></table>"
			+ "<dataSetDef name='Sales'><view name='customers' table='customers'/></dataSetDef></schema>";

		static C1SchemaDef Def(IDesignerHost h)
		{
			C1SchemaDef def = Host.Add<C1SchemaDef>(h);
			def.SchemaXml = Xml;
			return def;
		}

		static C1TableLogic Logic(C1SchemaDef def, string table)
		{
			// The logic goes into the same designer host as the def, found through the def's site,
			// so the def must already be sited.
			C1TableLogic logic = Host.Add<C1TableLogic>((IDesignerHost)def.Site.GetService(typeof(IDesignerHost)));
			logic.SchemaComponent = def;
			logic.Table = table;
			return logic;
		}

		// Reads the message box's text as the user does, then clicks OK.
		static string message;
		static readonly Action<Form> Read = f =>
		{
			// message is static and shared with the tests, which reset it to null before each
			// answer so that stale text cannot pass an assert.
			message = Host.Message(f);
			f.DialogResult = DialogResult.OK;
		};

		// Runs the message loop until the Schema Designer session ends (its code-generation error box answered).
		static void RunDesigner(C1SchemaDef def)
		{
			// The designer is fetched only to poll IsRemotingRunning.
			SchemaDefDesigner d = (SchemaDefDesigner)((IDesignerHost)def.Site.GetService(typeof(IDesignerHost))).GetDesigner(def);
			message = null;
			Host.Answer(Read);
			// The loop pumps messages every 20 ms, for at most 30 s, so the session's forms and
			// its error box can run and close.
			for (Stopwatch w = Stopwatch.StartNew(); d.IsRemotingRunning && w.ElapsedMilliseconds < 30000; Thread.Sleep(20))
				Application.DoEvents();
			Assert.False(d.IsRemotingRunning);
			// Only the text before the first placeholder of the format string is compared, because
			// the filled-in part is not known here.
			Assert.StartsWith(DesignerStrings.DataObjectsAssemblyError.Split('{')[0], message);
		}

		[Fact]
		public void SavesExportXmlSchema()
		{
			IDesignerHost[] forms = Host.Forms(2);
			C1SchemaDef def = Def(forms[0]);
			C1SchemaRef r = Host.Add<C1SchemaRef>(forms[1]);
			// The ref on the second form names the def by its site name, and the dataset reaches
			// the schema through that ref.
			r.SchemaDef = def.Site.Name;
			C1DataSet ds = Host.Add<C1DataSet>(forms[1]);
			ds.SchemaComponent = r;
			ds.DataSetDef = "Sales";
			string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
			Host.Answer(f =>
			{
				// The save dialog's single drop-down combo box takes the target path.
				f.Controls.OfType<ComboBox>().Single(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
				f.Controls.OfType<Button>().Single(b => b.Text == "Save").PerformClick();
			});
			Host.Verb(ds, "Save Export XML Schema...");
			Assert.Contains("<xs:schema", File.ReadAllText(file));
			DataSet read = new DataSet();
			read.ReadXml(file);
			File.Delete(file);
			DataColumn[] columns = read.Tables["customers"].Columns.Cast<DataColumn>().ToArray();
			Assert.Equal(new[] { "id", "name" }, columns.Select(c => c.ColumnName));
			// Reading the exported schema back yields the customers view's columns, with id typed
			// Int32 as declared in the XML.
			Assert.Equal(typeof(int), columns[0].DataType);
		}

		[Fact]
		public void CreatesDataAdapter()
		{
			IDesignerHost h = Host.Form();
			C1TableLogic logic = Logic(Def(h), "customers");
			Host.Verb(logic, "Create DataAdapter");
			OdbcDataAdapter da = (OdbcDataAdapter)logic.DataAdapter;
			Assert.NotNull(da.Site);
			// The adapter, its command and its connection are each sited in the container, not
			// just created.
			Assert.NotNull(da.SelectCommand.Site);
			Assert.NotNull(da.SelectCommand.Connection.Site);
			Assert.Equal("select * from customers", da.SelectCommand.CommandText);
			Assert.Equal(Host.Conn, da.SelectCommand.Connection.ConnectionString);
			// The default source table Table maps onto the view name, one column mapping per
			// schema field.
			DataTableMapping m = da.TableMappings["Table"];
			Assert.Equal("customers", m.DataSetTable);
			Assert.Equal(new[] { "id", "name" }, m.ColumnMappings.Cast<DataColumnMapping>().Select(c => c.DataSetColumn));

			// Running the verb again asks before replacing: No keeps the adapter, and Yes builds a
			// new one on the same connection, so only one OdbcConnection stays in the container.
			Host.Answer(Host.Click(DialogResult.No));
			Host.Verb(logic, "Create DataAdapter");
			Assert.Same(da, logic.DataAdapter);
			Host.Answer(Host.Click(DialogResult.Yes));
			Host.Verb(logic, "Create DataAdapter");
			Assert.NotSame(da, logic.DataAdapter);
			Assert.Same(da.SelectCommand.Connection, logic.DataAdapter.SelectCommand.Connection);
			Assert.Single(h.Container.Components.OfType<OdbcConnection>());
		}

		[Fact]
		public void MirrorsSelectCommandEdits()
		{
			IDesignerHost h = Host.Form();
			C1SchemaDef def = Def(h);
			C1TableLogic logic = Logic(def, "customers");
			Host.Verb(logic, "Create DataAdapter");
			IDbCommand cmd = logic.DataAdapter.SelectCommand;
			PropertyDescriptorCollection props = TypeDescriptor.GetProperties(cmd);
			DbTable table = (DbTable)def.Schema.Tables["customers"];
			Assert.False(def.DirtySchemaXml);
			// Setting the value through the property descriptor, as a property grid would, copies
			// it into the schema table and marks the def's XML as changed.
			props["CommandText"].SetValue(cmd, "select id from customers");
			Assert.Equal("select id from customers", table.SelectCommandText);
			Assert.True(def.DirtySchemaXml);
			props["CommandType"].SetValue(cmd, CommandType.StoredProcedure);
			Assert.Equal(CommandTypeEnum.StoredProcedure, table.SelectCommandType);
			// Setting the type back to Text here makes the later refused edit fail only because of
			// the open designer.
			props["CommandType"].SetValue(cmd, CommandType.Text);

			Host.Verb(def, "Schema Designer");
			// The exception is only recorded, so RunDesigner still ends the session before the
			// assert.
			Exception refused = Record.Exception(() => props["CommandText"].SetValue(cmd, "select 1"));
			RunDesigner(def);
			Assert.Equal(DesignerStrings.PropertyLockedWhileDesignerOpen, Assert.IsType<C1DataException>(refused).Message);
		}

		[Fact]
		public void CreatesExpressDataAdapter()
		{
			C1ExpressTable t = Host.Add<C1ExpressTable>(Host.Form());
			t.ConnectionType = ConnectionTypeEnum.ODBC_MSSQL;
			t.ConnectionString = Host.Conn;
			t.SelectCommandText = "select * from orders";
			Host.Verb(t, "Create DataAdapter");
			OdbcDataAdapter da = (OdbcDataAdapter)t.DataAdapter;
			Assert.NotNull(da.Site);
			Assert.Equal("select * from orders", da.SelectCommand.CommandText);
			Assert.Equal(Host.Conn, da.SelectCommand.Connection.ConnectionString);
			Assert.Equal(t.TableName, da.TableMappings["Table"].DataSetTable);
			PropertyDescriptorCollection props = TypeDescriptor.GetProperties(da.SelectCommand);
			// Edits to the express table's adapter command flow back into the express table's own
			// properties in the same way.
			props["CommandText"].SetValue(da.SelectCommand, "select id from orders");
			props["CommandType"].SetValue(da.SelectCommand, CommandType.StoredProcedure);
			Assert.Equal("select id from orders", t.SelectCommandText);
			Assert.Equal(CommandTypeEnum.StoredProcedure, t.CommandType);
		}

		[Fact]
		public void BusinessLogicEventsSelectLogic()
		{
			IDesignerHost[] forms = Host.Forms(2);
			IDesignerHost h = forms[0];
			C1SchemaDef def = Def(h);
			Host.Verb(def, "Create Business Logic Components");
			Host.Verb(def, "Business Logic Events");
			BusinessLogicForm form = Application.OpenForms.OfType<BusinessLogicForm>().Single();
			ListBox[] lists = form.Controls.OfType<ListBox>().ToArray();
			Assert.Equal(new[] { "customers", "orders" }, lists[0].Items.Cast<string>());
			Assert.Equal(new[] { "Sales" }, lists[1].Items.Cast<string>());
			ISelectionService selection = (ISelectionService)h.GetService(typeof(ISelectionService));
			lists[0].SelectedIndex = 1;
			// Picking a list entry selects the matching logic component in the host.
			Assert.Equal("orders", ((C1TableLogic)selection.PrimarySelection).Table);
			lists[1].SelectedIndex = 0;
			Assert.Equal("Sales", ((C1DataSetLogic)selection.PrimarySelection).DataSetDef);
			Host.Verb(def, "Business Logic Events");
			// Invoking the verb again reuses the open window rather than opening a second one.
			Assert.Same(form, Application.OpenForms.OfType<BusinessLogicForm>().Single());
			form.Close();

			// Through a schema ref on Form2 whose def was just picked in its drop-down.
			C1SchemaRef r = Host.Add<C1SchemaRef>(forms[1]);
			// Host.Edit returns the value picked in the property's drop-down, which then names the
			// def.
			r.SchemaDef = (string)Host.Edit(r, "SchemaDef", "", def.Site.Name);
			Host.Verb(r, "Business Logic Events");
			form = Application.OpenForms.OfType<BusinessLogicForm>().Single();
			Assert.Equal(new[] { "customers", "orders", "Sales" }, form.Controls.OfType<ListBox>().SelectMany(l => l.Items.Cast<string>()));
			form.Close();
		}

		[Fact]
		public void CreatesBusinessLogicComponents()
		{
			IDesignerHost[] forms = Host.Forms(2);
			IDesignerHost h = forms[0];
			C1SchemaDef def = Def(h);
			// stale names a table the schema lacks; viaRef is later rebound to a ref that names a
			// def on the other form.
			C1TableLogic kept = Logic(def, "customers"), stale = Logic(def, "gone"), viaRef = Logic(def, "customers");
			// A logic bound to a ref naming a def open on Form2 is kept.
			Host.Add<C1SchemaDef>(forms[1]).Site.Name = "otherDef";
			C1SchemaRef other = Host.Add<C1SchemaRef>(h);
			other.SchemaDef = "otherDef";
			viaRef.SchemaComponent = other;
			Host.Verb(def, "Create Business Logic Components");
			// The verb removes the stale logic from the container, keeps kept, and adds logics for
			// the remaining tables and the dataset def.
			Assert.Null(stale.Site);
			Assert.NotNull(viaRef.Site);
			Assert.Equal(new[] { "customersLogic", "ordersLogic" }, h.Container.Components.OfType<C1TableLogic>().Where(l => l != viaRef).Select(l => l.Site.Name).OrderBy(n => n));
			Assert.Equal("customers", kept.Table);
			Assert.Same(def, h.Container.Components.OfType<C1TableLogic>().Single(l => l.Table == "orders").Schema);
			Assert.Equal("SalesLogic", h.Container.Components.OfType<C1DataSetLogic>().Single().Site.Name);

			// A schema ref whose def is not open: the designer's verb on it reports that.
			C1SchemaRef r = Host.Add<C1SchemaRef>(h);
			r.SchemaDef = "missingDef";
			SchemaDefDesigner d = new SchemaDefDesigner();
			// A designer built by hand on a ref whose def is open on no form.
			d.Initialize(r);
			message = null;
			Host.Answer(Read);
			d.Verbs.Cast<DesignerVerb>().Single(v => v.Text == "Create Business Logic Components").Invoke();
			Assert.Contains("'missingDef' is not open", message);
		}

		[Fact]
		public void SchemaDesignerImportsSavedSchema()
		{
			IDesignerHost h = Host.Form();
			C1SchemaDef def = Def(h);
			C1TableLogic logic = Logic(def, "customers");
			Host.Verb(logic, "Create DataAdapter");
			IDbDataAdapter da = logic.DataAdapter;
			// The adapter's command and mappings are spoiled here so the check after the session
			// shows them rebuilt from the schema.
			da.SelectCommand.CommandText = "select 1";
			da.TableMappings.Clear();
			Schema before = def.Schema;
			string xml = def.SchemaXml;
			Host.Verb(def, "Schema Designer");
			// A second open while the first session runs throws, with the running message.
			Exception second = Record.Exception(() => Host.Verb(def, "Schema Designer"));
			RunDesigner(def);
			Assert.Equal(DesignerStrings.SchemaDesignerRunningMessage, second.Message);
			// The session replaces the schema object but leaves the XML as it was.
			Assert.NotSame(before, def.Schema);
			Assert.Equal(xml, def.SchemaXml);
			Assert.Equal("select * from customers", da.SelectCommand.CommandText);
			Assert.Equal("customers", ((DataTableMapping)da.TableMappings["Table"]).DataSetTable);
		}

		[Fact]
		public void SchemaDefDefaultsToDataObjectsAssembly()
		{
			Assert.Equal((DataObjectsAssemblyFlags)3, Host.Add<C1SchemaDef>(Host.Form()).DataObjectsAssemblyFlags);
		}

		[Fact]
		public void ConfiguratorRejectsTablesWithoutAdapter()
		{
			C1SchemaDef def = Def(Host.Form());
			C1TableLogic logic = Logic(def, "orders");
			// orders is a simple table, not SQL mode, so no adapter is made for it.
			Assert.Equal(DesignerStrings.TableLogicAdapterRequiresSqlMode, Assert.Throws<C1DataException>(() => Host.Verb(logic, "Create DataAdapter")).Message);
			def.Schema.Connections[0].ConnectionType = ConnectionTypeEnum.XML;
			logic.Table = "customers";
			// With an XML connection no adapter type is found; the message ends with the
			// connection type's name, and no adapter is assigned.
			Assert.Equal(DesignerStrings.DataAdapterTypeNotFound + "XML", Assert.Throws<C1DataException>(() => Host.Verb(logic, "Create DataAdapter")).Message);
			Assert.Null(logic.DataAdapter);
		}
	}
}
