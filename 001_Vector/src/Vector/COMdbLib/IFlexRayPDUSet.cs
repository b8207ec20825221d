/*
 * Indexed, enumerable set of FlexRay PDUs. A PDU can be found by name, unique key or ID, and the
 * set can be sorted by name.
 */
#pragma warning disable 1591
namespace Vector.COMdbLib
{
	using System;
	using System.Collections.Generic;
	using System.Runtime.InteropServices;

	public interface IFlexRayPDUSet : ICOMdbLibObjectSet, IEnumerable<IFlexRayPDU>
	{
		[System.Runtime.CompilerServices.IndexerName("FlexRayPDU")]
		new IFlexRayPDU this[UInt32 index] { get; }

		IFlexRayPDU GetFlexRayPDUByName( string name);

		IFlexRayPDUSet GetFlexRayPDUsSortedByName( [MarshalAs(UnmanagedType.U1)] bool ascending);
		/// <summary>
		/// Lookup by unique key, which is separate from the ID lookup below.
		/// </summary>
		IFlexRayPDU GetFlexRayPDUByUniqueKey( UInt32 uniqueKey);
		/// <summary>
		/// Takes a uint, the same type as the ID exposed by IFrameOrPDU.
		/// </summary>
		IFlexRayPDU GetFlexRayPDUByID( uint ID);
	}
}
#pragma warning restore 1591
