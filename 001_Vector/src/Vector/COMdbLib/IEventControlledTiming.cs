/*
 * Event-driven send timing: a debounce range, an optional final repetition count written through a
 * ref argument, and conditions.
 */
#pragma warning disable 1591
namespace Vector.COMdbLib
{
	public interface IEventControlledTiming : ICOMdbLibObject
	{
		IFlexRayTimeRange DebounceTimeRange { get; }

		IOptionalPropertyResult GetFinalRepetitions(ref int valueOut);

		IConditionSet Conditions { get; }
	}
}
#pragma warning restore 1591
