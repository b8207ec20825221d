/*
 * Describes an XCP DAQ timestamp by an operator string plus optional size, ticks and unit values,
 * each read with a status result.
 */
namespace Vector.COMdbLib
{
    using System;

    public interface IXCPDAQTimestamp : ICOMdbLibObject
    {
        String Operator { get; }
        IOptionalPropertyResult GetSize(ref UInt32 valueOut);
        IOptionalPropertyResult GetTicks(ref UInt32 valueOut);
        IOptionalPropertyResult GetUnit(ref Double valueOut);
    }
}
