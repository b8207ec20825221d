/*
 * Holds a single SID value as a signed 32-bit integer.
 */
namespace Vector.COMdbLib
{
    using System;

    public interface INCFSID : ICOMdbLibObject
    {
        Int32 SID { get; }	
    }
}
