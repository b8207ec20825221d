/*
 * Exposes a FlexRay absolute schedule: slot ID, cycle counter type, base cycle and cycle
 * repetition.
 */
namespace Vector.COMdbLib
{
  public interface IAbsolutelyScheduledTiming : ICOMdbLibObject
  {
    int SlotID { get; }
    int CycleCounterType { get; }
    int BaseCycle { get; }
    int CycleRepetition { get; }
  }
}
