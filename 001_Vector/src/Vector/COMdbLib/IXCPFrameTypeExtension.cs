/*
 * XCP settings for each frame type. It gives a DAQ configuration plus optional NAX, bit alignment,
 * concatenation, packet counter and byte-order values, each read through a ref output and a status
 * result.
 */
namespace Vector.COMdbLib
{
    using System;

    public interface IXCPFrameTypeExtension : ICOMdbLibObject
    {
        IXCPDAQConfiguration DAQConfiguration { get; }	
        IOptionalPropertyResult GetNAX(ref UInt32 valueOut);
        IOptionalPropertyResult GetAlignmentBitBased(ref Int32 valueOut);
        IOptionalPropertyResult GetConcatenation(ref Boolean valueOut);
        IOptionalPropertyResult GetPacketCounter(ref Boolean valueOut);
        IOptionalPropertyResult GetIsHighLowByteOrder(ref Boolean valueOut);
    }
}
