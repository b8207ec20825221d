/*
 * Timing condition with its type, its signal triggers and its system trigger.
 */
namespace Vector.COMdbLib
{
  public interface ICondition : ICOMdbLibObject
  {
    TimingConditionType ConditionType { get; }
    ISignalTriggerSet SignalTriggers { get; }
    ISystemTrigger SystemTrigger { get; }
  }
}
