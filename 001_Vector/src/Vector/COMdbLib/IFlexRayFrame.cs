/*
 * FlexRay frame with payload length, absolute timings, and the PDUs mapped into it. SlotID,
 * BaseCycle and CycleRepetition place the frame in the cycle schedule.
 */
#pragma warning disable 1591
namespace Vector.COMdbLib
{
	public interface IFlexRayFrame : IFlexRayFrameOrPDU
	{
		int PayLoadLength { get; }

		IAbsolutelyScheduledTimingSet AbsolutelyScheduledTimings { get; }

		IMappedFlexRayPDUSet MappedFlexRayPDUs { get; }
		/// <summary>
		/// Takes a cycle number and writes the frame name, repetition and cycle offset into three
		/// ref arguments, each of which must be assigned before the call.
		/// </summary>
		IOptionalPropertyResult GetOriginalFrameNameByCycle(int cycleIn, ref string originalFrameName, ref int repetition, ref int cycleOffset);

		int SlotID { get; }

		int BaseCycle { get; }

		int CycleRepetition { get; }
	}
}
#pragma warning restore 1591
