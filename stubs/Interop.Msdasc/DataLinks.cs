// Stand-in for the operating system's Data Link dialog (there is no COM here): a plain dialog that edits
// the connection string.
using System.Windows.Forms;

namespace Interop.Msdasc
{
	public class ConnectionClass : IConnection
	{
		private string connectionString = "";

		public string ConnectionString
		{
			get { return connectionString; }
			set { connectionString = value; }
		}
	}

	public class DataLinksClass : IDataSourceLocator
	{
		/// <summary>
		/// The handle is only stored in this stub; the Data Link dialog uses it as its parent
		/// window, while this form opens centred on the screen with no owner.
		/// </summary>
		private int hWnd;

		public int HWnd
		{
			get { return hWnd; }
			set { hWnd = value; }
		}

		public object PromptNew()
		{
			object conn = new ConnectionClass();
			return PromptEdit(ref conn) ? conn : null;
		}

		public bool PromptEdit(ref object ppAdoConnection)
		{
			IConnection conn = (IConnection)ppAdoConnection;
			using (Form form = new Form())
			{
				TextBox text = new TextBox();
				Button ok = new Button(), cancel = new Button();
				form.Text = "Data Link Properties";
				form.ClientSize = new System.Drawing.Size(420, 70);
				form.FormBorderStyle = FormBorderStyle.FixedDialog;
				form.StartPosition = FormStartPosition.CenterScreen;
				text.SetBounds(8, 8, 404, 20);
				text.Text = conn.ConnectionString;
				ok.SetBounds(256, 40, 75, 23);
				ok.Text = "OK";
				ok.DialogResult = DialogResult.OK;
				cancel.SetBounds(337, 40, 75, 23);
				cancel.Text = "Cancel";
				cancel.DialogResult = DialogResult.Cancel;
				form.Controls.AddRange(new Control[] { text, ok, cancel });
				form.AcceptButton = ok;
				form.CancelButton = cancel;
				if (form.ShowDialog() != DialogResult.OK)
					return false;
				conn.ConnectionString = text.Text;
				return true;
			}
		}
	}
}
