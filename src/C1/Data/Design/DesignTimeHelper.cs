using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Data;
using System.Globalization;
using System.Windows.Forms;
using C1.Util.Localization;

namespace C1.Data.Design
{
	/// <summary>
	/// Links data components with their schema definitions at design time and keeps data adapters in line with
	/// schema tables.
	/// </summary>
	internal static class DesignTimeHelper
	{
		private static Hashtable m_valid = new Hashtable();
		private static int m_lastSchemaChangeTimestamp;

		/// <summary>
		/// Counts the schema imports from the Schema Designer.
		/// </summary>
		internal static int LastSchemaChangeTimestamp {
			get { return m_lastSchemaChangeTimestamp; }
		}

		internal static void IncLastSchemaChangeTimestamp() {
			m_lastSchemaChangeTimestamp++;
		}

		internal static void RefreshSchemaDef(C1DataSet dataSet) {
			RefreshSchemaDef(dataSet, false);
		}

		/// <summary>
		/// A data set reads its schema and data set def through its schema component, so a schema reference is
		/// linked again to the definition it names (or unlinked when that is not open).
		/// </summary>
		internal static void RefreshSchemaDef(C1DataSet dataSet, bool reportNotOpen) {
			C1SchemaRef schemaRef = dataSet.SchemaComponent as C1SchemaRef;
			if (schemaRef != null && FindSchemaDef(schemaRef, true) == null && reportNotOpen) {
				ReportDefNotOpen(schemaRef);
			}
		}

		/// <summary>
		/// Finds the schema definition a reference names among the components of every open designer, preferring
		/// the reference's own designer; link sets it as the reference's definition.
		/// </summary>
		internal static C1SchemaDef FindSchemaDef(C1SchemaRef schemaRef, bool link) {
			C1SchemaDef found = null;
			IDesignerEventService des = schemaRef.Site == null ? null : schemaRef.Site.GetService(typeof(IDesignerEventService)) as IDesignerEventService;
			if (des != null) {
				foreach (IDesignerHost dh in des.Designers) {
					foreach (IComponent c in dh.Container.Components) {
						if (c is C1SchemaDef && c.Site != null && c.Site.Name == schemaRef.SchemaDef && (found == null || c.Site.Container == schemaRef.Site.Container)) {
							found = (C1SchemaDef)c;
						}
					}
				}
			}
			if (link) schemaRef.SchemaDefComponent = found;
			return found;
		}

		internal static void ReportDefNotOpen(C1SchemaRef schemaRef) {
			MessageBox.Show(string.Format(CultureInfo.CurrentUICulture, C1Localizer.GetString("Schema definition '{0}' is not open. Open the form that holds it and try again."), schemaRef.SchemaDef),
				DesignerStrings.DataObjectsCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

		/// <summary>
		/// The logic components in the schema component's container that belong to it.
		/// </summary>
		internal static IEnumerable DefComponents(SchemaBase schemaComponent) {
			ArrayList list = new ArrayList();
			if (schemaComponent.Container != null) {
				foreach (IComponent c in schemaComponent.Container.Components) {
					BaseLogic logic = c as BaseLogic;
					if (logic != null && logic.SchemaComponent == schemaComponent) list.Add(c);
				}
			}
			return list;
		}

		/// <summary>
		/// Names a logic component after its table or data set def, e.g. "ordersLogic", made a valid identifier
		/// and numbered when another component in the container has the name.
		/// </summary>
		internal static void SetName(BaseLogic logic) {
			if (logic.Site == null) return;
			C1TableLogic tableLogic = logic as C1TableLogic;
			string name = (tableLogic != null ? tableLogic.Table : ((C1DataSetLogic)logic).DataSetDef) + "Logic";
			NameGenerator ng = new NameGenerator();
			ng.NameConflict += new NameConflictHandler(OnNameConflict);
			name = ng.MakeUniqueName(name, true, null, logic);
			if (logic.Site.Name != name) logic.Site.Name = name;
		}

		private static void OnNameConflict(object sender, AttemptEventArgs e) {
			IComponent existing = ((IComponent)e.UserData).Site.Container.Components[e.Name];
			e.Retry = existing == null || existing == e.UserData;
		}

		internal static void SetValid(BaseLogic logic, bool valid) {
			m_valid[logic] = valid;
		}

		internal static bool Valid(BaseLogic logic) {
			return m_valid[logic] is bool && (bool)m_valid[logic];
		}

		/// <summary>
		/// A component leaving its schema forgets its valid flag.
		/// </summary>
		internal static void SetSchema(BaseLogic logic, C1SchemaDef schemaDef) {
			logic.Schema = schemaDef;
			if (schemaDef == null) m_valid.Remove(logic);
		}

		/// <summary>
		/// Setting the schema text again drops the parsed schema, which is then read from the text when next used.
		/// </summary>
		internal static void RefreshSchema(C1SchemaDef schemaDef) {
			schemaDef.SchemaXml = schemaDef.SchemaXml;
		}

		internal static void UpdateAdapterTableMappings(C1SchemaDef schemaDef) {
			foreach (Component c in DefComponents(schemaDef)) {
				C1TableLogic tableLogic = c as C1TableLogic;
				if (tableLogic == null || tableLogic.DataAdapter == null) continue;
				SchemaObjects.DbTable table = schemaDef.Schema.Tables[tableLogic.Table] as SchemaObjects.DbTable;
				if (table != null) UpdateAdapterTableMappings(tableLogic.DataAdapter, table);
			}
		}

		/// <summary>
		/// The adapter's source table "Table" fills the schema table, each column the field of its name.
		/// </summary>
		internal static void UpdateAdapterTableMappings(IDbDataAdapter adapter, SchemaObjects.DbTable table) {
			adapter.TableMappings.Clear();
			ITableMapping mapping = adapter.TableMappings.Add("Table", table.Name);
			foreach (SchemaObjects.Field field in table.Fields) {
				mapping.ColumnMappings.Add(field.Name, field.Name);
			}
		}

		/// <summary>
		/// Collects the tables of the diagram's table views, and those of the views inside composite tables.
		/// </summary>
		internal static void GetOccuringEntities(SchemaObjects.Diagram diagram, ArrayList entities, object context) {
			foreach (SchemaObjects.TableView view in diagram.TableViews) {
				if (view.Table == null) continue;
				entities.Add(view.Table);
				SchemaObjects.CompositeTable composite = view.Table as SchemaObjects.CompositeTable;
				if (composite != null) GetOccuringEntities(composite.CompositeTableDef, entities, context);
			}
		}
	}
}
