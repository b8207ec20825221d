/*
 * Places one signal inside a frame or PDU with its start bit and byte order, and gives its
 * multiplexing relations, receiving nodes and a runtime accessor for its value.
 */
namespace Vector.COMdbLib
{
    using System;

    public interface IMappedSignal : ICOMdbLibObject
    {
        UInt32 Startbit {get;}
        Boolean IsMotorola {get;}
        ISignal Signal {get;}
        IFrameOrPDU FrameOrPDU { get; }
        INodeRxSignalSet NodeRxSignals { get; }
        Boolean IsMultiplexor { get; }
        /// <summary>
        /// Multiplexor returns a mapped signal, so the selecting signal is reached as a placement,
        /// not as a bare signal definition.
        /// </summary>
        IMappedSignal Multiplexor { get; }
        Boolean IsMultiplexed { get; }
        IMultiplexorValueRangeSet MultiplexorValueRanges { get; }
        ISignalRuntimeValue SignalRuntimeValue { get; }
        IMappedSignalSet MultiplexedSignals { get; }
        Boolean IsMultiplexedByValue(UInt32 val);
        /// <summary>
        /// These checks take the data field size as a separate argument rather than reading it from
        /// the array.
        /// </summary>
        Boolean IsOutsideDataField(UInt32 dataFieldSize);
        Boolean IsValidMultiplexorSignal(Byte[] dataField, UInt32 dataFieldSize);
        Boolean IsValidSignal(Byte[] dataField, UInt32 dataFieldSize);
    }																 
}
