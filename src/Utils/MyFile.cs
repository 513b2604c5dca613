/*
 * Builds the settings file path from the running assembly's location by swapping its extension for
 * "cfg", and wraps it in a disk reader or writer. The path is passed as a root without a trailing
 * backslash, so those objects open it whatever file name is later given.
 */
using System;
using System.Reflection;

namespace Telbetec.Utils
{
	static partial class MyFile
	{
		#region GetAssemblyFileRoot, NewCfgFile

		// get full file path and name of .exe file without the "exe", keeping the dot.
		// e.g.   "c:\Apps\MyProgram.exe" -> "c:\Apps\MyProgram."
		internal static string GetAssemblyFileRoot ()
		{
			var currentAssemblyPath = Assembly.GetExecutingAssembly ().Location;

			if (currentAssemblyPath.EndsWith (".exe", StringComparison.OrdinalIgnoreCase))
				return currentAssemblyPath.Substring (0, currentAssemblyPath.Length - 3);

			if (currentAssemblyPath.EndsWith (".dll", StringComparison.OrdinalIgnoreCase))
				return currentAssemblyPath.Substring (0, currentAssemblyPath.Length - 3);

			// Any other extension is kept and a dot is added, so "x.bin" becomes "x.bin." and then
			// "x.bin.cfg".
			return currentAssemblyPath + ".";
		}

		// create a cfg file object based on current assembly file name.
		// e.g.  in application folder,  "myStuff.exe" -> "myStuff.cfg"
		//       in debugger,            "MyStuff_.dll" -> "MyStuff_.cfg"
		internal static ReadDiskTextFile NewTextCfgFile ()
		{
			return new ReadDiskTextFile (GetAssemblyFileRoot () + "cfg");
		}

		internal static WriteDiskTextFile NewSaveCfgFile ()
		{
			return new WriteDiskTextFile (GetAssemblyFileRoot () + "cfg");
		}

		#endregion GetAssemblyFileRoot, NewCfgFile
	}
}
