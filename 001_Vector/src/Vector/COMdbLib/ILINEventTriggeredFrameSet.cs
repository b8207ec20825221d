/*
 * Indexed, enumerable set of LIN event-triggered frames. A frame can be found by name or ID. The
 * ID lookup has single and set forms, and the set can be sorted by name or ID.
 */
#pragma warning disable 1591
namespace Vector.COMdbLib
{
	using System;
	using System.Collections.Generic;
	using System.Runtime.InteropServices;

	public interface ILINEventTriggeredFrameSet : ICOMdbLibObjectSet, IEnumerable<ILINEventTriggeredFrame>
	{
		[System.Runtime.CompilerServices.IndexerName("LINEventTriggeredFrame")]
		new ILINEventTriggeredFrame this[UInt32 index] { get; }

		ILINEventTriggeredFrame GetLINEventTriggeredFrameByName( string name);

		/// <summary>
		/// Set form of the ID lookup, for when more than one frame may match.
		/// </summary>
		ILINEventTriggeredFrameSet GetLINEventTriggeredFramesByID(UInt32 ID);

		/// <summary>
		/// Single-item form of the same ID lookup.
		/// </summary>
		ILINEventTriggeredFrame GetLINEventTriggeredFrameByID( UInt32 ID);

		ILINEventTriggeredFrameSet GetLINEventTriggeredFramesSortedByName( [MarshalAs(UnmanagedType.U1)] bool ascending);

		/// <summary>
		/// Sorted by ID into a new set; pass true for ascending order.
		/// </summary>
		ILINEventTriggeredFrameSet GetLINEventTriggeredFramesSortedByID( [MarshalAs(UnmanagedType.U1)] bool ascending);
	}
}
#pragma warning restore 1591
