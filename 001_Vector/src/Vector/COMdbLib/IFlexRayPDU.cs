/*
 * FlexRay PDU with a bit count and the mapping records that tie it to frames.
 */
#pragma warning disable 1591
namespace Vector.COMdbLib
{
	using System;

	public interface IFlexRayPDU : IFlexRayFrameOrPDU
	{
		UInt32 Bitcount { get; }
		IMappedFlexRayPDUSet MappedFlexRayPDUs { get; }
	}
}
#pragma warning restore 1591
