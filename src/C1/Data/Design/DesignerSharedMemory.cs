/*
 * Coordinates a designer session with other processes through named Win32 shared memory blocks
 * backed by the paging file. OpenSession publishes the schema text under one name and a
 * "procName/length" record under another. It keeps both mapping handles open until ReleaseSession
 * closes them. While the record's name exists, IsAnotherInstanceRunning reports true and
 * OpenSession refuses to start. SaveState and LoadState pass one DesignerState integer through a
 * separate static block, and ReadSchemaText reads a length from one block, then opens a block
 * whose name ends in a size derived from that length.
 */
using System;
using System.Runtime.InteropServices;
using System.Globalization;
using System.Security.Permissions;
using Microsoft.Win32.SafeHandles;

namespace C1.Data.Design
{
	internal class DesignerSharedMemory
	{
		[DllImport("Kernel32.dll", EntryPoint="CreateFileMappingW")]
		private static extern IntPtr CreateFileMapping(IntPtr hFile,
			uint lpFileMappingAttributes, uint flProtect, uint dwMaximumSizeHigh,
			uint dwMaximumSizeLow, IntPtr lpName);

		[DllImport("Kernel32.dll", EntryPoint="OpenFileMappingW")]
		private static extern IntPtr OpenFileMapping(uint dwDesiredAccess,
			int bInheritHandle, IntPtr lpName);

		[DllImport("Kernel32.dll", EntryPoint="MapViewOfFile")]
		private static extern IntPtr MapViewOfFile(IntPtr hFileMappingObject, uint dwDesiredAccess,
			uint dwFileOffsetHigh, uint dwFileOffsetLow, uint dwNumberOfBytesToMap);

		[DllImport("Kernel32.dll", EntryPoint="UnmapViewOfFile")]
		private static extern int UnmapViewOfFile(IntPtr lpBaseAddress);

		[DllImport("Kernel32.dll", EntryPoint="CloseHandle")]
		private static extern int CloseHandle(IntPtr hObject);

		[DllImport("Kernel32.dll", EntryPoint="lstrcpynW")]
		private static extern IntPtr lstrcpynW(IntPtr lpString1, IntPtr lpString2, int iMaxLength);

		/// <summary>
		/// Handle to the mapping that holds the schema text written by OpenSession; it stays open
		/// so the named block outlives that call, and ReleaseSession resets it to zero.
		/// </summary>
		private IntPtr fileSchemaDefinitionMap = IntPtr.Zero;
		/// <summary>
		/// Handle to the mapping holding the "procName/length" record; IsAnotherInstanceRunning
		/// detects this block's name, so the handle must stay open for the whole session.
		/// </summary>
		private IntPtr ourProcessNameMap = IntPtr.Zero;
		/// <summary>
		/// Static because SaveState is static; it holds the first state mapping handle for the rest
		/// of the process's life.
		/// </summary>
		private static IntPtr stateMap = IntPtr.Zero;

		//***************************************************
		// constants that we use
		//***************************************************

		// win32 constants
		internal static readonly IntPtr INVALID_HANDLE_VALUE = new IntPtr(-1);
		internal const uint PAGE_READWRITE = 0x04;
		/// <summary>
		/// Equals the Win32 FILE_MAP_ALL_ACCESS value: the required standard rights combined with
		/// every section-specific access bit, giving read and write views.
		/// </summary>
		internal const uint FILE_MAP_ALL_ACCESS = 0x000F0000 | 0x0010 | 0x0008 | 0x0004 | 0x0002 | 0x0001;
		internal const uint FILE_MAP_READ = 0x0004;

		/// <summary>
		/// Unit to which ReadSchemaText rounds the schema byte size when it builds the name of the
		/// block to open.
		/// </summary>
		internal const uint AllocationGranularity = 65536;

