/*
 * Reads and writes text files through wrappers that report failure as a bool return, keeping the
 * last error code and exception on the object instead of throwing. ARootFile holds that error
 * state. ARTFile and AWTFile read from or write to a stream field that OpenFile or AppendToFile
 * must fill first. RDTFile and WDTFile resolve the path against an optional root and open that
 * stream. Callers open, read or write, then Close or Dispose.
 */
using System;
using System.Text;
using System.IO;

namespace Telbetec.Utils {
	/// <summary>
	/// The low twelve bits (the ErrorType mask) hold the specific error and the higher bits a file
	/// category. A code whose low bits are zero, such as DataFileError (0x1000) or ArchiveFileError
	/// (0x2000), is stored as Ok by ARootFile.
	/// </summary>
	enum eFileErrors {
		Ok = 0,
		CanNotOpenFile,
		CloseFileError,
		FileNotFound,
		AccessDenied,
		FileNotOppened,
		ReadFailed,
		WriteFailed,

		ErrorType = 0xFFF,

		DataFileError = 0x1000,

		ArchiveFileError = 0x2000,

		//Config Files
		IncorrectConfigFileContent = 0x2101,
		NotSupportedConfigFileVersion,
		CorruptedConfigFile,
		CorruptedConfigFileHeader,
		CorruptedConfigFileData,

		//DSD Files
		MissingDataDefinitionFile = 0x2201,
		CorruptedDataDefinitionFile,
		OldDataDefinitionVersion,
		NotSupportedDataDefinitionVersion,
	}

	interface ITextFile : IDisposable {
		bool OpenFile(string f_FileName);
		bool OpenFile(string f_FileName, Encoding f_Encoding);
		bool OpenFile(string f_FileName, string f_Encoding);
		bool Close();
		eFileErrors LastError { get; }
		Exception LastExeption { get; }
	}

	interface IRTFile : ITextFile
	{
		bool ReadLine(out string f_Line);
		bool ReadToEnd(out string f_Data);
		bool ReadWholeArray(out string[] f_DataLines);
	}
	interface IWTFile : ITextFile
	{
		bool AppendToFile(string f_FileName);
		bool AppendToFile(string f_FileName, Encoding f_Encoding);
		bool AppendToFile(string f_FileName, string f_Encoding);
		bool Write(params string[] f_Text);
		bool WriteToLine(params string[] f_Text);
		bool WriteLines(params string[] f_Lines);
	}

	/// <summary>
	/// Error state shared by readers and writers. Failures go through SetLastError, but only open
	/// and close reset it with SetLastOk, so a successful read or write leaves an earlier error in
	/// place.
	/// </summary>
	abstract class ARootFile : ITextFile {
		abstract public bool OpenFile(string f_FileName);
		abstract public bool OpenFile(string f_FileName, Encoding f_Encoding);
		abstract public bool Close();

		public eFileErrors LastError { get; private set; }
		public Exception LastExeption { get; private set; }

		protected ARootFile() {
			LastError = eFileErrors.Ok;
		}

		/// <summary>
		/// Masks with ErrorType: CorruptedConfigFile (0x2103) keeps 0x103, which is nonzero, so it
		/// is stored unchanged, while a bare category like 0x2000 gives 0 and is stored as Ok.
		/// </summary>
		static private eFileErrors SFixLastError(eFileErrors f_ErrorType) {
			if ((f_ErrorType & eFileErrors.ErrorType) == 0) {
				return eFileErrors.Ok;
			}
			return f_ErrorType;
		}

		/// <summary>
		/// Returns false for any real error, so catch blocks can return its result directly; a
		/// category-only code makes it return true.
		/// </summary>
		virtual protected bool SetLastError(Exception exept, eFileErrors f_ErrorType) {
			LastExeption = exept;
			LastError = SFixLastError(f_ErrorType);
			return LastError == eFileErrors.Ok;
		}

		virtual protected bool SetLastOk() {
			LastExeption = null;
			LastError = eFileErrors.Ok;
			return true;
		}

