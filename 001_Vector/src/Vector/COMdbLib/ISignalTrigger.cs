/*
 * Pairs a mapped signal with the signal state used as a timing trigger.
 */
namespace Vector.COMdbLib
{
    public interface ISignalTrigger : ICOMdbLibObject
    {
        IMappedSignal MappedSignal { get; }	
        TimingSignalState SignalState { get; }
    }
}
