#pragma warning disable 1591
namespace Vector.COMdbLib
{
	using System;
	using System.Collections.Generic;
	using System.Runtime.InteropServices;

	public interface ILINFrameSet : ICOMdbLibObjectSet, IEnumerable<ILINFrame>
	{
		/// <summary>
		/// Exported as LINFrame, hiding the base set's indexer with one typed to ILINFrame.
		/// </summary>
		[System.Runtime.CompilerServices.IndexerName("LINFrame")]
		new ILINFrame this[UInt32 index] { get; }

		ILINFrame GetLINFrameByName( string name);

		/// <summary>
		/// Sorts by name. Passing false gives descending order.
		/// </summary>
		ILINFrameSet GetLINFramesSortedByName( [MarshalAs(UnmanagedType.U1)] bool ascending);
		
		/// <summary>
		/// Get LINFrame by uniqueKey
		/// </summary>
		ILINFrame GetLINFrameByUniqueKey (UInt32 uniqueKey);
		
		/// <summary>
		/// Get LINFrame by ID
		/// </summary>
		ILINFrame GetLINFrameByID (UInt32 ID);

		/// <summary>
		/// Get LINFrames by ID
		/// </summary>
		ILINFrameSet GetLINFramesByID (UInt32 ID);
	}
}
#pragma warning restore 1591
