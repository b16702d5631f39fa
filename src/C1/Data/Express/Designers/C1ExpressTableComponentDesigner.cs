/*
 * Designer for C1ExpressTable that adds four verbs: composite table editing, field editing,
 * retrieving fields, and creating a data adapter. Each verb is built once and is added to the base
 * list only when it is missing. Each handler passes the component to DesignerActions or to the
 * DataAdapterConfigurator. The configurator is created in Initialize and detached on dispose.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;

using System.Windows.Forms;

using C1.Data.Design;

namespace C1.Data.Express.Designers
{
	public class C1ExpressTableComponentDesigner : BaseFormAwareDesigner
	{
        /// <summary>
        /// Created in Initialize and cleared on dispose, so the create-adapter verb works only
        /// between the two.
        /// </summary>
        DataAdapterConfigurator adapterConfigurator;

        public C1ExpressTableComponentDesigner()
			:base()
		{
		}

		private DesignerVerb verbEditFields;
		private DesignerVerb verbCompositeTableEditor;
		private DesignerVerb verbRetrieveFields;
		private DesignerVerb verbCreateDataAdapter;

		/// <summary>
		/// Overridden for use by the root (i.e. default) designer.
		/// </summary>
		public override DesignerVerbCollection Verbs
		{
			get
			{
				DesignerVerbCollection verbs = base.Verbs;

				if (verbCompositeTableEditor == null)
					verbCompositeTableEditor = new DesignerVerb(C1.Data.Design.DesignerStrings.CompositeTableEditorMenu, new System.EventHandler(OnCompositeTableEditorClicked));

				if (verbs.IndexOf(verbCompositeTableEditor) == -1)
					verbs.Add(verbCompositeTableEditor);

				if (verbEditFields == null)
					verbEditFields = new DesignerVerb(C1.Data.Design.DesignerStrings.EditFieldsMenu, new System.EventHandler(this.OnEditFieldsClicked));

				if (verbs.IndexOf(verbEditFields) == -1)
					verbs.Add(verbEditFields);


				if (verbRetrieveFields == null)
					verbRetrieveFields = new DesignerVerb(C1.Data.Design.DesignerStrings.RetrieveFieldsButton, new System.EventHandler(this.OnRefreshClicked));

				if (verbs.IndexOf(verbRetrieveFields) == -1)
					verbs.Add(verbRetrieveFields);


				if (verbCreateDataAdapter == null)
					verbCreateDataAdapter = new DesignerVerb(C1.Data.Design.DesignerStrings.CreateDataAdapter, new System.EventHandler(this.OnCreateDataAdapterClicked));

				if (verbs.IndexOf(verbCreateDataAdapter) == -1)
					verbs.Add(verbCreateDataAdapter);

				return verbs;
			}
		}

        public override void Initialize(IComponent component)
        {
            base.Initialize(component);
            // Base initialization runs first so that Component is set before the configurator is
            // attached to it.
            this.adapterConfigurator = new DataAdapterConfigurator(component, this);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && adapterConfigurator != null)
            {
                // Detach runs once; the field is set to null so a second dispose skips it.
                adapterConfigurator.Detach();
                adapterConfigurator = null;
            }
            base.Dispose(disposing);
        }

        internal void OnCompositeTableEditorClicked(object sender, System.EventArgs e)
		{
			C1ExpressTable table = this.Component as C1ExpressTable;

			DialogResult resConfirm = DialogResult.Yes;
			// A table that is not composite and already has fields triggers a yes/no warning
			// first. Answering No leaves the table untouched, while empty or composite tables skip
			// the prompt.
			if(!C1ExpressDesignTimeHelper.IsComposite(table) && table.Fields.Count > 0)
			{
				resConfirm = MessageBox.Show(DesignerStrings.DeleteFieldsWarning, DesignerStrings.DataExpressProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
			}
			if(resConfirm==DialogResult.Yes)
			{
				// The name is boxed into an object because EditTableDesign takes it by reference;
				// any new value written back is not used here.
				object s=table.DbTableName;
				DesignerActions.EditTableDesign(table, ref s);
				
			}
		}

		internal void OnEditFieldsClicked(object sender, System.EventArgs e)
		{
			DesignerActions.EditFields(this.Component as C1ExpressTable);
		}

		internal void OnRefreshClicked(object sender, System.EventArgs e)
		{
			DesignerActions.RefreshTable(this.Component as C1ExpressTable);
			// Null arguments report a change without naming a member, so the host treats the
			// component as changed after the refresh.
			this.RaiseComponentChanged(null, null, null);
		}
		void OnCreateDataAdapterClicked(object sender, System.EventArgs e)
		{
            this.adapterConfigurator.ConfigureDataAdapter();
		}

	}
}
