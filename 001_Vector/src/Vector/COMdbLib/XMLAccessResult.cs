/*
 * XML access results: 0 succeeds, 1 to 3 fail, -1 unspecified.
 */
namespace Vector.COMdbLib
{
	public enum XMLAccessResult : int
	{
		XMLAccessErrorCreatingStream     = 3,
		XMLAccessQueryError              = 2,
		XMLAccessNoXMLSource             = 1,
		XMLAccessSuccess                 = 0,
		XMLAccessResultUnspec		    =    -1,
	}
}
