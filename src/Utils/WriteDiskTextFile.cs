/*
 * Writes a text file on disk, either replacing it through OpenFile or adding to its end through
 * AppendToFile, each with the default or a given encoding. The path comes from the optional root
 * given at construction, as for reading, and any failure to open is recorded as CanNotOpenFile.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

namespace Telbetec.Utils
{
	[DebuggerDisplay ("{FileName}, Err: {LastError}")]
	internal sealed class WriteDiskTextFile : AbstractWriteTextFile
	{
		private readonly string rootPath;

		[SuppressMessage ("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "used in debugger")]
		internal string FileName { [DebuggerStepThrough] get; [DebuggerStepThrough] private set; }

		internal WriteDiskTextFile ()
		{ }

		internal WriteDiskTextFile (string rootPath)
		{
			this.rootPath = rootPath;
		}

		/// <summary>
		/// A root ending in a backslash is a folder joined with the file name; any other non-null
		/// root is itself the full path, as with the settings file from MyFile.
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
				// false overwrites any existing file; the append methods pass true to keep its
				// content and write after it.
				dataStream = new System.IO.StreamWriter (GetFilePath (fileName), false);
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
				dataStream = new System.IO.StreamWriter (GetFilePath (fileName), false, encoding);
				return SetLastOk ();
			}
			catch (Exception x)
			{
				return SetLastError (x, FileError.CanNotOpenFile);
			}
		}

		#endregion open

		#region append

		public override bool AppendToFile (string fileName)
		{
			FileName = GetFilePath (fileName);

			try
			{
				dataStream = new System.IO.StreamWriter (GetFilePath (fileName), true);
				return SetLastOk ();
			}
			catch (Exception x)
			{
				return SetLastError (x, FileError.CanNotOpenFile);
			}
		}

		public override bool AppendToFile (string fileName, System.Text.Encoding encoding)
		{
			try
			{
				dataStream = new System.IO.StreamWriter (GetFilePath (fileName), true, encoding);
				return SetLastOk ();
			}
			catch (Exception x)
			{
				return SetLastError (x, FileError.CanNotOpenFile);
			}
		}

		#endregion append

	}
}
