/*
 * Indexed, enumerable set of FlexRay nodes, with single and set lookups by name and name-sorted
 * copies.
 */
#pragma warning disable 1591
namespace Vector.COMdbLib
{
	using System;
	using System.Collections.Generic;
	using System.Runtime.InteropServices;

	public interface IFlexRayNodeSet : ICOMdbLibObjectSet, IEnumerable<IFlexRayNode>
	{
		/// <summary>
		/// Typed indexer exposed as FlexRayNode, which hides the base set's indexer.
		/// </summary>
		[System.Runtime.CompilerServices.IndexerName("FlexRayNode")]
		new IFlexRayNode this[UInt32 index] { get; }

		IFlexRayNode GetFlexRayNodeByName( string name);

		IFlexRayNodeSet GetFlexRayNodesByName( string name);

		IFlexRayNodeSet GetFlexRayNodesSortedByName( [MarshalAs(UnmanagedType.U1)] bool ascending);
	}
}
#pragma warning restore 1591
