/*
 * Lists runtime versions: the running one plus each sibling folder of the runtime folder whose
 * name, after its first character, parses as a version with at least three parts. Each appears
 * once, sorted ascending, and both properties rebuild the list on every read.
 */
using System;
using System.Collections;
using System.IO;
using System.Runtime.InteropServices;

namespace C1.Data.Design
{
	/// <summary>
	/// Runtime versions found as vN.N.NNNNN folders beside the running runtime's folder, plus the
	/// running one.
	/// </summary>
	internal static class ClrServices
	{
		static ArrayList Versions()
		{
			ArrayList list = new ArrayList();
			list.Add(new Version(RuntimeEnvironment.GetSystemVersion().TrimStart('v')));
			string root = Path.GetDirectoryName(RuntimeEnvironment.GetRuntimeDirectory().TrimEnd(Path.DirectorySeparatorChar));
			foreach (string dir in Directory.GetDirectories(root, "v*"))
			{
				Version v;
				// "v4.0.30319" gives Build 30319 and counts; "v4.0" gives Build -1 and is skipped.
				if (Version.TryParse(Path.GetFileName(dir).Substring(1), out v) && v.Build >= 0 && !list.Contains(v))
					list.Add(v);
			}
			list.Sort();
			return list;
		}

		internal static string NewestRuntimeVersion
		{
			get
			{
				ArrayList list = Versions();
				// The list always holds the running version, so the last entry, the highest,
				// exists.
				return list[list.Count - 1].ToString();
			}
		}

		internal static int InstalledRuntimesCount
		{
			get { return Versions().Count; }
		}
	}
}
