/*
 * Holds a bitrate given as a pair of unsigned Min and Max values.
 */
namespace Vector.COMdbLib
{
    using System;

    public interface INCFBitrate : ICOMdbLibObject
    {
        UInt32 Min { get; }
        UInt32 Max { get; }
    }
}