		/// <summary>
		/// A null name uses the overload without an encoding. Otherwise Encoding.GetEncoding
		/// resolves the name, and it throws for an unknown name outside any try block here.
		/// </summary>
		virtual public bool OpenFile(string f_FileName, string f_Encoding) {
			return f_Encoding == null ? OpenFile(f_FileName) : OpenFile(f_FileName, Encoding.GetEncoding(f_Encoding));
		}

		/// <summary>
		/// The Close result is discarded, so a failed close on dispose shows only in LastError.
		/// </summary>
		public virtual void Dispose() {
			this.Close();
		}
	}

	abstract class ARTFile : ARootFile, IRTFile {
		protected StreamReader m_DataStream;

		/// <summary>
		/// If no file was opened, m_DataStream is null and the exception is reported as
		/// CloseFileError.
		/// </summary>
		public override bool Close() {
			try {
				m_DataStream.Close();
			} catch (Exception exept) {
				return SetLastError(exept, eFileErrors.CloseFileError);
			}
			return SetLastOk();
		}

		#region IRTextFile Members

		/// <summary>
		/// Returns false both at end of stream (null line, LastError left as it was) and on a read
		/// failure (ReadFailed), so check LastError to tell them apart.
		/// </summary>
		virtual public bool ReadLine(out string f_Line) {
			f_Line = null;
			try {
				f_Line = m_DataStream.ReadLine();
			} catch (Exception exept) {
				return SetLastError(exept, eFileErrors.ReadFailed);
			}
			return f_Line != null;
		}

		/// <summary>
		/// At end of stream ReadToEnd yields an empty string, not null, so this returns true with
		/// an empty result.
		/// </summary>
		virtual public bool ReadToEnd(out string f_Data) {
			f_Data = null;
			try {
				f_Data = m_DataStream.ReadToEnd();
			} catch (Exception exept) {
				return SetLastError(exept, eFileErrors.ReadFailed);
			}
			return f_Data != null;
		}

		/// <summary>
		/// A read failure is already recorded by ReadToEnd, so this only returns false.
		/// </summary>
		virtual public bool ReadWholeArray(out string[] f_DataLines) {
			f_DataLines = null;
			string l_Data;
			if (!ReadToEnd(out l_Data)) {
				return false;
			}
			try {
				f_DataLines = TxtUtil.SplitStringToLines(l_Data);
			} catch (Exception exept) {
				return SetLastError(exept, eFileErrors.ReadFailed);
			}
			return true;
		}

		#endregion
	}

	abstract class AWTFile : ARootFile, IWTFile {
		protected StreamWriter m_DataStream;

		public abstract bool AppendToFile(string f_FileName);
		public abstract bool AppendToFile(string f_FileName, Encoding f_Encoding);

		public virtual bool AppendToFile(string f_FileName, string f_Encoding) {
			return f_Encoding == null ? AppendToFile(f_FileName) : AppendToFile(f_FileName, Encoding.GetEncoding(f_Encoding));
		}

		public override bool Close() {
			try {
				m_DataStream.Close();
			} catch (Exception exept) {
				return SetLastError(exept, eFileErrors.CloseFileError);
			}
			return SetLastOk();
		}
		/// <summary>
		/// A null array writes nothing and succeeds. Strings are written in order, so an exception
		/// partway through leaves the earlier ones in the stream.
		/// </summary>
		public virtual bool Write(params string[] f_Text) {
			if (f_Text == null) { return true; }
			try {
				foreach (string l_Text in f_Text) {
					m_DataStream.Write(l_Text);
				}
			} catch (Exception exept) {
				return SetLastError(exept, eFileErrors.WriteFailed);
			}
			return true;
		}

		/// <summary>
		/// If Write fails, no line terminator is written.
		/// </summary>
		public virtual bool WriteToLine(params string[] f_Text) {
			if (!Write(f_Text)) { return false; }
			try {
				m_DataStream.WriteLine();
			} catch (Exception exept) {
				return SetLastError(exept, eFileErrors.WriteFailed);
			}
			return true;
		}

