/*
 * Reports the status of an optional property read as four flags; it is returned by the Get methods
 * that take ref outputs.
 */
namespace Vector.COMdbLib
{
    using System;

    public interface IOptionalPropertyResult
    {
        Boolean PropertyOK { get; }
        Boolean PropertyAvailableInDatabase { get; }
        Boolean PropertyNotAvailable { get; }	
        Boolean PropertyIsDefault { get; }
    }
}
