/*
 * Placement of one FlexRay PDU in one frame: an unsigned start bit and an optional, signed update
 * bit position.
 */
#pragma warning disable 1591
namespace Vector.COMdbLib
{
	using System;
	
	public interface IMappedFlexRayPDU : ICOMdbLibObject
	{
		UInt32 Startbit { get; }
		IOptionalPropertyResult GetUpdateBitPosition(ref Int32 valueOut);
		
		IFlexRayPDU FlexRayPDU { get; }
		IFlexRayFrame FlexRayFrame { get; }
	}
}
#pragma warning restore 1591
