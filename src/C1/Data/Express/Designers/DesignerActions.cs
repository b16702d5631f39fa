/*
 * Static design-time actions for express tables and connections; C1ExpressFieldCollectionEditor
 * calls EditFields from here. The edit actions first save the schema as a string and then show a
 * modal form. When the edit is abandoned they reload that string and reattach it to the
 * connection; when it is accepted they raise ComponentChanged so the designer records the change.
 * The refresh actions open a SchemaImporter on the table's connection string, refresh the simple
 * tables it returns, and then rebind the SQL-based tables.
 */
using System;
using System.ComponentModel.Design;
using System.Windows.Forms;
using C1.Data.Design;

namespace C1.Data.Express.Designers
{
	/// <summary>
	/// Shared design-time actions for express tables and connections
	/// </summary>
	internal class DesignerActions
	{
		///////////////////////////////////////////////////////////////////////
		internal static void RefreshTableSchema(C1ExpressTable table,SchemaImporter importer)
		{
			// Refreshes every table in the importer's dataset into the table's schema. The table
			// itself is then rebound only if it is SQL-based.
			for (int i = 0; i < importer.InternalDataSet.Tables.Count; i++)
			{
				C1.Data.Express.InternalImpl.C1ExpressServices.RefreshSimpleTable(C1ExpressDesignTimeHelper.Schema (table),importer,importer.InternalDataSet.Tables[i].TableName);
			}
				
			if (C1ExpressDesignTimeHelper.IsSqlBased(table))
			{
				//bind fields
				C1.Data.Express.InternalImpl.C1ExpressServices.RefreshSqlTable(table,null,true);
			}
		}

		///////////////////////////////////////////////////////////////////////
		internal static void RefreshConnectionSchema(C1ExpressConnection connection,SchemaImporter importer)
		{
			for (int i = 0; i < importer.InternalDataSet.Tables.Count; i++)
			{
				C1.Data.Express.InternalImpl.C1ExpressServices.RefreshSimpleTable(C1ExpressDesignTimeHelper.Schema (connection),importer,importer.InternalDataSet.Tables[i].TableName);
			}
				
			// Only SQL-based tables on the connection are rebound; the others keep the refreshed
			// simple-table schema.
			for (int i = 0; i < connection.ExpressTables.Count; i++)
			{
				if (C1ExpressDesignTimeHelper.IsSqlBased(connection.ExpressTables[i])) //bind sql tables
					C1.Data.Express.InternalImpl.C1ExpressServices.RefreshSqlTable(connection.ExpressTables[i],null,true);
			}
		}

		///////////////////////////////////////////////////////////////////////
		internal static void ResyncCompositeFields(C1ExpressTable table)
		{
			// For each bound view field, looks up the composite field in the current composite
			// table that has the same view-field name and view name, and rebinds to it. Fields
			// with no match are removed. n advances only for kept fields, because RemoveAt shifts
			// later fields down: with [A,B,C] where B has no match, C moves to index 1 and n stays
			// 1.
			int n=0;
			C1.Data.SchemaObjects.CompositeTable compTable = C1ExpressDesignTimeHelper.Schema (table).Tables[table.SchemaTableName] as C1.Data.SchemaObjects.CompositeTable;
			while (n<table.TableView.Fields.Count)
			{
				// Unbound view fields are kept unchanged.
				if (table.TableView.Fields[n].TableField==null)
				{
					n++;
					continue;
				}
				C1.Data.SchemaObjects.CompositeTableField field = table.TableView.Fields[n].TableField as C1.Data.SchemaObjects.CompositeTableField;
				// Cleared first, so a null after the search means no match was found.
				table.TableView.Fields[n].TableField = null;
				string fieldName = field.TableViewField.Name;
				string viewName = field.TableViewField.TableView.Name ;
				for(int j=0;j<compTable.Fields.Count;j++)
				{
					if (((C1.Data.SchemaObjects.CompositeTableField)compTable.Fields[j]).TableViewField.Name==fieldName&&
						((C1.Data.SchemaObjects.CompositeTableField)compTable.Fields[j]).TableViewField.TableView.Name==viewName)
					{
						table.TableView.Fields[n].TableField = (C1.Data.SchemaObjects.CompositeTableField)compTable.Fields[j];
						break;
					}
				}
				if (table.TableView.Fields[n].TableField==null)
				{
					table.TableView.Fields.RemoveAt(n);
					continue;
				}
				else
				{
					n++;
					continue;
				}
			}
		}

