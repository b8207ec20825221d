/*
 * Clamp-15-off signal parameter states, numbered 0 to 5 and listed from highest down.
 */
namespace Vector.COMdbLib
{
	public enum SignalParam_CLAMP_15_OFF : int
	{
		CLAMP_15_OFF_ERROR          = 5,
		CLAMP_15_OFF_REPLACEMENT    = 4,
		CLAMP_15_OFF_INIT           = 3,
		CLAMP_15_OFF_VALID          = 2,
		CLAMP_15_OFF_NOT_AVAILABLE  = 1,
		CLAMP_15_OFF_OTHER          = 0,
	}
}
