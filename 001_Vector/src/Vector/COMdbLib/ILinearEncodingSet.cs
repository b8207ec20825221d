#pragma warning disable 1591
namespace Vector.COMdbLib
{
	using System;
	using System.Collections.Generic;

	/// <summary>
	///This interface provides access to a set of linear encodings
	///</summary>
	public interface ILinearEncodingSet : ICOMdbLibObjectSet, IEnumerable<ILinearEncoding>
	{
		/// <summary>
		///Get linear encoding at index (the first index is 0)
		///</summary>
		[System.Runtime.CompilerServices.IndexerName("LinearEncoding")]
		new ILinearEncoding this[UInt32 index] { get; }
	}
}
#pragma warning restore 1591
