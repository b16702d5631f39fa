// What the tests share: forms on design surfaces built by the example host's own code, and a user's
// answers to modal dialogs and editor drop-downs.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using C1.Data.Express.Designers;
using DesignHost;

namespace C1.Data.Design.Tests
{
	static class Host
	{
		internal const string Conn = "Driver={PostgreSQL Unicode};Server=127.0.0.1;Port=5432;Database=c1test;Uid=c1;Pwd=c1";
		static readonly DesignSurfaceManager manager = new DesignSurfaceManager();
		static readonly Queue<Action<Form>> answers = new Queue<Action<Form>>();
		static Timer timer;

		// Forms "Form1", "Form2", ... of one open project, as the host creates them.
		internal static IDesignerHost[] Forms(int count)
		{
			HostServices services = new HostServices();
			IDesignerHost[] hosts = new IDesignerHost[count];
			for (int i = 0; i < count; i++)
				hosts[i] = (IDesignerHost)MainForm.NewSurface(manager, services, "Form" + (i + 1)).GetService(typeof(IDesignerHost));
			return hosts;
		}

		internal static IDesignerHost Form()
		{
			return Forms(1)[0];
		}

		// A component added from the toolbox.
		internal static T Add<T>(IDesignerHost host) where T : IComponent
		{
			return (T)MainForm.Add(host, typeof(T))[0];
		}

		// Picks the component's designer verb with that text, as the host's menu does.
		internal static void Verb(IComponent component, string text)
		{
			IDesignerHost host = (IDesignerHost)component.Site.GetService(typeof(IDesignerHost));
			host.GetDesigner(component).Verbs.Cast<DesignerVerb>().Single(v => v.Text == text).Invoke();
		}

		// The next modal dialogs (message boxes included) are answered by these actions, in order.
		internal static void Answer(params Action<Form>[] actions)
		{
			foreach (Action<Form> a in actions)
				answers.Enqueue(a);
			if (timer != null)
				return;
			timer = new Timer();
			timer.Interval = 100;
			timer.Tick += delegate
			{
				Form form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
				if (form != null && answers.Count > 0)
					answers.Dequeue()(form);
			};
			timer.Start();
		}

		internal static Action<Form> Click(DialogResult result)
		{
			return f => f.DialogResult = result;
		}

		// Runs the action from the form's message loop, so that dialogs it opens are answered too.
		internal static Action<Form> Later(Action<Form> action)
		{
			return f => f.BeginInvoke((MethodInvoker)delegate { action(f); });
		}

		// The text of a message box.
		internal static string Message(Form box)
		{
			return (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
		}

		// Edits a property through its [Editor] as the property grid does; a drop-down shows its items in
		// Items and the item with the text pick is clicked.
		internal static object Edit(object instance, string property, object value, string pick = null)
		{
			PropertyDescriptor pd = TypeDescriptor.GetProperties(instance)[property];
			Context context = new Context { instance = instance, pd = pd, pick = pick };
			Items = null;
			return ((UITypeEditor)pd.GetEditor(typeof(UITypeEditor))).EditValue(context, context, value);
		}

		internal static string[] Items;

		class Context : ITypeDescriptorContext, IWindowsFormsEditorService
		{
			internal object instance;
			internal PropertyDescriptor pd;
			internal string pick;

			ISite Site { get { return instance is IComponent ? ((IComponent)instance).Site : null; } }
			public IContainer Container { get { return Site == null ? null : Site.Container; } }
			public object Instance { get { return instance; } }
			public PropertyDescriptor PropertyDescriptor { get { return pd; } }
			public bool OnComponentChanging() { return true; }
			public void OnComponentChanged() {}
			public object GetService(Type t) { return t == typeof(IWindowsFormsEditorService) ? this : Site == null ? null : Site.GetService(t); }
			public void CloseDropDown() {}
			public DialogResult ShowDialog(Form form) { return form.ShowDialog(); }

			public void DropDownControl(Control control)
			{
				ListBox list = control as ListBox ?? ((DropDownListCtrl)control).ItemsListBox;
				Items = list.Items.Cast<object>().Select(o => o.ToString()).ToArray();
				list.SelectedIndex = Array.IndexOf(Items, pick);
				if (list.SelectedIndex >= 0)
					typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, new object[] { EventArgs.Empty });
			}
		}
	}
}
