/*
 * Indexed, enumerable set of LIN unconditional frames. A frame can be found by name or ID. The ID
 * lookup has single and set forms, and the set can be sorted by name or ID.
 */
#pragma warning disable 1591
namespace Vector.COMdbLib
{
	using System;
	using System.Collections.Generic;
	using System.Runtime.InteropServices;

	public interface ILINUnconditionalFrameSet : ICOMdbLibObjectSet, IEnumerable<ILINUnconditionalFrame>
	{
		[System.Runtime.CompilerServices.IndexerName("LINUnconditionalFrame")]
		new ILINUnconditionalFrame this[UInt32 index] { get; }

		ILINUnconditionalFrame GetLINUnconditionalFrameByName( string name);

		/// <summary>
		/// Set form of the ID lookup, for when more than one frame may match.
		/// </summary>
		ILINUnconditionalFrameSet GetLINUnconditionalFramesByID(UInt32 ID);

		/// <summary>
		/// Single-item form of the same ID lookup.
		/// </summary>
		ILINUnconditionalFrame GetLINUnconditionalFrameByID( UInt32 ID);

		ILINUnconditionalFrameSet GetLINUnconditionalFramesSortedByName( [MarshalAs(UnmanagedType.U1)] bool ascending);

		/// <summary>
		/// Sorted by ID into a new set; pass true for ascending order.
		/// </summary>
		ILINUnconditionalFrameSet GetLINUnconditionalFramesSortedByID( [MarshalAs(UnmanagedType.U1)] bool ascending);
	}
}
#pragma warning restore 1591