		// application-defined strings for FileMapping
		internal const string SchemaFromDesignerKey = "C1DataSchemaDefDesignerSchemaFromDesigner";
		internal const string SchemaFromDesignerLengthKey = "C1DataSchemaDefDesignerSchemaFromDesignerLength";
		internal const string SchemaFromComponentKey = "C1DataSchemaDefDesignerSchemaFromComponent";

		// These are the possible states of the component
		internal enum DesignerState
		{
			Idle,
			Active,
			/// <summary>
			/// LoadState returns Missing when no state block exists.
			/// </summary>
			Missing,
			Closed
		}

		// application-defined strings for FileMapping
		internal const string ComponentNameKey = "C1DataSchemaDefDesignerComponentName";
		internal const string StateKey = "C1DataSchemaDefDesignerState";

		internal DesignerSharedMemory()
		{
		}

		/// <summary>
		/// Opens the block by name only to test whether it exists. A non-zero handle means some
		/// process still holds it open, and the handle is closed at once so this check does not
		/// itself keep the block alive.
		/// </summary>
		internal static bool IsAnotherInstanceRunning()
		{
			// The BSTR serves as a null-terminated UTF-16 name for the wide-character entry point
			// and is freed as soon as the call returns.
			IntPtr fileMapComponentNameNameBSTR = Marshal.StringToBSTR(ComponentNameKey);

			// see if we already have a DataDesigner open
			IntPtr fileMapComponentNameNamePtr = OpenFileMapping(FILE_MAP_READ, 0, fileMapComponentNameNameBSTR);

			Marshal.FreeBSTR(fileMapComponentNameNameBSTR);

			if (fileMapComponentNameNamePtr != IntPtr.Zero)
			{
				CloseHandle(fileMapComponentNameNamePtr);
				return true;
			}

			return false;
		}

		/// <summary>
		/// Stores the state as one 32-bit integer at the start of a 64-byte block.
		/// CreateFileMapping returns the existing block when the name is already in use, so
		/// repeated calls overwrite the same value.
		/// </summary>
		internal static void SaveState(DesignerState fileMapValue)
		{
			int[] newState = new int[1];
			newState[0] = (int)fileMapValue;

			// create mapped file
			IntPtr fileMapStreamValueName = Marshal.StringToBSTR(StateKey);

			// Passing INVALID_HANDLE_VALUE as the file handle requests memory backed by the paging
			// file rather than by a disk file.
			IntPtr fileMapFileHandleValue = CreateFileMapping(
				INVALID_HANDLE_VALUE,
				0,
				PAGE_READWRITE,
				0, 64,
				fileMapStreamValueName);

			Marshal.FreeBSTR(fileMapStreamValueName);


			// create moniker to shared memory block
			IntPtr fileMapStreamValue = MapViewOfFile(fileMapFileHandleValue, FILE_MAP_ALL_ACCESS,
				0, 0, 0);

			// Copy our value into shared memory
			Marshal.Copy(newState, 0, fileMapStreamValue, 1);

			// The first mapping handle is left open; that keeps the named block, and the saved
			// state, alive for other processes. Later handles to the same block are closed.
			UnmapViewOfFile(fileMapStreamValue);
			if (stateMap == IntPtr.Zero)
				stateMap = fileMapFileHandleValue;
			else
				CloseHandle(fileMapFileHandleValue);
		}

		/// <summary>
		/// The result starts as Missing, so callers see Missing rather than Idle when no state
		/// block is open anywhere; otherwise the stored integer is cast back to DesignerState.
		/// </summary>
		internal static DesignerState LoadState()
		{
			int [] returnValue = new int[1];
			returnValue[0] = (int) DesignerState.Missing;

			IntPtr fileMapStreamValueName = Marshal.StringToBSTR(StateKey);

			IntPtr mapFileHandleValue = OpenFileMapping(
				FILE_MAP_ALL_ACCESS,
				0,
				fileMapStreamValueName);

			Marshal.FreeBSTR(fileMapStreamValueName);

			if (mapFileHandleValue != IntPtr.Zero)
			{
				returnValue[0] = 0;

				IntPtr currentValuePtr = MapViewOfFile(mapFileHandleValue, FILE_MAP_ALL_ACCESS,
					0, 0, 0);

				Marshal.Copy(currentValuePtr, returnValue, 0, 1);

				UnmapViewOfFile(currentValuePtr);

				CloseHandle(mapFileHandleValue);
			}

			return (DesignerState) returnValue[0];
		}

