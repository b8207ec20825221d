/*
 * XCP sub-frame data whose DAQ number, ODT number and PID are optional, each read with a status
 * result.
 */
namespace Vector.COMdbLib
{
    using System;

    public interface IXCPSubFrameExtension : ICOMdbLibObject
    {
        IOptionalPropertyResult GetDAQNumber(ref UInt32 valueOut);
        IOptionalPropertyResult GetODTNumber(ref UInt32 valueOut);
        IOptionalPropertyResult GetPID(ref UInt32 valueOut);
    }
}
