#pragma warning disable 1591
namespace Vector.COMdbLib
{
	using System;
	using System.Collections.Generic;
	using System.Runtime.InteropServices;

    /// <summary>
    /// Interface provides access to the sets of LDF encoding types.
    /// </summary>
    public interface ILDFEncodingTypeSet : ICOMdbLibObjectSet, IEnumerable<ILDFEncodingType>
    {
		/// <summary>
        /// Gets element at specific index position of the set.
        /// </summary>
		[System.Runtime.CompilerServices.IndexerName("LDFEncodingType")]
		new ILDFEncodingType this[UInt32 index] { get; }

		/// <summary>
		/// This function gets an LDF encoding type from a set by its name.
		/// </summary>
		/// <param name="name">Name the LDF encoding type set should be searched for.</param>
		/// <returns>The LDF encoding type found with the name, otherwise null.</returns>
		ILDFEncodingType GetLDFEncodingTypeByName( string name);
		
		/// <summary>
        /// Sorts the set by LDF encoding type names.
        /// </summary>
        /// <param name="ascending">Sort the list alphabetically in ascending order if true, in descending order if false.</param>
        /// <returns>The sorted LDF encoding type set.</returns>
		ILDFEncodingTypeSet GetLDFEncodingTypesSortedByName( [MarshalAs(UnmanagedType.U1)] bool ascending);
    }
}
#pragma warning restore 1591