		///////////////////////////////////////////////////////////////////////
		internal static void EditFields(C1ExpressTable table)
		{
			IComponentChangeService changeService = 
				table.Site.GetService(typeof(IComponentChangeService)) as IComponentChangeService ;
			// Snapshot taken before the form can alter the schema.
			string savedSchema=C1ExpressDesignTimeHelper.SaveExpressSchemaToString (C1ExpressDesignTimeHelper.Schema(table));

			FieldsEditorForm form=new FieldsEditorForm();
			form.Table = table;
			DialogResult result=form.ShowDialog();
			// Only Cancel restores the snapshot; any other dialog result counts as a change.
			if (result==DialogResult.Cancel)
			{
				C1ExpressDesignTimeHelper.AttachToSchema(table.ExpressConnection,C1ExpressDesignTimeHelper.LoadSchemaFromString (table.ExpressConnection ,savedSchema));
			}
			else
			{
				changeService.OnComponentChanged(table,null,null,null);
			}
		}

		///////////////////////////////////////////////////////////////////////
		internal static void EditTableDesign(C1ExpressTable table, ref object value)
		{
			IComponentChangeService changeService = 
				table.Site.GetService(typeof(IComponentChangeService)) as IComponentChangeService ;
			string savedSchema=C1ExpressDesignTimeHelper.SaveExpressSchemaToString(C1ExpressDesignTimeHelper.Schema(table));

			// An existing composite table is edited in place. Otherwise a new one is created, and
			// it is attached to the table only when the form returns OK.
			C1.Data.SchemaObjects.CompositeTable compTable= null;
			if (C1ExpressDesignTimeHelper.IsComposite(table))
			{
				compTable = (C1.Data.SchemaObjects.CompositeTable)C1ExpressDesignTimeHelper.Schema(table).Tables[table.SchemaTableName];
			}
			SchemaImporter importer = new SchemaImporter(C1ExpressDesignTimeHelper.Schema(table),table.ConnectionType);
			// The importer is opened and refreshed before the form is shown, so the form works
			// with the current database tables.
			importer.Open(C1ExpressDesignTimeHelper.InternalConnectionString (table));
			RefreshTableSchema(table,importer);
			
			TableDesignerForm form=new TableDesignerForm();
			form.Importer = importer;
			form.ExpressTable = table;
			bool isNewTable=false;
			if (compTable==null)
			{
				isNewTable=true;
				compTable = new C1.Data.SchemaObjects.CompositeTable(C1ExpressDesignTimeHelper.Schema(table));
				// The new composite table gets a name not already used among the schema's tables.
				compTable.Name = C1.Data.SchemaObjects.Schema.GetUniqueName(C1ExpressDesignTimeHelper.Schema(table).Tables,DesignerStrings.CompositeTableMarker+"_",DesignerStrings.CompositeTableMarker );
			}
			form.Table = compTable;
			DialogResult result = form.ShowDialog();

			// Here, unlike EditFields, any result other than OK restores the snapshot. On OK,
			// value becomes the composite label, and ComponentChanged is raised before the express
			// fields are refreshed.
			if (result==DialogResult.OK)
			{
				value = DesignerStrings.CompositeItemLabel;
				if (isNewTable)
					C1ExpressDesignTimeHelper.SetCompositeTable (table,compTable);
				changeService.OnComponentChanged(table,null,null,null);
				C1ExpressDesignTimeHelper.RefreshExpressFields(table);
			}
			else
			{
				C1ExpressDesignTimeHelper.AttachToSchema(table.ExpressConnection ,C1ExpressDesignTimeHelper.LoadSchemaFromString (table.ExpressConnection,savedSchema));
			}
			// Runs on both outcomes to drop schema elements left unused by the edit.
			C1.Data.Express.InternalImpl.C1ExpressServices.RemoveUnusedSchemaElements(table.ExpressConnection);
		}

		///////////////////////////////////////////////////////////////////////
		internal static void EditRelations(C1ExpressConnection connection)
		{
			IComponentChangeService changeService=
				connection.Site.GetService(typeof(IComponentChangeService)) as IComponentChangeService ;
			string savedSchema=C1ExpressDesignTimeHelper.SaveExpressSchemaToString (C1ExpressDesignTimeHelper.Schema(connection));
			RelationDesignerForm form=new RelationDesignerForm();
			form.Connection = connection;
			DialogResult result=form.ShowDialog();
			// Only Cancel reloads the snapshot; any other result raises ComponentChanged. Unused
			// schema elements are removed on both outcomes.
			if (result==DialogResult.Cancel)
			{
				C1ExpressDesignTimeHelper.AttachToSchema(connection,C1ExpressDesignTimeHelper.LoadSchemaFromString (connection,savedSchema));
			}
			else
				changeService.OnComponentChanged(connection,null,null,null);
			C1.Data.Express.InternalImpl.C1ExpressServices.RemoveUnusedSchemaElements(connection);
		}

