/*
 * Base for text writers: a subclass opens the protected StreamWriter, either overwriting or
 * appending, and these methods write to it and close it. Each returns success as a bool and turns
 * exceptions into a FileError through SetLastError. Buffered text reaches the file only once Close
 * runs.
 */
using System;

namespace Telbetec.Utils
{
	internal abstract class AbstractWriteTextFile : AbstractRootFile
	{
		protected System.IO.StreamWriter dataStream;

		public override bool Close ()
		{
			try
			{
				dataStream.Close ();
				return SetLastOk ();
			}
			catch (Exception x)
			{
				return SetLastError (x, FileError.CloseFileError);
			}
		}

		#region write

		public virtual bool Write (params string[] text)
		{
			// A null array writes nothing and counts as success.
			if (text == null)
				return true;

			try
			{
				foreach (var t in text)
				{
					dataStream.Write (t);
				}
				return true;
			}
			catch (Exception x)
			{
				return SetLastError (x, FileError.WriteFailed);
			}
		}

		public virtual bool WriteToLine (params string[] values)
		{
			// If writing the values fails, the line break is skipped and the recorded error
			// stands.
			if (!Write (values))
				return false;

			try
			{
				dataStream.WriteLine ();
				return true;
			}
			catch (Exception x)
			{
				return SetLastError (x, FileError.WriteFailed);
			}
		}

		public virtual bool WriteLines (params string[] lines)
		{
			if (lines == null)
				return true;

			try
			{
				foreach (var oneLine in lines)
				{
					dataStream.WriteLine (oneLine);
				}
				return true;                
			}
			catch (Exception x)
			{
				return SetLastError (x, FileError.WriteFailed);
			}
		}

		#endregion write

		#region append

		public abstract bool AppendToFile (string fileName);

		public abstract bool AppendToFile (string fileName, System.Text.Encoding encoding);

		public virtual bool AppendToFile (string fileName, string encoding)
		{
			// A null encoding name falls back to the overload that uses the writer's default
			// encoding.
			if (encoding == null)
				return AppendToFile (fileName);

			return AppendToFile (fileName, System.Text.Encoding.GetEncoding (encoding));
		}

		#endregion append
	}
}
