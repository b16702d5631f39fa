// Stand-in for the external schema designer program: "remoting" takes the schema the component shared
// and hands it back as saved (no editor window); "register" records its folder as an installer would.
using System;
using System.Runtime.InteropServices;
using System.Threading;
using Microsoft.Win32;

class Program
{
	[DllImport("libKernel32.so", CharSet=CharSet.Unicode)]
	static extern IntPtr CreateFileMappingW(IntPtr hFile, uint attributes, uint protect, uint sizeHigh, uint sizeLow, string name);
	[DllImport("libKernel32.so", CharSet=CharSet.Unicode)]
	static extern IntPtr OpenFileMappingW(uint access, int inherit, string name);
	[DllImport("libKernel32.so")]
	static extern IntPtr MapViewOfFile(IntPtr map, uint access, uint offsetHigh, uint offsetLow, uint bytes);
	[DllImport("libKernel32.so")]
	static extern int UnmapViewOfFile(IntPtr view);
	[DllImport("libKernel32.so")]
	static extern int CloseHandle(IntPtr map);

	// the block names and states of DesignerSharedMemory
	const string Key = "C1DataSchemaDefDesigner";
	const int Missing = 2, Closed = 3;

	static IntPtr Create(string name, uint size)
	{
		return CreateFileMappingW(new IntPtr(-1), 0, 4, 0, size, Key + name);
	}

	static IntPtr View(IntPtr map)
	{
		return MapViewOfFile(map, 0xF001F, 0, 0, 0);
	}

	static string Read(string name, int length)
	{
		IntPtr map = OpenFileMappingW(4, 0, Key + name), view = View(map);
		string s = length < 0 ? Marshal.PtrToStringUni(view) : Marshal.PtrToStringUni(view, length);
		UnmapViewOfFile(view);
		CloseHandle(map);
		return s;
	}

	static int State()
	{
		IntPtr map = OpenFileMappingW(4, 0, Key + "State");
		if (map == IntPtr.Zero)
			return Missing;
		IntPtr view = View(map);
		int state = Marshal.ReadInt32(view);
		UnmapViewOfFile(view);
		CloseHandle(map);
		return state;
	}

	static int Main(string[] args)
	{
		if (args.Length > 0 && args[0] == "register")
		{
			// the folder keeps its trailing '/': the component starts ".../bin/\C1.Data.Designer.exe", whose
			// folder is then still bin, where Mono looks for libKernel32.so
			Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\.NETFramework\AssemblyFolders\C1Studio").SetValue(null, AppDomain.CurrentDomain.BaseDirectory);
			return 0;
		}
		if (args.Length == 0 || args[0] != "remoting")
			return 1;
		// the component name block holds "procName/length"
		string nameAndLength = Read("ComponentName", -1);
		string schema = Read("SchemaFromComponent", int.Parse(nameAndLength.Substring(nameAndLength.LastIndexOf('/') + 1)));

		IntPtr lengthMap = Create("SchemaFromDesignerLength", 4), view = View(lengthMap);
		Marshal.WriteInt32(view, schema.Length);
		UnmapViewOfFile(view);
		// sized and named as DesignerSharedMemory.ReadSchemaText computes
		uint size = (uint)(2 * (schema.Length + 1)) / 65536 * 65536 + 65536;
		IntPtr textMap = Create("SchemaFromDesigner" + size, size);
		view = View(textMap);
		Marshal.Copy((schema + "\0").ToCharArray(), 0, view, schema.Length + 1);
		UnmapViewOfFile(view);

		IntPtr stateMap = Create("State", 64);
		view = View(stateMap);
		Marshal.WriteInt32(view, Closed);
		UnmapViewOfFile(view);
		// the component reads the saved text, then sets Idle (or is gone)
		while (State() == Closed)
			Thread.Sleep(100);
		CloseHandle(stateMap);
		CloseHandle(textMap);
		CloseHandle(lengthMap);
		return 0;
	}
}
