/*
 * Database open outcomes: 0 is success, positive values are failures, -1 means unspecified.
 */
namespace Vector.COMdbLib
{
	public enum OpenDatabaseResult : int
	{
		FatalInputStreamError     = 4,
		FatalDeserializationError = 3,
		FatalOpenError            = 2,
		FileNotFound              = 1,
		OpenSuccess               = 0,
		OpenResultUnspec          = -1,
	}
}
