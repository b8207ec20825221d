/*
 * Holds a lower and an upper multiplexor value bound together with a sub-frame name.
 */
namespace Vector.COMdbLib
{
    using System;

    public interface IMultiplexorValueRange : ICOMdbLibObject
    {
        UInt32 LowerBound { get; }
        UInt32 UpperBound { get; }
        String SubFrameName { get; }	
    }
}
