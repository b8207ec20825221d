/*
 * Holds a NAD range as unsigned Min and Max bounds.
 */
namespace Vector.COMdbLib
{
    using System;

    public interface INCFNAD : ICOMdbLibObject
    {
        UInt32 Min { get; }
        UInt32 Max { get; }	
    }
}
