/*
 * Builds paths under the running assembly's directory and hands out the text file wrappers used
 * for data, writing and language files.
 */
using System;
using System.IO;
using System.Reflection;

namespace Telbetec.Utils {
	static partial class MyFile {
		public static string GetAssemblyPath() {
			return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)+'\\';
		}
		public static string GetConfigDirectory() {
			return MyFile.GetAssemblyPath() + "Cfg\\";
		}

		public static IRTFile NewTextDataFile() { return new RDTFile(); }
		public static IWTFile NewWriteTextFile() { return new WDTFile(); }

		public static IRTFile NewLangFile() { return new RDTFile(GetAssemblyFileRoot() + "lang"); }

		/// <summary>
		/// Any failure, such as a missing file, yields null rather than an exception.
		/// </summary>
		public static Stream OpenCfgStream(string f_FileName) {
			try {
				return new FileStream(GetConfigDirectory() + f_FileName, FileMode.Open, FileAccess.Read);
			} catch (Exception) { return null; }
		}
	}
}
