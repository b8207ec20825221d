/*
 * An XCP frame assignment made of a type string and a FlexRay frame or PDU.
 */
namespace Vector.COMdbLib
{
    using System;

    public interface IXCPAssignedFrame : ICOMdbLibObject
    {
        String Type { get; }
        IFlexRayFrameOrPDU Item { get; }	
    }
}
