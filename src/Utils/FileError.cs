/*
 * Result codes a file object records for its last operation; Ok marks success.
 */
namespace Telbetec.Utils
{
	internal enum FileError
	{
		Ok = 0,
		CanNotOpenFile = 1,
		CloseFileError = 2,
		ReadFailed = 3,
		WriteFailed = 4,
	}
}
