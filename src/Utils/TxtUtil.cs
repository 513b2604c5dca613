/*
 * Splits text into non-empty lines whatever the line ending, and splits a name=value settings
 * line.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Telbetec.Utils
{
	internal static partial class TxtUtil
	{
		// note .Net uses "\r\n" by default
		// for old Macintosh this will be just "\r"

		#region SplitStringToLines

		// split a string to lines REGARDLESS of if lines are separated by "\r" or "\n" or "\r\n"
		internal static string[] SplitStringToLines (string inputString)
		{
			// All endings become "\n": "a\r\n\r\nb\r" turns into "a\n\nb\n", then into the lines a
			// and b.
			inputString = inputString.Replace ("\r\n", "\n");
			inputString = inputString.Replace ('\r', '\n');

			// remove empty lines
			while (inputString.IndexOf ("\n\n", StringComparison.Ordinal) >= 0)
			{
				inputString = inputString.Replace ("\n\n", "\n");
			}

			// remove any trailing empty lines
			while (inputString.EndsWith ("\n", StringComparison.Ordinal))
			{
				inputString = inputString.Substring (0, inputString.Length - 1);
			}

			// Empty input gives one empty string, not an empty array.
			return inputString.Split ('\n');
		}

		#endregion SplitStringToLines

		internal static string SplitCfgStr (ref string cfgLine)
		{
			if (string.IsNullOrEmpty (cfgLine))
				return null;

			if (cfgLine[0] == ';' || cfgLine[0] == '#' || cfgLine[0] == '\'')
				return null;

			var i = cfgLine.IndexOf ('=');
			if (i < 0)
				return null;

			var name = cfgLine.Substring (0, i);
			// Only the first '=' splits: "Refund=2=x" returns "Refund" and leaves "2=x" in
			// cfgLine.
			cfgLine = cfgLine.Remove (0, i + 1);
			return name;
		}
	}
}
