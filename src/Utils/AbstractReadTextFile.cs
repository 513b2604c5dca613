/*
 * Base for text readers: a subclass opens the protected StreamReader, and these methods read from
 * it and close it, returning success as a bool and recording failures through SetLastError with a
 * FileError code instead of throwing.
 */
using System;

namespace Telbetec.Utils
{
	internal abstract class AbstractReadTextFile : AbstractRootFile
	{
		protected System.IO.StreamReader dataStream;

		#region close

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

		#endregion close

		#region read

		public virtual bool ReadLine (out string line)
		{
			try
			{
				line = dataStream.ReadLine ();

				// A null line means end of stream, so false here can mean plain end of file rather
				// than an error.
				return line != null;
			}
			catch (Exception x)
			{
				line = null;
				return SetLastError (x, FileError.ReadFailed);
			}
		}

		public virtual bool ReadToEnd (out string data)
		{
			try
			{
				data = dataStream.ReadToEnd ();
				return data != null;
			}
			catch (Exception x)
			{
				data = null;
				return SetLastError (x, FileError.ReadFailed);
			}
		}

		public virtual bool ReadWholeArray (out string[] lines)
		{
			string data;
			// A failed ReadToEnd has already recorded its error, so only the output is cleared
			// here.
			if (!ReadToEnd (out data))
			{
				lines = null;
				return false;
			}

			try
			{
				lines = TxtUtil.SplitStringToLines (data);
				return true;
			}
			catch (Exception x)
			{
				lines = null;
				return SetLastError (x, FileError.ReadFailed);
			}
		}

		#endregion read
	}
}
