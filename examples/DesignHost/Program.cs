// The example host: does a forms designer host's part on Mono's DesignSurface and no more: two forms,
// a toolbox of the runtime's components, the current form's components, a property grid on the
// selection and the selected component's designer verbs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace DesignHost
{
	// Loads an empty Form root sited as the form's name, its class named as a project would have it.
	class Loader : DesignerLoader
	{
		/// <summary>
		/// The form's site name, which also ends the root class name handed to EndLoad.
		/// </summary>
		string name;

		public Loader(string name)
		{
			this.name = name;
		}

		public override void BeginLoad(IDesignerLoaderHost host)
		{
			// The first component the host creates becomes its root, so this Form, sited under
			// name, is the surface's root component.
			host.CreateComponent(typeof(Form), name);
			// Ends the load at once as successful with no errors; for "Form1" the root class name
			// is "DesignHost.Form1".
			host.EndLoad("DesignHost." + name, true, null);
		}

		public override void Dispose()
		{
		}
	}

	// The services Mono's surface lacks and the design code asks for; one instance serves both surfaces.
	class HostServices : INameCreationService, IUIService, ITypeResolutionService, IDesignerEventService
	{
		/// <summary>
		/// Every surface's host in creation order, filled by MainForm.NewSurface; Designers wraps a
		/// fresh array of it on each read.
		/// </summary>
		internal List<IDesignerHost> Hosts = new List<IDesignerHost>();
		/// <summary>
		/// The host of the current tab, set by MainForm.SelectSurface and null before its first
		/// call.
		/// </summary>
		internal IDesignerHost Active;

		/// <summary>
		/// Lower-cases the type name's first letter and appends the lowest free number from 1,
		/// checked against the container's site names: a Button where "button1" is taken gets
		/// "button2", and with no container the number is always 1.
		/// </summary>
		public string CreateName(IContainer container, Type type)
		{
			string name = Char.ToLowerInvariant(type.Name[0]) + type.Name.Substring(1);
			int i = 1;
			while (container != null && container.Components[name + i] != null)
				i++;
			return name + i;
		}

		/// <summary>
		/// A letter or underscore must come first and only letters, digits and underscores may
		/// follow, so "_a1" passes while "1a", "a-b" and null fail.
		/// </summary>
		public bool IsValidName(string name)
		{
			if (name == null || name.Length == 0 || !(Char.IsLetter(name[0]) || name[0] == '_'))
				return false;
			foreach (char c in name)
				if (!Char.IsLetterOrDigit(c) && c != '_')
					return false;
			return true;
		}

		public void ValidateName(string name)
		{
			if (!IsValidName(name))
				throw new ArgumentException("'" + name + "' is not a valid name.");
		}

		/// <summary>
		/// A new empty table on each read, so nothing stored in it is kept between calls.
		/// </summary>
		public IDictionary Styles { get { return new Hashtable(); } }
		public bool CanShowComponentEditor(object component) { return false; }
		public IWin32Window GetDialogOwnerWindow() { return null; }
		public void SetUIDirty() {}
		public bool ShowComponentEditor(object component, IWin32Window parent) { return false; }
		public DialogResult ShowDialog(Form form) { return form.ShowDialog(); }
		public void ShowError(string message) { MessageBox.Show(message); }
		public void ShowError(Exception ex) { MessageBox.Show(ex.Message); }
		public void ShowError(Exception ex, string message) { MessageBox.Show(message + "\n" + ex.Message); }
		public void ShowMessage(string message) { MessageBox.Show(message); }
		public void ShowMessage(string message, string caption) { MessageBox.Show(message, caption); }
		public DialogResult ShowMessage(string message, string caption, MessageBoxButtons buttons) { return MessageBox.Show(message, caption, buttons); }
		public bool ShowToolWindow(Guid toolWindow) { return false; }

		/// <summary>
		/// Matches by simple name among assemblies already loaded, ignoring version, culture and
		/// key, and returns null when none matches; nothing is loaded from disk here.
		/// </summary>
		static Assembly Find(AssemblyName name)
		{
			return AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == name.Name);
		}

		public Assembly GetAssembly(AssemblyName name) { return Find(name); }
		public Assembly GetAssembly(AssemblyName name, bool throwOnError) { return Find(name); }
		public string GetPathOfAssembly(AssemblyName name) { Assembly a = Find(name); return a == null ? null : a.Location; }
		public Type GetType(string name) { return GetType(name, false, false); }
		public Type GetType(string name, bool throwOnError) { return GetType(name, throwOnError, false); }
		public void ReferenceAssembly(AssemblyName name) {}

		/// <summary>
		/// Type.GetType goes first, which resolves assembly-qualified names; each loaded assembly
		/// is then asked in turn, but only while nothing is found, so the first hit wins. A miss
		/// throws only when throwOnError is set.
		/// </summary>
		public Type GetType(string name, bool throwOnError, bool ignoreCase)
		{
			Type t = Type.GetType(name, false, ignoreCase);
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
				if (t == null)
					t = a.GetType(name, false, ignoreCase);
			if (t == null && throwOnError)
				throw new TypeLoadException(name);
			return t;
		}

		/// <summary>
		/// The events below accept and discard handlers, so subscribers are never called.
		/// </summary>
		public IDesignerHost ActiveDesigner { get { return Active; } }
		public DesignerCollection Designers { get { return new DesignerCollection(Hosts.ToArray()); } }
		public event ActiveDesignerEventHandler ActiveDesignerChanged { add {} remove {} }
		public event DesignerEventHandler DesignerCreated { add {} remove {} }
		public event DesignerEventHandler DesignerDisposed { add {} remove {} }
		public event EventHandler SelectionChanged { add {} remove {} }
	}

	class MainForm : Form
	{
		/// <summary>
		/// Creates both surfaces and holds which one is active.
		/// </summary>
		DesignSurfaceManager manager = new DesignSurfaceManager();
		/// <summary>
		/// One instance registered on both surfaces, so its Hosts list spans them.
		/// </summary>
		HostServices services = new HostServices();
		TabControl tabs = new TabControl();
		ListBox toolbox = new ListBox();
		ListBox list = new ListBox();
		PropertyGrid grid = new PropertyGrid();
		ToolStripMenuItem verbs = new ToolStripMenuItem("Verbs");
		/// <summary>
		/// The current tab's host; each handler compares its own host with it, so events from the
		/// hidden surface change nothing.
		/// </summary>
		IDesignerHost host;
		/// <summary>
		/// The components shown in the list, in list order, so list index i is listed[i];
		/// ListComponents keeps the two in step.
		/// </summary>
		IComponent[] listed = new IComponent[0];

		[STAThread]
		static void Main()
		{
			Application.Run(new MainForm());
		}

		public MainForm()
		{
			Text = "DesignHost";
			Size = new Size(1000, 650);
			foreach (string name in new string[] { "Form1", "Form2" })
			{
				DesignSurface surface = NewSurface(manager, services, name);
				IDesignerHost h = (IDesignerHost)surface.GetService(typeof(IDesignerHost));
				IComponentChangeService changes = (IComponentChangeService)h.GetService(typeof(IComponentChangeService));
				// Each pass declares its own h, so every handler tests the host of its own
				// surface.
				changes.ComponentAdded += delegate { if (h == host) ListComponents(); };
				changes.ComponentRemoved += delegate { if (h == host) ListComponents(); };
				changes.ComponentRename += delegate { if (h == host) ListComponents(); };
				((ISelectionService)h.GetService(typeof(ISelectionService))).SelectionChanged += delegate { if (h == host) ShowSelection(); };
				TabPage page = new TabPage(name);
				// SelectSurface reads the surface back from the tab's Tag.
				page.Tag = surface;
				Control view = (Control)surface.View;
				view.Dock = DockStyle.Fill;
				page.Controls.Add(view);
				tabs.TabPages.Add(page);
			}

			// Offers the exported types of the assembly holding C1.Data.C1SchemaDef, sorted by
			// name, that are concrete components with a public parameterless constructor and whose
			// ToolboxItem attribute is not ToolboxItemAttribute.None.
			foreach (Type t in typeof(C1.Data.C1SchemaDef).Assembly.GetExportedTypes().OrderBy(t => t.Name))
				if (!t.IsAbstract && typeof(IComponent).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null
					&& !TypeDescriptor.GetAttributes(t)[typeof(ToolboxItemAttribute)].Equals(ToolboxItemAttribute.None))
					toolbox.Items.Add(t);
			// The list shows each Type's Name property.
			toolbox.DisplayMember = "Name";
			toolbox.DoubleClick += delegate { if (toolbox.SelectedItem != null) Add((Type)toolbox.SelectedItem); };
			// Selects only when the picked entry is not already the primary selection;
			// ListComponents and ShowSelection set SelectedIndex themselves, and without this
			// check that would select the component again.
			list.SelectedIndexChanged += delegate
			{
				ISelectionService selection = Selection;
				if (list.SelectedIndex >= 0 && selection.PrimarySelection != listed[list.SelectedIndex])
					selection.SetSelectedComponents(new object[] { listed[list.SelectedIndex] });
			};
			tabs.SelectedIndexChanged += delegate { SelectSurface(); };

			toolbox.Dock = DockStyle.Left;
			toolbox.Width = 180;
			list.Dock = DockStyle.Right;
			list.Width = 180;
			grid.Dock = DockStyle.Right;
			grid.Width = 320;
			tabs.Dock = DockStyle.Fill;
			MenuStrip menu = new MenuStrip();
			menu.Items.Add(verbs);
			MainMenuStrip = menu;
			// The last control added docks first: menu on top, toolbox at the left, grid at the
			// right edge with the list inside it, and the tabs fill the rest.
			Controls.AddRange(new Control[] { tabs, list, grid, toolbox, menu });
			// Sets host and fills the list for the first tab before the form shows.
			SelectSurface();
		}

		// A design surface whose Form root is sited as name, with the services the design code asks for.
		internal static DesignSurface NewSurface(DesignSurfaceManager manager, HostServices services, string name)
		{
			// Services go in before BeginLoad so the loader and the designers it creates can
			// already find them.
			DesignSurface surface = manager.CreateDesignSurface();
			IServiceContainer sc = (IServiceContainer)surface.GetService(typeof(IServiceContainer));
			sc.AddService(typeof(INameCreationService), services);
			sc.AddService(typeof(IUIService), services);
			sc.AddService(typeof(ITypeResolutionService), services);
			sc.AddService(typeof(IDesignerEventService), services);
			surface.BeginLoad(new Loader(name));
			IDesignerHost h = (IDesignerHost)surface.GetService(typeof(IDesignerHost));
			// Lets IDesignerEventService.Designers list this host.
			services.Hosts.Add(h);
			// Mono's form designer has no component tray: its selection frames take every selected
			// component for a Control and throw for the others, so they stop following the selection.
			object frames = h.GetService(typeof(DocumentDesigner).Assembly.GetType("System.Windows.Forms.Design.IUISelectionService"));
			((ISelectionService)h.GetService(typeof(ISelectionService))).SelectionChanged -= (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), frames, "OnSelectionChanged");
			return surface;
		}

		ISelectionService Selection
		{
			// Looked up on each use, so it always belongs to the current host.
			get { return (ISelectionService)host.GetService(typeof(ISelectionService)); }
		}

		void SelectSurface()
		{
			// host must change before ListComponents and ShowSelection, which both read it.
			DesignSurface surface = (DesignSurface)tabs.SelectedTab.Tag;
			manager.ActiveDesignSurface = surface;
			host = services.Active = (IDesignerHost)surface.GetService(typeof(IDesignerHost));
			ListComponents();
			ShowSelection();
		}

		// Adds a toolbox component to the current form the way a toolbox drop does. Mono's
		// CreateComponents(host) leaves out the designers' InitializeNewComponent (and its
		// CreateComponents(host, values) casts every component to Component), so it is called here.
		internal static IComponent[] Add(IDesignerHost host, Type type)
		{
			IComponent[] created = new ToolboxItem(type).CreateComponents(host);
			foreach (IComponent c in created)
				((IComponentInitializer)host.GetDesigner(c)).InitializeNewComponent(null);
			return created;
		}

		void Add(Type type)
		{
			try
			{
				// Selecting the new components raises the selection event, which refreshes the
				// grid, list and verbs.
				Selection.SetSelectedComponents(Add(host, type));
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, type.Name);
			}
		}

		void ListComponents()
		{
			// Rebuilds listed from the container and shows each site name at the same index;
			// IndexOf gives -1 when the primary selection is not listed, which clears the list's
			// selection.
			listed = host.Container.Components.Cast<IComponent>().ToArray();
			list.Items.Clear();
			list.Items.AddRange(listed.Select(c => c.Site.Name).ToArray());
			list.SelectedIndex = Array.IndexOf(listed, Selection.PrimarySelection);
		}

		void ShowSelection()
		{
			// Only the primary selection is shown; when it is missing or not a component, the grid
			// and the verb menu are emptied.
			IComponent c = Selection.PrimarySelection as IComponent;
			grid.SelectedObject = c;
			list.SelectedIndex = Array.IndexOf(listed, c);
			verbs.DropDownItems.Clear();
			IDesigner designer = c == null ? null : host.GetDesigner(c);
			if (designer != null)
				foreach (DesignerVerb verb in designer.Verbs)
				{
					// Each menu item's handler captures v, the verb of its own pass.
					DesignerVerb v = verb;
					verbs.DropDownItems.Add(v.Text, null, delegate
					{
						try
						{
							// A throwing verb is reported instead of escaping the click, and the
							// grid is refreshed either way because a verb can change property
							// values.
							v.Invoke();
						}
						catch (Exception ex)
						{
							MessageBox.Show(ex.Message, v.Text);
						}
						grid.Refresh();
					}).Enabled = v.Enabled;
				}
			// Disabled when there is no designer or it offers no verbs.
			verbs.Enabled = verbs.DropDownItems.Count > 0;
		}
	}
}
