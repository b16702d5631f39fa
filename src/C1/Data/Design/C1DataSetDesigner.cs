/*
 * Designer for C1DataSet that adds a verb writing the data set's export form, schema included, to
 * an XML file the user chooses. The verb is created once and is added to the base verb list only
 * when it is missing.
 */
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Xml;
using C1.Data;

namespace C1.Data.Design
{
    /// <summary>
    /// Designer for C1DataSet.
    /// </summary>
    public class C1DataSetDesigner : BaseFormAwareDesigner
    {
        private DesignerVerb _dataSetExportVerb = null;

        public C1DataSetDesigner()
    :
            base()
        {
        }

        /// <summary>
        /// Overridden for use by the root (i.e. default) designer.
        /// </summary>
        public override DesignerVerbCollection Verbs
        {
            get
            {
                DesignerVerbCollection verbs = base.Verbs;

                
                if (_dataSetExportVerb == null)
                {
                    _dataSetExportVerb = new DesignerVerb(DesignerStrings.SaveExportXmlSchemaMenu, new System.EventHandler(OnExportClicked));
                }

                // This check keeps repeated reads of Verbs from adding the same verb twice.
                if (verbs.IndexOf(_dataSetExportVerb) == -1)
                {
                    verbs.Add(_dataSetExportVerb);
                }
                
                return verbs;
            }
        }

		internal void OnExportClicked(object sender, System.EventArgs e)
		{
			C1DataSet ds = (C1DataSet)this.Component;
			ExportDataSetToXml(ds);
		}

		internal static void ExportDataSetToXml(C1DataSet dataSet)
		{
			// The schema definition is refreshed before the dialog opens, so the refresh happens
			// even if the user cancels.
			DesignTimeHelper.RefreshSchemaDef(dataSet, false);

			SaveFileDialog dialog = new SaveFileDialog();
			dialog.Filter = "XML files (*.xml)|*.xml|All files|*.*";
			dialog.DefaultExt = "xml";
			dialog.Title = DesignerStrings.SaveSchemaToFileTooltip;
			if (dialog.ShowDialog() != DialogResult.OK)
				return;

			XmlTextWriter writer = new XmlTextWriter(dialog.FileName, null);
			try
			{
				writer.Formatting = Formatting.Indented;
				System.Data.DataSet exportDataSet = dataSet.GetExportDataSet(true);
				exportDataSet.WriteXml(writer, System.Data.XmlWriteMode.WriteSchema);
			}
			finally
			{
				// Closing in finally releases the file even if building or writing the export data
				// set throws.
				writer.Close();
			}
		}
    }
}