		/// <summary>
		/// Returns an empty string when the length block is absent or holds zero, or when the sized
		/// schema block cannot be opened or mapped.
		/// </summary>
		internal static string ReadSchemaText()
		{
			string returnValue = "";
			int schemaSize = 0;

			// find out how big our file every was
			IntPtr ourFileMapFromDesignerSchemaLengthName = Marshal.StringToBSTR(SchemaFromDesignerLengthKey);

			IntPtr fileMapFromDesignerSchemaLengthNamePtr = OpenFileMapping(
				FILE_MAP_ALL_ACCESS,
				0,
				ourFileMapFromDesignerSchemaLengthName);

			Marshal.FreeBSTR(ourFileMapFromDesignerSchemaLengthName);

			if (fileMapFromDesignerSchemaLengthNamePtr != IntPtr.Zero)
			{
				// yep,  open it up and read the length of the
				// length of the schemafile we are about to read

				IntPtr ourFileSchemaFromDesignerLengthViewOfFile = MapViewOfFile(fileMapFromDesignerSchemaLengthNamePtr, FILE_MAP_ALL_ACCESS,
					0, 0, 0);

				if (ourFileSchemaFromDesignerLengthViewOfFile != IntPtr.Zero)
				{
					int [] returnValue1 = new int[1];

					Marshal.Copy(ourFileSchemaFromDesignerLengthViewOfFile, returnValue1, 0, 1);

					schemaSize = returnValue1[0];

					UnmapViewOfFile(ourFileSchemaFromDesignerLengthViewOfFile);
				}

				CloseHandle(fileMapFromDesignerSchemaLengthNamePtr);
				
			}

			if (schemaSize != 0)
			{
				// compute the size the mapping file
				// was created with
				uint newFileSchemaSize = (uint)(sizeof(Char) * (schemaSize + 1));
				// Rounds the byte size down to a 64 KB multiple, then adds one more block, so even
				// an exact multiple gains a block. For example, 1000 characters give 2 * 1001 =
				// 2002 bytes, which becomes 0 and then 65536. 32767 characters give 65536 bytes,
				// which becomes 131072.
				newFileSchemaSize /= AllocationGranularity;
				newFileSchemaSize *= AllocationGranularity;
				newFileSchemaSize += AllocationGranularity;

				// Invariant culture keeps the digits in the block name identical whatever the
				// locale of the reading or writing process.
				IntPtr fileMapFromDesignerSchemaName = Marshal.StringToBSTR(SchemaFromDesignerKey + newFileSchemaSize.ToString(CultureInfo.InvariantCulture));

				IntPtr fileMapFromDesignerSchemaNamePtr = OpenFileMapping(
					FILE_MAP_ALL_ACCESS,
					0,
					fileMapFromDesignerSchemaName);

				Marshal.FreeBSTR(fileMapFromDesignerSchemaName);

				if (fileMapFromDesignerSchemaNamePtr != IntPtr.Zero)
				{
					IntPtr fileSchemaViewOfFile = MapViewOfFile(fileMapFromDesignerSchemaNamePtr, FILE_MAP_ALL_ACCESS,
						0, 0, 0);

					if (fileSchemaViewOfFile != IntPtr.Zero)
					{
						// Reads exactly schemaSize UTF-16 characters, so the terminator and any
						// padding after the text are left out of the result.
						returnValue = Marshal.PtrToStringUni(fileSchemaViewOfFile, schemaSize);

						UnmapViewOfFile(fileSchemaViewOfFile);
					}

					CloseHandle(fileMapFromDesignerSchemaNamePtr);
				}
			}

			return returnValue;
		}

