/*
 * Tests that designer actions and designer forms enforce their rules on composite tables and
 * relations. Composite builds a composite table over named schema tables and attaches it to an
 * express table, and each test then adds fields, relations or joins to it. ClickOk opens a modal
 * form, clicks its OK button, and records the message box text and the DialogResult the click
 * leaves. The validation tests break the setup and then mend one defect at a time, so each ClickOk
 * call expects the next message. The final call expects no message and an OK result.
 */
using System;
using System.ComponentModel.Design;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using C1.Data.Express;
using C1.Data.Express.Designers;
using C1.Data.SchemaObjects;
using Xunit;

namespace C1.Data.Design.Tests
{
	public class FormRulesTests
	{
		// A composite table of one view per schema table, attached to the express table.
		static CompositeTable Composite(C1ExpressTable table, params string[] tables)
		{
			Schema s = table.ExpressConnection.Schema;
			CompositeTable ct = new CompositeTable(s) { Name = "comp" };
			foreach (string name in tables)
			{
				SimpleTable st = new SimpleTable(s) { Name = name, DbTableName = name };
				// Registering the table in the schema lets the tests look it up by name later, as
				// ct.Schema.Tables["customers"].
				s.Tables.Add(st);
				// The view is not kept here; the tests reach it later by name through
				// CompositeTableDef.TableViews.
				new CompositeDefView(ct.CompositeTableDef, st) { Name = name };
			}
			// The express table must see the composite before the caller adds fields and calls
			// RefreshExpressFields or opens a designer.
			C1ExpressDesignTimeHelper.SetCompositeTable(table, ct);
			return ct;
		}

		[Fact]
		public void ResyncCompositeFields()
		{
			C1ExpressTable table = new C1ExpressTable();
			CompositeTable ct = Composite(table, "customers", "orders");
			// Gives customers the fields id and name, and gives orders the fields id and amount;
			// Skip(1) drops the table name at the head of each array.
			foreach (string[] fields in new[] { new[] { "customers", "id", "name" }, new[] { "orders", "id", "amount" } })
				foreach (string f in fields.Skip(1))
					new Field(ct.Schema.Tables[fields[0]]) { Name = f };
			C1ExpressDesignTimeHelper.RefreshExpressFields(table);
			// A field with no table field behind it, which the resync must keep.
			new TableViewField(table.TableView, null) { Name = "calc" };
			TableViewCollection views = ct.CompositeTableDef.TableViews;
			// After the refresh, only customers.name and orders.id are left as composite fields,
			// so customers.id and amount drop out of the express table.
			ct.Fields.Clear();
			CompositeTableField name = new CompositeTableField(ct) { Name = "name", TableViewField = views["customers"].Fields["name"] };
			CompositeTableField ordersId = new CompositeTableField(ct) { Name = "id", TableViewField = views["orders"].Fields["id"] };

			DesignerActions.ResyncCompositeFields(table);
			// The composite field named id comes out as id_1, and the calc field follows the
			// composite fields.
			Assert.Equal(new[] { "name", "id_1", "calc" }, table.TableView.Fields.Select(f => f.Name));
			// Each resynced field points at the very CompositeTableField object created above, and
			// calc keeps its null.
			Assert.Equal(new Field[] { name, ordersId, null }, table.TableView.Fields.Select(f => f.TableField));
		}

		// Clicks the shown form's OK button and checks the message box it shows (none when valid) and the
		// DialogResult the click leaves. Mono closes a modal form as soon as an OK button sets its
		// DialogResult, before the Click handler resets it to None, so a form left at None is cancelled.
		static void ClickOk(Action show, string expected)
		{
			string text = null;
			// Abort is neither of the two results the final assert accepts, so a handler that
			// never ran fails the test.
			DialogResult result = DialogResult.Abort;
			Host.Answer(Host.Later(f =>
			{
				ExpressJobsTests.Press(f, "buttonOK");
				result = f.DialogResult;
				// When a message is expected the form stays open after the click, so cancelling it
				// ends ShowDialog; the result has already been read.
				if (expected != null)
					f.DialogResult = DialogResult.Cancel;
			}));
			if (expected != null)
				Host.Answer(f => { text = Host.Message(f); f.DialogResult = DialogResult.OK; });
			show();
			Assert.Equal(expected, text);
			Assert.Equal(expected == null ? DialogResult.OK : DialogResult.None, result);
		}

