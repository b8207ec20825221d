/*
 * Signal value operation results, where 0 means OK and each nonzero code from 1 to 8 names a
 * specific problem.
 */
namespace Vector.COMdbLib
{
	public enum SigvalueResult : int
	{
		SigvaluePhysValueExceedsMaxBits = 8,
		SigvaluePhysValueRounded        = 7,
		SigvalueDataFieldTooSmall       = 6,
		SigvalueModeError               = 5,
		SigvalueRangeError              = 4,
		SigvalueLengthError             = 3,
		SigvalueTypeError               = 2,
		SigvalueError                   = 1,
		SigvalueOK                      = 0,
	}
}
