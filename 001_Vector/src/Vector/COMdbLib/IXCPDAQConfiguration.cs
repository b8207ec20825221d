/*
 * XCP DAQ settings: a PID type, a timestamp description and an optional timeout.
 */
namespace Vector.COMdbLib
{
    using System;

    public interface IXCPDAQConfiguration : ICOMdbLibObject
    {
        String PIDType { get; }
        IXCPDAQTimestamp DAQTimestamp { get; }
        IOptionalPropertyResult GetTimeout(ref UInt32 valueOut);
    }
}
