/*
 * FlexRay cyclic timing: repeating and starting time ranges, an optional final repetition count,
 * and conditions.
 */
namespace Vector.COMdbLib
{
  public interface ICyclicTiming : ICOMdbLibObject
  {
    IFlexRayTimeRange RepeatingTimeRange { get; }
    IFlexRayTimeRange StartingTimeRange { get; }
    IOptionalPropertyResult GetFinalRepetitions(ref int valueOut);
    IConditionSet Conditions { get; }
  }
}
