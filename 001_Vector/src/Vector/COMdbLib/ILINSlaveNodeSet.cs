/*
 * Indexed, enumerable set of LIN slave nodes, with single and set lookups by name and name-sorted
 * copies.
 */
#pragma warning disable 1591
namespace Vector.COMdbLib
{
	using System;
	using System.Collections.Generic;
	using System.Runtime.InteropServices;

	public interface ILINSlaveNodeSet : ICOMdbLibObjectSet, IEnumerable<ILINSlaveNode>
	{
		[System.Runtime.CompilerServices.IndexerName("LINSlaveNode")]
		new ILINSlaveNode this[UInt32 index] { get; }

		ILINSlaveNode GetLINSlaveNodeByName( string name);

		/// <summary>
		/// Set form of the name lookup, for when more than one node may match.
		/// </summary>
		ILINSlaveNodeSet GetLINSlaveNodesByName( string name);

		ILINSlaveNodeSet GetLINSlaveNodesSortedByName( [MarshalAs(UnmanagedType.U1)] bool ascending);
	}
}
#pragma warning restore 1591
