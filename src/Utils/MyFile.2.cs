using System;
using System.IO;
using System.Reflection;

namespace Telbetec.Utils {
	static class MyFile {
		public static string GetAssemblyFileRoot() {
			string l_AssembblyFile = Assembly.GetExecutingAssembly().Location;
			if (l_AssembblyFile.EndsWith(".exe", StringComparison.InvariantCultureIgnoreCase)) {
				return l_AssembblyFile.Substring(0, l_AssembblyFile.Length - 3);
			}
			if (l_AssembblyFile.EndsWith(".dll", StringComparison.InvariantCultureIgnoreCase)) {
				return l_AssembblyFile.Substring(0, l_AssembblyFile.Length - 3);
			}
			return l_AssembblyFile+'.';
		}

		public static string GetAssemblyPath() {
			string l_AssembblyFile = Assembly.GetExecutingAssembly().Location;
			return Path.GetDirectoryName(l_AssembblyFile)+'\\';
		}
		public static string GetConfigDirectory() {
			return MyFile.GetAssemblyPath() + "Cfg\\";
		}

		public static IRTFile NewTextDataFile() { return new RDTFile(); }
		public static IWTFile NewWriteTextFile() { return new WDTFile(); }

		public static IRTFile NewTextCfgFile() { return new RDTFile(GetAssemblyFileRoot() + "cfg"); }
		public static IWTFile NewSaveCfgFile() { return new WDTFile(GetAssemblyFileRoot() + "cfg"); }

		public static IRTFile NewLangFile() { return new RDTFile(GetAssemblyFileRoot() + "lang"); }

		public static Stream OpenCfgStream(string f_FileName) {
			try {
				return new FileStream(GetConfigDirectory() + f_FileName, FileMode.Open, FileAccess.Read);
			} catch (Exception) { return null; }
		}
	}
}