		/// <summary>
		/// Returns false without creating anything if the component-name block already exists.
		/// Otherwise it creates both named blocks and leaves their handles in the instance fields,
		/// so every successful call must be paired with ReleaseSession. procName must not be null
		/// because its Length is read; a null schema is stored as empty text.
		/// </summary>
		internal bool OpenSession(string procName, string fileSchemaDefinition)
		{
			if (fileSchemaDefinition == null)
				fileSchemaDefinition = "";

			if (IsAnotherInstanceRunning())
				return false;


			IntPtr fileMapNameBSTR = Marshal.StringToBSTR(SchemaFromComponentKey);

			// Sized for the UTF-16 text plus its terminator; a 10-character schema needs 2 * 11 =
			// 22 bytes.
			fileSchemaDefinitionMap =
				CreateFileMapping(
				INVALID_HANDLE_VALUE,
				0,
				PAGE_READWRITE,
				0, (uint)(sizeof(Char) * (fileSchemaDefinition.Length + 1)),
				fileMapNameBSTR);

			Marshal.FreeBSTR(fileMapNameBSTR);

			IntPtr schemaDefinitionMap = MapViewOfFile(fileSchemaDefinitionMap, FILE_MAP_ALL_ACCESS,
				0, 0, 0);

			IntPtr fileSchemaDefinitionBSTR = Marshal.StringToBSTR(fileSchemaDefinition);

			// Copies at most Length + 1 characters: the whole text followed by a null terminator,
			// which exactly fills the block.
			lstrcpynW(schemaDefinitionMap, fileSchemaDefinitionBSTR, fileSchemaDefinition.Length + 1);

			Marshal.FreeBSTR(fileSchemaDefinitionBSTR);

			UnmapViewOfFile(schemaDefinitionMap);

			fileMapNameBSTR = Marshal.StringToBSTR(ComponentNameKey);

			// need to store process name, so we know which components
			// in a shared environment belongs to that process
			ourProcessNameMap =
				CreateFileMapping(
				INVALID_HANDLE_VALUE,
				0,
				PAGE_READWRITE,
				0, (uint)(sizeof(Char) * (procName.Length + 64)),
				fileMapNameBSTR);

			Marshal.FreeBSTR(fileMapNameBSTR);

			IntPtr ourProcessNameMapPtr = MapViewOfFile(ourProcessNameMap, FILE_MAP_ALL_ACCESS,
				0, 0, 0);

			// The record reads procName/length, for example "proc/120" for a 120-character schema;
			// the 64 spare characters in the block size leave room for the slash, the digits and
			// the terminator.
			string schemaDefinitionAndLength = procName + "/" + fileSchemaDefinition.Length.ToString(CultureInfo.InvariantCulture);
			IntPtr schemaDefinitionAndLengthPtr = Marshal.StringToBSTR(schemaDefinitionAndLength);

			lstrcpynW(ourProcessNameMapPtr, schemaDefinitionAndLengthPtr, schemaDefinitionAndLength.Length+1);

			Marshal.FreeBSTR(schemaDefinitionAndLengthPtr);

			UnmapViewOfFile(ourProcessNameMapPtr);

			return true;
		}

		/// <summary>
		/// Closes both session handles and zeroes the fields, so a second call, or a call without a
		/// successful OpenSession, closes nothing more. Once the last handle to the component-name
		/// block is closed, Windows frees it and IsAnotherInstanceRunning returns false again.
		/// </summary>
		internal void ReleaseSession()
		{
			if (fileSchemaDefinitionMap != IntPtr.Zero)
				CloseHandle(fileSchemaDefinitionMap);

			fileSchemaDefinitionMap = IntPtr.Zero;

			if (ourProcessNameMap != IntPtr.Zero)
				CloseHandle(ourProcessNameMap);

			ourProcessNameMap = IntPtr.Zero;
		}



	}
}
