/*
 * Tests the Express components' designer verbs and dialogs by clicking through them. Helpers build
 * an ODBC_MSSQL connection on Host.Conn and tables bound to it, press buttons by control name, and
 * fill the join and add-table dialogs. Each test queues answers with Host.Answer in the order the
 * dialogs open, runs a verb with Host.Verb, then checks the component. A second run that clears or
 * removes and then cancels checks that the component is left unchanged. Answers for a form that
 * opens further dialogs from its own buttons are wrapped in Host.Later.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Linq;
using System.Windows.Forms;
using C1.Data.Express;
using C1.Data.Express.Designers;
using C1.Data.SchemaObjects;
using Xunit;

namespace C1.Data.Design.Tests
{
	public class ExpressJobsTests
	{
		/// <summary>
		/// The key lookup searches only the form's direct children and gives null when no control
		/// has that name, so a button inside a panel cannot be found this way.
		/// </summary>
		internal static void Press(Form form, string name)
		{
			((Button)form.Controls[name]).PerformClick();
		}

		/// <summary>
		/// Picks the parent and child field names, then confirms through the form's accept button.
		/// </summary>
		internal static void Join(Form form, string parent, string child)
		{
			AddJoinForm join = (AddJoinForm)form;
			join.comboBoxParent.SelectedItem = parent;
			join.comboBoxChild.SelectedItem = child;
			join.AcceptButton.PerformClick();
		}

		internal static C1ExpressConnection Connection(IDesignerHost host)
		{
			C1ExpressConnection conn = Host.Add<C1ExpressConnection>(host);
			conn.ConnectionType = ConnectionTypeEnum.ODBC_MSSQL;
			conn.ConnectionString = Host.Conn;
			return conn;
		}

		internal static C1ExpressTable Table(IDesignerHost host, C1ExpressConnection conn, string name)
		{
			C1ExpressTable table = Host.Add<C1ExpressTable>(host);
			table.ConnectionComponent = conn;
			// The component's name and the database table name are set to the same text.
			table.TableName = table.DbTableName = name;
			return table;
		}

		static string[] Names(C1ExpressTable table)
		{
			return table.Fields.Select(f => f.Name).ToArray();
		}

		static void AddTable(Form form, string name)
		{
			AddTableForm add = (AddTableForm)form;
			add.comboBoxTables.SelectedItem = name;
			add.radioButtonRelatedTable.Checked = true;
			add.AcceptButton.PerformClick();
		}

		[Fact]
		public void CompositeTableEditor()
		{
			IDesignerHost host = Host.Form();
			C1ExpressConnection conn = Connection(host);
			C1ExpressTable table = Host.Add<C1ExpressTable>(host);
			table.ConnectionComponent = conn;
			// The pre-existing field makes the editor ask first. The first answer records that
			// warning and says Yes.
			table.Fields.Add(new C1ExpressField("old", "System.String", ""));
			string confirm = null;
			// The order: confirm, add customers, select the tree's first node, add orders as a
			// related table, join customers.id to orders.customer_id, then OK.
			Host.Answer(f => { confirm = Host.Message(f); f.DialogResult = DialogResult.Yes; },
				Host.Later(f => Press(f, "addTableButton")),
				f => AddTable(f, "customers"),
				Host.Later(f =>
				{
					TreeView tree = (TreeView)f.Controls["tableTreeView"];
					tree.SelectedNode = tree.Nodes[0];
					Press(f, "addTableButton");
				}),
				f => AddTable(f, "orders"),
				Host.Later(f => Press(f, "joinButton")),
				f => Join(f, "id", "customer_id"),
				f => Press(f, "buttonOK"));
			Host.Verb(table, "Composite Table Editor...");

			Assert.Equal(DesignerStrings.DeleteFieldsWarning, confirm);
			// The orders id comes out as id_1 beside the customers id.
			Assert.Equal(new[] { "id", "name", "id_1", "amount" }, Names(table));
			CheckComposite(conn, table);

			// Clearing and then cancelling must leave the composite definition as the first run
			// built it.
			Host.Answer(f => { Press(f, "clearButton"); Press(f, "buttonCancel"); });
			Host.Verb(table, "Composite Table Editor...");
			CheckComposite(conn, table);
		}

		static void CheckComposite(C1ExpressConnection conn, C1ExpressTable table)
		{
			// The definition is looked up in the connection's schema under the table's
			// CompositeTableName.
			CompositeTableDef def = ((CompositeTable)conn.Schema.Tables[table.CompositeTableName]).CompositeTableDef;
			Assert.Equal(new[] { "customers:customers", "orders:orders" }, def.TableViews.Select(v => v.Name + ":" + v.Table.Name));
			JoinCondition join = def.ViewRelations.Single().Relation.Joins.Single();
			Assert.Equal("customers.id = orders.customer_id", join.ParentField.Table.Name + "." + join.ParentField.Name + " = " + join.ChildField.Table.Name + "." + join.ChildField.Name);
		}

		[Fact]
		public void EditFields()
		{
			C1ExpressTable table = Host.Add<C1ExpressTable>(Host.Form());
			table.Fields.Add(new C1ExpressField("a", "System.Int32", ""));
			Host.Answer(f =>
			{
				FieldsEditorForm form = (FieldsEditorForm)f;
				// The remove drops "a", and the add creates a default field, expected as
				// ExpressField1 of type System.String.
				form.removeButton.PerformClick();
				form.addButton.PerformClick();
				form.okButton.PerformClick();
			});
			Host.Verb(table, "Edit Fields...");
			Assert.Equal(new[] { "ExpressField1:System.String" }, table.Fields.Select(f => f.Name + ":" + f.DataType));

			Host.Answer(f =>
			{
				FieldsEditorForm form = (FieldsEditorForm)f;
				form.addButton.PerformClick();
				form.cancelButton.PerformClick();
			});
			// The Fields property editor is expected to hand back the same collection. Its
			// cancelled add leaves only ExpressField1.
			Assert.Same(table.Fields, Host.Edit(table, "Fields", table.Fields));
			Assert.Equal(new[] { "ExpressField1" }, Names(table));
		}

		[Fact]
		public void RetrieveFields()
		{
			IDesignerHost host = Host.Form();
			C1ExpressConnection conn = Connection(host);
			C1ExpressTable table = Host.Add<C1ExpressTable>(host);
			table.Fields.Add(new C1ExpressField("old", "System.String", ""));
			List<string> texts = new List<string>();
			Action<Form> yes = f => { texts.Add(Host.Message(f)); f.DialogResult = DialogResult.Yes; };
			// Two answers per verb: the first says Yes to deleting fields, and the second
			// dismisses the failure message. Without a table name, and then without a connection,
			// "old" survives.
			Host.Answer(yes, yes);
			Host.Verb(table, "Retrieve Fields");
			table.DbTableName = "customers";
			Host.Answer(yes, yes);
			Host.Verb(table, "Retrieve Fields");
			Assert.Equal(new[] { "old" }, Names(table));

			table.ConnectionComponent = conn;
			Host.Answer(yes);
			Host.Verb(table, "Retrieve Fields");
			Assert.Equal(new[] { "id:System.Int32", "name:System.String" }, table.Fields.Select(f => f.Name + ":" + f.DataType));
			string prompt = DesignerStrings.DeleteExistingFieldsPrompt;
			// The recorded texts, traced: prompt and invalid table name title, then prompt and
			// retrieve error, then the single prompt of the call that succeeds.
			Assert.Equal(new[] { prompt, DesignerStrings.InvalidTableNameTitle, prompt, DesignerStrings.RetrieveFieldsError, prompt }, texts);

			// An SQL-based table's fields follow the columns of its changed select.
			table.SelectCommandText = "select name, id from customers";
			// One Yes answer for each of the two following verbs. The second select's alias n
			// becomes a field.
			Host.Answer(yes, yes);
			Host.Verb(table, "Retrieve Fields");
			table.SelectCommandText = "select id, name, count(*) as n from customers group by id, name";
			Host.Verb(table, "Retrieve Fields");
			Assert.Equal(new[] { "id", "name", "n" }, Names(table));
		}

		[Fact]
		public void EditRelations()
		{
			IDesignerHost host = Host.Form();
			C1ExpressConnection conn = Connection(host);
			C1ExpressTable customers = Table(host, conn, "customers"), orders = Table(host, conn, "orders");
			// The relations form creates a customers to orders relation, then opens the join
			// dialog, and the join is then followed by the rules form.
			Host.Answer(Host.Later(f =>
				{
					Press(f, "NewButton");
					((ComboBox)f.Controls["Parentcombo"]).SelectedItem = "customers";
					((ComboBox)f.Controls["Childcombo"]).SelectedItem = "orders";
					Press(f, "NewJoinButton");
				}),
				f => Join(f, "id", "customer_id"),
				f =>
				{
					((ComboBox)f.Controls["comboBoxUpdateRule"]).SelectedIndex = 1;
					((ComboBox)f.Controls["comboBoxDeleteRule"]).SelectedIndex = 2;
					((CheckBox)f.Controls["MasterDetailCheckBox"]).Checked = true;
					f.AcceptButton.PerformClick();
				});
			Host.Verb(conn, "Edit Relations...");
			CheckRelation(conn, customers, orders);

			// Removing and then cancelling must leave the single relation in place.
			Host.Answer(f => { Press(f, "RemoveButton"); f.CancelButton.PerformClick(); });
			Host.Verb(conn, "Edit Relations...");
			CheckRelation(conn, customers, orders);
		}

		static void CheckRelation(C1ExpressConnection conn, C1ExpressTable parent, C1ExpressTable child)
		{
			C1ExpressRelation r = conn.Relations.Single();
			Assert.Same(parent, r.ParentTable);
			Assert.Same(child, r.ChildTable);
			Assert.Equal("id=customer_id", string.Join(",", r.Joins.Select(j => j.ParentFieldName + "=" + j.ChildFieldName)));
			Assert.Equal(ReferentialIntegrityRuleEnum.Cascade, r.UpdateRule);
			Assert.Equal(ReferentialIntegrityRuleEnum.SetNull, r.DeleteRule);
			Assert.True(r.MasterDetail);
		}
	}
}
