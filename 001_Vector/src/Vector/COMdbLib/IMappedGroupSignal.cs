/*
 * Links one signal to the signal group it belongs to and exposes both ends.
 */
namespace Vector.COMdbLib
{
    public interface IMappedGroupSignal : ICOMdbLibObject
    {
        ISignalGroup SignalGroup { get; }
        ISignal Signal { get; }	
    }
}
