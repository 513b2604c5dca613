/*
 * Reads a text file from disk, resolving its path from the optional root given at construction. On
 * success the stream is ready for the base class read methods; on failure the error is recorded as
 * CanNotOpenFile.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

namespace Telbetec.Utils
{
	[DebuggerDisplay ("{FileName}, Err: {LastError}")]
	internal sealed class ReadDiskTextFile : AbstractReadTextFile
	{
		private readonly string rootPath;

		[SuppressMessage ("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "used in debugger")]
		internal string FileName { [DebuggerStepThrough] get; [DebuggerStepThrough] private set; }

		internal ReadDiskTextFile ()
		{ }

		internal ReadDiskTextFile (string rootPath)
		{
			this.rootPath = rootPath;
		}

		/// <summary>
		/// With no root, the file name is used as is. A root ending in a backslash is a folder, so
		/// "C:\Data\" plus "a.txt" gives "C:\Data\a.txt". Any other root is the full path, and the
		/// file name is ignored.
		/// </summary>
		private string GetFilePath (string fileName)
		{
			if (rootPath == null)
				return fileName;

			if (rootPath.EndsWith ("\\", StringComparison.Ordinal))
				return rootPath + fileName;

			return rootPath;
		}

		#region open

		public override bool OpenFile (string fileName)
		{
			FileName = GetFilePath (fileName);

			try
			{
				dataStream = new System.IO.StreamReader (GetFilePath (fileName));
				return SetLastOk ();
			}
			catch (Exception x)
			{
				return SetLastError (x, FileError.CanNotOpenFile);
			}
		}

		public override bool OpenFile (string fileName, System.Text.Encoding encoding)
		{
			try
			{
				dataStream = new System.IO.StreamReader (GetFilePath (fileName), encoding);
				return SetLastOk ();
			}
			catch (Exception x)
			{
				return SetLastError (x, FileError.CanNotOpenFile);
			}
		}

		#endregion open
	}
}
