/*
 * Indexed, enumerable set of LIN sporadic frames, with lookup by name and name-sorted copies.
 */
#pragma warning disable 1591
namespace Vector.COMdbLib
{
	using System;
	using System.Collections.Generic;
	using System.Runtime.InteropServices;

	public interface ILINSporadicFrameSet : ICOMdbLibObjectSet, IEnumerable<ILINSporadicFrame>
	{
		/// <summary>
		/// Typed indexer exposed as LINSporadicFrame, which hides the base set's indexer.
		/// </summary>
		[System.Runtime.CompilerServices.IndexerName("LINSporadicFrame")]
		new ILINSporadicFrame this[UInt32 index] { get; }

		ILINSporadicFrame GetLINSporadicFrameByName( string name);

		ILINSporadicFrameSet GetLINSporadicFramesSortedByName( [MarshalAs(UnmanagedType.U1)] bool ascending);
	}
}
#pragma warning restore 1591