		[Fact]
		public void RelationDesignerValidation()
		{
			IDesignerHost host = Host.Form();
			C1ExpressConnection conn = ExpressJobsTests.Connection(host);
			C1ExpressTable comp = ExpressJobsTests.Table(host, conn, "comp");
			Composite(comp, "customers", "orders");
			// The relation starts with only a parent table, so the first check fails on the
			// missing child.
			new C1ExpressRelation(conn) { SchemaRelationName = "r", ParentTable = comp };
			Action edit = () => Host.Verb(conn, "Edit Relations...");

			ClickOk(edit, string.Format(DesignerStrings.RelationParentChildMissing, "r"));
			conn.Relations[0].ChildTable = comp;
			ClickOk(edit, string.Format(DesignerStrings.RelationUsingFieldsMissing, "r"));
			conn.Relations[0].MainParentTableName = "customers";
			ClickOk(edit, string.Format(DesignerStrings.RelationUsingFieldsMissing, "r"));
			conn.Relations[0].MainChildTableName = "orders";
			// With both main table names set, the only remaining complaint is the missing joins.
			ClickOk(edit, string.Format(DesignerStrings.RelationJoinsMissing, "r"));
			conn.Relations[0].GetRowsEvent = true;
			// With GetRowsEvent set, the same relation passes without joins and the dialog closes
			// with OK.
			ClickOk(edit, null);
			// Single also asserts that OK left exactly one relation.
			Assert.Equal("customers-orders", conn.Relations.Single().MainParentTableName + "-" + conn.Relations[0].MainChildTableName);
		}

		[Fact]
		public void TableDesignerValidation()
		{
			C1ExpressTable table = new C1ExpressTable();
			CompositeTable ct = Composite(table, "customers", "orders");
			Table customers = ct.Schema.Tables["customers"], orders = ct.Schema.Tables["orders"];
			Field id = new Field(customers) { Name = "id" }, customerId = new Field(orders) { Name = "customer_id" };
			// customers is the parent and orders the child, joined on customers.id =
			// orders.customer_id; the orders view is the one every message names.
			SimpleRelation rel = new SimpleRelation(ct.Schema) { Parent = customers, Child = orders };
			TableView view = ct.CompositeTableDef.TableViews["orders"];
			new CompositeDefRelation(ct.CompositeTableDef, rel) { Parent = ct.CompositeTableDef.TableViews["customers"], Child = view };
			JoinCondition join = new JoinCondition(rel.Joins) { ParentField = id, ChildField = customerId };
			// Each call shows a fresh TableDesignerForm, so each ClickOk sees the current state of
			// the schema objects.
			Action edit = () => new TableDesignerForm { ExpressTable = table, Table = ct }.ShowDialog();

			view.Table = null;
			ClickOk(edit, string.Format(DesignerStrings.TableNameNotSpecified, "orders"));
			view.Table = orders;
			join.ChildField = null;
			ClickOk(edit, string.Format(DesignerStrings.InvalidJoinConditionError, "orders"));
			rel.Joins.Clear();
			ClickOk(edit, string.Format(DesignerStrings.TableJoinMissingError, "orders"));
			rel.Joins.Add(join);
			join.ChildField = customerId;
			ClickOk(edit, null);

			// Add Table... and Add Join... need a pick: OK with no table shows a message and the dialog stays open;
			// a join's OK is enabled only while both fields are picked (Edit... preselects both).
			string text = null, selected = null;
			Form stayed = null;
			bool[] ok = new bool[4];
			// Slot i records whether the form's accept button is enabled at that point.
			Action<Form, int> readOk = (f, i) => ok[i] = ((Button)f.AcceptButton).Enabled;
			Host.Answer(Host.Later(f =>
				{
					TreeView tree = (TreeView)f.Controls["tableTreeView"];
					// Add Table is pressed with the root node selected.
					tree.SelectedNode = tree.Nodes[0];
					ExpressJobsTests.Press(f, "addTableButton");
				}),
				Host.Later(f => f.AcceptButton.PerformClick()),
				f => { text = Host.Message(f); f.DialogResult = DialogResult.OK; },
				f => { stayed = f; f.DialogResult = DialogResult.Cancel; },
				Host.Later(f =>
				{
					TreeView tree = (TreeView)f.Controls["tableTreeView"];
					// The first child of the first root; the final check expects this node's text
					// to be orders.
					tree.SelectedNode = tree.Nodes[0].Nodes[0];
					ExpressJobsTests.Press(f, "joinButton");
				}),
				f =>
				{
					AddJoinForm j = (AddJoinForm)f;
					readOk(f, 0);
					j.comboBoxParent.SelectedIndex = 0;
					readOk(f, 1);
					j.comboBoxChild.SelectedIndex = 0;
					readOk(f, 2);
					f.DialogResult = DialogResult.Cancel;
				},
				Host.Later(f => ((ListBox)f.Controls["joinsList"]).SelectedIndex = 0),
				f => { readOk(f, 3); f.DialogResult = DialogResult.Cancel; },
				f =>
				{
					// Activating the form again (the edit dialog closed) keeps the picked node.
					typeof(Form).GetMethod("OnActivated", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { EventArgs.Empty });
					selected = ((TreeView)f.Controls["tableTreeView"]).SelectedNode.Text;
					f.DialogResult = DialogResult.Cancel;
				});
			edit();
			Assert.Equal(DesignerStrings.SelectTableFromListMessage, text);
			Assert.Equal("orders", selected);
			Assert.IsType<AddTableForm>(stayed);
			// The join's OK is off with no field or with only the parent picked, on once both are
			// picked, and on in the edit dialog, where both are preselected.
			Assert.Equal(new[] { false, false, true, true }, ok);
		}
	}
}
