/*
 * Enumerable collection of textual encodings. It can be read by position, searched by index value
 * or text, or copied into a new set sorted by either key.
 */
namespace Vector.COMdbLib
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    public interface ITextualEncodingSet : ICOMdbLibObjectSet, IEnumerable<ITextualEncoding>
    {	
        [System.Runtime.CompilerServices.IndexerName("TextualEncoding")]
        new ITextualEncoding this[uint index] { get; }	
        /// <summary>
        /// The Int64 index here matches the Int64 values in ITextualEncodingAccess. It is not the
        /// uint position taken by the indexer.
        /// </summary>
        ITextualEncoding GetTextualEncodingByIndex(Int64 index);
        ITextualEncoding GetTextualEncodingByText(String text);
        ITextualEncodingSet GetTextualEncodingsSortedByIndex(Boolean ascending);
        ITextualEncodingSet GetTextualEncodingsSortedByText(Boolean ascending);
    }
}
