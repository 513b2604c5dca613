/*
 * Text helpers for language and settings lines: control-character checks, escape expansion and
 * key-value splitting.
 */
using System;
using System.Text;

namespace Telbetec.Utils {
	static partial class TxtUtil {
		/// <summary>
		/// Any character below a space except tab counts, so text containing CR or LF returns true.
		/// </summary>
		public static bool IsTextBinary(string f_Text) {
			if (f_Text == null) { return false; }
			foreach (char c in f_Text) {
				if (c < ' ' && c != '\t') { return true; }
			}
			return false;
		}

		/// <summary>
		/// \r, \n and \t become control characters. A doubled backslash becomes one and the loop
		/// steps past it, so \\n stays a backslash and n.
		/// </summary>
		public static string FixLang(string fInLangStr) {
			if (string.IsNullOrEmpty(fInLangStr) || !fInLangStr.Contains("\\")) { return fInLangStr; }
			StringBuilder l_FormatedStr = new StringBuilder(fInLangStr);
			for (int l_CharIndex = 0; l_CharIndex < l_FormatedStr.Length - 1; l_CharIndex++) {
				if (l_FormatedStr[l_CharIndex] == '\\') {
					switch (l_FormatedStr[l_CharIndex + 1]) {
						case 's':
							continue;
						case 'r':
							l_FormatedStr.Remove(l_CharIndex, 2).Insert(l_CharIndex, '\r');
							continue;
						case 'n':
							l_FormatedStr.Remove(l_CharIndex, 2).Insert(l_CharIndex, '\n');
							continue;
						case 't':
							l_FormatedStr.Remove(l_CharIndex, 2).Insert(l_CharIndex, '\t');
							continue;
						case '\\':
							break;
						default:
							continue;
					}
					l_FormatedStr.Remove(l_CharIndex + 1, 1);
				}
			}
			return l_FormatedStr.ToString();
		}

		/// <summary>
		/// Splits at the first separator, so a=b=c gives a and b=c. Lines starting with # or ; are
		/// comments, and an empty key or value returns false.
		/// </summary>
		public static bool SplitLine(string f_Line, out string f_Commad, out string f_Argument, char f_SplitChr) {
			if (f_Line == null || f_Line.StartsWith("#") || f_Line.StartsWith(";") || !f_Line.Contains(f_SplitChr.ToString())) {
				f_Commad = null;
				f_Argument = null;
				return false;
			}
			int l_Eqs = f_Line.IndexOf(f_SplitChr);
			f_Commad = l_Eqs > 0 ? f_Line.Substring(0, l_Eqs) : null;
			f_Argument = l_Eqs + 1 < f_Line.Length ? f_Line.Substring(l_Eqs + 1) : null;
			return f_Commad != null && f_Argument != null;
		}
	}
}
