/*
 * Indexed, enumerable set of frames and PDUs across buses. An item can be found by name, unique
 * key or ID. Name lookups come in single and set forms, and further queries filter by a contained
 * signal or by the helper-message flag.
 */
#pragma warning disable 1591
namespace Vector.COMdbLib
{
	using System;
	using System.Collections.Generic;
	using System.Runtime.InteropServices;

	public interface IFrameOrPDUSet : ICOMdbLibObjectSet, IEnumerable<IFrameOrPDU>
	{
		[System.Runtime.CompilerServices.IndexerName("FrameOrPDU")]
		new IFrameOrPDU this[UInt32 index] { get; }

		IFrameOrPDU GetFrameOrPDUByName( string name);

		IFrameOrPDUSet GetFrameOrPDUsByName( string name);

		IFrameOrPDU GetFrameOrPDUByUniqueKey( UInt32 uniqueKey);

		IFrameOrPDUSet GetFrameOrPDUsSortedByName( [MarshalAs(UnmanagedType.U1)] bool ascending);

		/// <summary>
		/// Takes an ISignal object rather than a name, and returns a set.
		/// </summary>
		IFrameOrPDUSet GetFrameOrPDUsContainingSignal(ISignal signal);

		/// <summary>
		/// ID lookup returns a single item only; there is no set form of it here.
		/// </summary>
		IFrameOrPDU GetFrameOrPDUByID(uint id);

		IFrameOrPDUSet GetFrameOrPDUsWithoutHelperMessageVectorIndependentSigMsg();
	}
}
#pragma warning restore 1591
