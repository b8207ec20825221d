/*
 * Indexed, enumerable set of schedule table slots, with no lookup beyond the index.
 */
#pragma warning disable 1591
namespace Vector.COMdbLib
{
	using System;
	using System.Collections.Generic;

	public interface ILINScheduleTableSlotSet : ICOMdbLibObjectSet, IEnumerable<ILINScheduleTableSlot>
	{
		/// <summary>
		/// Typed indexer exposed as LINScheduleTableSlot; elements may be any slot kind derived
		/// from ILINScheduleTableSlot.
		/// </summary>
		[System.Runtime.CompilerServices.IndexerName("LINScheduleTableSlot")]
		new ILINScheduleTableSlot this[UInt32 index] { get; }
	}
}
#pragma warning restore 1591