		/// <summary>
		/// Each element gets its own terminator, and a null element writes just the terminator.
		/// </summary>
		public virtual bool WriteLines(params string[] f_Lines) {
			if (f_Lines == null) { return true; }
			try {
				foreach (string l_Text in f_Lines) {
					m_DataStream.WriteLine(l_Text);
				}
			} catch (Exception exept) {
				return SetLastError(exept, eFileErrors.WriteFailed);
			}
			return true;
		}
	}

	[System.Diagnostics.DebuggerDisplay("{FileName}, Err: {LastError}")]
	class RDTFile : ARTFile {
		public string FileName { get; private set; }

		private string m_RootPath;

		public RDTFile() {
			m_RootPath = null;
		}
		public RDTFile(string f_RootPath) {
			m_RootPath = f_RootPath;
		}

		/// <summary>
		/// With no root, the name is used as given. With a root ending in a backslash, the root is
		/// prefixed, e.g. root Cfg\ and name a.txt give Cfg\a.txt.
		/// </summary>
		protected virtual string GetFilePath(string f_FileName) {
			if (m_RootPath == null) { return f_FileName; }
			return m_RootPath.EndsWith("\\") ? m_RootPath + f_FileName : m_RootPath;
		}

		/// <summary>
		/// FileName is set before the open, so it holds the resolved path even if the open fails.
		/// </summary>
		public override bool OpenFile(string f_FileName) {
			FileName = GetFilePath(f_FileName);
			try {
				m_DataStream = new StreamReader(GetFilePath(f_FileName));
			} catch (Exception exept) {
				return SetLastError(exept, eFileErrors.CanNotOpenFile);
			}
			return SetLastOk();
		}

		public override bool OpenFile(string f_FileName, Encoding f_Encoding) {
			try {
				m_DataStream = new StreamReader(GetFilePath(f_FileName), f_Encoding);
			} catch (Exception exept) {
				return SetLastError(exept, eFileErrors.CanNotOpenFile);
			}
			return SetLastOk();
		}
	}

	[System.Diagnostics.DebuggerDisplay("{FileName}, Err: {LastError}")]
	class WDTFile : AWTFile
	{
		public string FileName { get; private set; }

		private string m_RootPath;
		private bool m_bAppend;

		public WDTFile() {
			m_RootPath = null;
		}
		public WDTFile(string f_RootPath) {
			m_RootPath = f_RootPath;
		}

		protected virtual string GetFilePath(string f_FileName) {
			if (m_RootPath == null) { return f_FileName; }
			return m_RootPath.EndsWith("\\") ? m_RootPath + f_FileName : m_RootPath;
		}

		/// <summary>
		/// When m_bAppend is false, StreamWriter creates or overwrites the file; when true, it
		/// appends.
		/// </summary>
		public override bool OpenFile(string f_FileName) {
			FileName = GetFilePath(f_FileName);
			try {
				m_DataStream = new StreamWriter(GetFilePath(f_FileName), m_bAppend);
			} catch (Exception exept) {
				return SetLastError(exept, eFileErrors.CanNotOpenFile);
			}
			return SetLastOk();
		}

		public override bool OpenFile(string f_FileName, Encoding f_Encoding)
		{
			try {
				m_DataStream = new StreamWriter(GetFilePath(f_FileName), m_bAppend, f_Encoding);
			} catch (Exception exept) {
				return SetLastError(exept, eFileErrors.CanNotOpenFile);
			}
			return SetLastOk();
		}

		/// <summary>
		/// Append is true, so StreamWriter creates the file if it is missing and otherwise writes
		/// after its existing content.
		/// </summary>
		public override bool AppendToFile(string f_FileName)
		{
			FileName = GetFilePath(f_FileName);
			try {
				m_DataStream = new StreamWriter(GetFilePath(f_FileName), true);
			} catch (Exception exept) {
				return SetLastError(exept, eFileErrors.CanNotOpenFile);
			}
			return SetLastOk();
		}

		public override bool AppendToFile(string f_FileName, Encoding f_Encoding)
		{
			try {
				m_DataStream = new StreamWriter(GetFilePath(f_FileName), true, f_Encoding);
			} catch (Exception exept) {
				return SetLastError(exept, eFileErrors.CanNotOpenFile);
			}
			return SetLastOk();
		}
	}
}
