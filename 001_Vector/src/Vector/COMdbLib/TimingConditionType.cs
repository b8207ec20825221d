/*
 * Timing condition kinds: start is 0, stop 1, active 2, send 3.
 */
namespace Vector.COMdbLib
{
	public enum TimingConditionType : int
	{
		ConditionType_Send	  = 3,
		ConditionType_Active  = 2,
		ConditionType_Stop    = 1,
		ConditionType_Start   = 0,
	}
}
