/*
 * Adds an Edit Relations verb to the base designer's verbs; clicking it passes the designed
 * component, which must be a C1ExpressConnection, to DesignerActions.EditRelations.
 */
using System;
using System.ComponentModel.Design;

using C1.Data.Design;

namespace C1.Data.Express.Designers
{
	public class C1ExpressConnectionComponentDesigner : BaseFormAwareDesigner
	{
		private DesignerVerb verbEditRelations;

		public override DesignerVerbCollection Verbs
		{
			get
			{
				DesignerVerbCollection verbs = base.Verbs;

				// The verb is made once and added only when missing, so repeated reads of Verbs
				// never list it twice.
				if (verbEditRelations == null)
					verbEditRelations = new DesignerVerb(DesignerStrings.EditRelationsMenu, new System.EventHandler(this.OnEditRelationsClicked));

				if (verbs.IndexOf(verbEditRelations) == -1)
					verbs.Add(verbEditRelations);

				return verbs;
			}
		}

		internal void OnEditRelationsClicked(object sender, System.EventArgs e)
		{
			DesignerActions.EditRelations((C1ExpressConnection)this.Component);
		}
	}
}
