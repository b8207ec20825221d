/*
 * Indexed, enumerable set of the attributes of a FIBEX signal type. An attribute can be found by
 * name as a single item or as a subset, and the set can be sorted by name.
 */
#pragma warning disable 1591
namespace Vector.COMdbLib
{
	using System;
	using System.Collections.Generic;
	using System.Runtime.InteropServices;

	public interface IFIBEXSignalTypeAttributeSet : ICOMdbLibObjectSet, IEnumerable<IFIBEXSignalTypeAttribute>
	{
		[System.Runtime.CompilerServices.IndexerName("FIBEXSignalTypeAttribute")]
		new IFIBEXSignalTypeAttribute this[UInt32 index] { get; }

		/// <summary>
		/// Single-item form of the name lookup.
		/// </summary>
		IFIBEXSignalTypeAttribute GetFIBEXSignalTypeAttributeByName( string name);

		/// <summary>
		/// Set form of the same name lookup, for when more than one attribute may match.
		/// </summary>
		IFIBEXSignalTypeAttributeSet GetFIBEXSignalTypeAttributesByName( string name);

		IFIBEXSignalTypeAttributeSet GetFIBEXSignalTypeAttributesSortedByName( [MarshalAs(UnmanagedType.U1)] bool ascending);
	}
}
#pragma warning restore 1591
