/*
 * Indexed, enumerable set of FlexRay frames. A frame can be found by name, by timing or by unique
 * key, and the set can be sorted by name.
 */
#pragma warning disable 1591
namespace Vector.COMdbLib
{
	using System;
	using System.Collections.Generic;
	using System.Runtime.InteropServices;

	public interface IFlexRayFrameSet : ICOMdbLibObjectSet, IEnumerable<IFlexRayFrame>
	{
		[System.Runtime.CompilerServices.IndexerName("FlexRayFrame")]
		new IFlexRayFrame this[UInt32 index] { get; }

		IFlexRayFrame GetFlexRayFrameByName( string name);

		IFlexRayFrameSet GetFlexRayFramesByName( string name);

		IFlexRayFrameSet GetFlexRayFramesSortedByName( [MarshalAs(UnmanagedType.U1)] bool ascending);

		/// <summary>
		/// Keys on the four values a frame exposes as SlotID, BaseCycle, CycleRepetition and its
		/// inherited ChannelMask.
		/// </summary>
		IFlexRayFrame GetFlexRayFrameByTiming( int slotID,  int baseCycle,  int cycleRepetition,  FlexRayChannel channelMask);
		/// <summary>
		/// Lookup by an unsigned unique key rather than by name or timing.
		/// </summary>
		IFlexRayFrame GetFlexRayFrameByUniqueKey( UInt32 uniqueKey);
	}
}
#pragma warning restore 1591
