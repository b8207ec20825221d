/*
 * Places a signal group at a start bit in a frame or PDU and lists the signal mappings it covers.
 */
namespace Vector.COMdbLib
{
    using System;

    public interface IMappedSignalGroup : ICOMdbLibObject
    {
        UInt32 Startbit { get; }
        IFrameOrPDU FrameOrPDU { get; }
        ISignalGroup SignalGroup { get; }
        IMappedSignalSet MappedSignals { get; }	
    }
}
