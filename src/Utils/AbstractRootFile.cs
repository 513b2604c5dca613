/*
 * Root of the text file classes: a subclass opens and closes its stream, and the outcome of the
 * last operation is kept as a FileError with the exception behind it. Disposing closes the file.
 */
using System;

namespace Telbetec.Utils
{
	internal abstract class AbstractRootFile : IDisposable
	{
		public abstract bool OpenFile (string fileName);

		public abstract bool OpenFile (string fileName, System.Text.Encoding encoding);

		public abstract bool Close ();

		internal FileError LastError { get; private set; }

		internal Exception LastException { get; private set; }

		protected bool SetLastOk ()
		{
			LastError = FileError.Ok;
			LastException = null;
			return true;
		}

		protected bool SetLastError (Exception exception, FileError error)
		{
			LastError = error;
			LastException = exception;
			return error == FileError.Ok;
		}

		public void Dispose ()
		{
			Close ();
		}
	}
}
