/*
 * Reports whether an optional property exists: 0 means available, 1 not.
 */
namespace Vector.COMdbLib
{
	public enum OptionalPropertyResult : int
	{
		PropertyNotAvailable = 1,
		PropertyOK           = 0,
	}
}
