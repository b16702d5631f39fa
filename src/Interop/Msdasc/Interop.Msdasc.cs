/*
 * Declares late-bound COM interfaces for the OLE DB Data Links service and an ADO connection. Each
 * interface names its creatable coclass, so `new` on the interface creates the COM object. Calls
 * go through IDispatch using the DispId values, so those values must match the type library.
 */
namespace Interop.Msdasc
{
	[System.Runtime.InteropServices.ComImport]
	[System.Runtime.InteropServices.CoClassAttribute(typeof(ConnectionClass))]
	[System.Runtime.InteropServices.TypeLibType((System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable | System.Runtime.InteropServices.TypeLibTypeFlags.FDual))]
	[System.Runtime.InteropServices.Guid("00000550-0000-0010-8000-00AA006D2EA4")]
	[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
	public interface IConnection
	{
		string ConnectionString
		{
			[System.Runtime.InteropServices.DispId(0)]
			get;
			[System.Runtime.InteropServices.DispId(0)]
			set;
		}
	}
	[System.Runtime.InteropServices.ComImport]
	[System.Runtime.InteropServices.CoClassAttribute(typeof(DataLinksClass))]
	[System.Runtime.InteropServices.TypeLibType((System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable | System.Runtime.InteropServices.TypeLibTypeFlags.FDual))]
	[System.Runtime.InteropServices.Guid("2206CCB2-19C1-11D1-89E0-00C04FD7A829")]
	[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
	public interface IDataSourceLocator
	{
		/// <summary>
		/// The window handle that owns the dialogs shown by PromptNew and PromptEdit.
		/// </summary>
		int HWnd
		{
			[System.Runtime.InteropServices.DispId(1610743808)]
			get;
			[System.Runtime.InteropServices.DispId(1610743808)]
			set;
		}

		[System.Runtime.InteropServices.DispId(1610743810)]
		object PromptNew();
		[System.Runtime.InteropServices.DispId(1610743811)]
		bool PromptEdit([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]ref object ppAdoConnection);
	}
}
