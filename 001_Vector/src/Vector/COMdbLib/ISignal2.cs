/*
 * Extends the signal interface with a check of whether physical values can be represented as
 * integers.
 */
namespace Vector.COMdbLib
{
    using System;

    public interface ISignal2 : ISignal
    {
        Boolean PhysValueCanBeRepresentedAsInteger();
    }
}
