/*
 * Indexed, enumerable set of LIN schedule tables, with lookup by name and name-sorted copies.
 */
#pragma warning disable 1591
namespace Vector.COMdbLib
{
	using System;
	using System.Collections.Generic;
	using System.Runtime.InteropServices;

	public interface ILINScheduleTableSet : ICOMdbLibObjectSet, IEnumerable<ILINScheduleTable>
	{
		/// <summary>
		/// Typed indexer exposed as LINScheduleTable, which hides the base set's indexer.
		/// </summary>
		[System.Runtime.CompilerServices.IndexerName("LINScheduleTable")]
		new ILINScheduleTable this[UInt32 index] { get; }

		ILINScheduleTable GetLINScheduleTableByName( string name);

		ILINScheduleTableSet GetLINScheduleTablesSortedByName( [MarshalAs(UnmanagedType.U1)] bool ascending);
	}
}
#pragma warning restore 1591
