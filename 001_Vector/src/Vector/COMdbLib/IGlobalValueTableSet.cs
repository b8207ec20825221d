#pragma warning disable 1591
namespace Vector.COMdbLib
{
	using System;
	using System.Collections.Generic;

	/// <summary>
	///Interface for sets of global value table objects
    ///</summary>
	public interface IGlobalValueTableSet : ICOMdbLibObjectSet, IEnumerable<IGlobalValueTable>
	{
		/// <summary>
        ///Get the n-th object
        ///</summary>
		[System.Runtime.CompilerServices.IndexerName("GlobalValueTable")]
		new IGlobalValueTable this[UInt32 index] { get; }
	}
}
#pragma warning restore 1591