		///////////////////////////////////////////////////////////////////////
		internal static void RefreshTable(C1ExpressTable table)
		{
			// Asks for confirmation first, because refreshing replaces the existing fields; No
			// aborts with nothing changed.
			if (MessageBox.Show (DesignerStrings.DeleteExistingFieldsPrompt,DesignerStrings.DataExpressProductName,MessageBoxButtons.YesNo,MessageBoxIcon.Warning) ==DialogResult.No)
				return;

			C1.Data.SchemaObjects.Table schemaTable = table.TableView.Table ;
			if (schemaTable == null)
			{
				MessageBox.Show(DesignerStrings.InvalidTableNameTitle,DesignerStrings.DataExpressProductName,
					MessageBoxButtons.OK,MessageBoxIcon.Warning );
				return;
			}

			// Fields can only be retrieved when there is a connection component or a non-empty
			// connection string.
			if (table.ConnectionComponent==null &&table.ConnectionString.Length==0)
			{
				MessageBox.Show(DesignerStrings.RetrieveFieldsError,DesignerStrings.DataExpressProductName,
					MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return;
			}

			//for sql based tables, refresh the sql table to retrieve fields
			if (C1ExpressDesignTimeHelper.IsSqlBased (table))
			{
				C1.Data.Express.InternalImpl.C1ExpressServices.RefreshSqlTable(table,null,true);
				C1.Data.Express.InternalImpl.C1ExpressServices.RetrieveFields(table);
				C1ExpressDesignTimeHelper.RefreshExpressFields(table);
			}
			else
			{
				//for all other situations, use importer
				SchemaImporter importer = new SchemaImporter(C1ExpressDesignTimeHelper.Schema (table),table.ConnectionType);
				importer.Open(C1ExpressDesignTimeHelper.InternalConnectionString (table));
				// The composite field list is cleared and rebuilt from each view's fields. Views
				// whose database table cannot be refreshed are skipped, as are hidden related
				// fields. fExisted stops the same view field from being added twice.
				if (C1ExpressDesignTimeHelper.IsComposite (table))
				{
					C1.Data.SchemaObjects.CompositeTable compTable = 
						(C1.Data.SchemaObjects.CompositeTable)table.TableView.Table ;
					compTable.Fields.Clear();
					for (int i1 = 0; i1 < compTable.CompositeTableDef.TableViews.Count; i1++)
					{
						C1.Data.SchemaObjects.TableView view = compTable.CompositeTableDef.TableViews[i1];
						C1.Data.SchemaObjects.DbTable dbTable=C1.Data.Express.InternalImpl.C1ExpressServices.RefreshSimpleTable(compTable.Schema,importer,compTable.CompositeTableDef.TableViews[i1].Name);
						if (dbTable==null)
							continue;
						int j=0;
						for (j = 0; j < view.Fields.Count; j++)
						{
							if (C1.Data.SchemaObjects.C1DataSchemaManager.IsHiddenRelatedField (view.Fields[j]))
								continue;
							bool fExisted=false;
							for (int k = 0; k < compTable.Fields.Count; k++)
							{
								C1.Data.SchemaObjects.CompositeTableField existingField= (C1.Data.SchemaObjects.CompositeTableField)compTable.Fields[k] ;
								if (existingField.TableViewField==view.Fields[j])
								{
									fExisted = true;
									break;
								}
							}
							if (!fExisted)
							{
								C1.Data.SchemaObjects.CompositeTableField newField = new C1.Data.SchemaObjects.CompositeTableField(compTable);
								// The name is made unique within compTable.Fields by the schema's
								// unique-name helper, starting from the view field's name.
								newField.Name  = C1.Data.SchemaObjects.Schema.GetUniqueName(compTable.Fields,view.Fields[j].Name +"_",view.Fields[j].Name );
								newField.TableViewField   = view.Fields[j];
							}
						}
					}//table view loop
				}//composite table
				else
				{
					// A simple table is refreshed from the database under its schema table name.
					schemaTable = C1.Data.Express.InternalImpl.C1ExpressServices.RefreshSimpleTable(C1ExpressDesignTimeHelper.Schema (table),importer,table.SchemaTableName);
				}//simple table
			}
			// Every branch that gets this far ends by retrieving the fields and rebuilding the
			// express fields.
			C1.Data.Express.InternalImpl.C1ExpressServices.RetrieveFields(table);
			C1ExpressDesignTimeHelper.RefreshExpressFields(table);
		}
	}
}
