/*
 * Timing signal states, with 0 for a changed value and 4 for anything else.
 */
namespace Vector.COMdbLib
{
	public enum TimingSignalState : int
	{
		SignalState_Other           = 4,
		SignalState_ValueNotDefault = 3,
		SignalState_ValueDefault    = 2,
		SignalState_ValueNotChanged = 1,
		SignalState_ValueChanged    = 0,
	}
}
