/*
 * Orders serial port names so COM ports sort by number, with COM2 before COM10, and other names
 * ordinally ignoring case.
 */
using System;
using System.Collections.Generic;
using System.Globalization;


namespace Telbetec.Utils
{
	internal sealed class ComComparer : IComparer<string>
	{
		#region IComparer<string> Members

		[System.Diagnostics.CodeAnalysis.SuppressMessage ("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "Don't be overly protective")]
		public int Compare (string x, string y)
		{
			if (x.StartsWith ("COM", StringComparison.OrdinalIgnoreCase) && y.StartsWith ("COM", StringComparison.OrdinalIgnoreCase))
			{
				int xval;
				int yval;
				// Numeric order applies only if the text after the first three characters of both
				// names is all digits; "COM3" against "COM3A" falls back to text order.
				if (int.TryParse (x.Substring (3), NumberStyles.None, CultureInfo.InvariantCulture, out xval) &&
					int.TryParse (y.Substring (3), NumberStyles.None, CultureInfo.InvariantCulture, out yval))
				{
					return xval - yval;
				}
			}

			return string.Compare (x, y, StringComparison.OrdinalIgnoreCase);
		}

		#endregion IComparer<string> Members
	}
}
