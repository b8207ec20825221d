/*
 * Exposes an indexed encoding set through ITextualEncodingSet, mapping each lookup onto a
 * position, the lower-bound index or the text index.
 */
using InternalStorage;
using System.Runtime.CompilerServices;
using Vector.COMdbLib;

namespace NET
{
    /*
    ********************************
    VTextualEncodingSet class
    ********************************
    */
    internal class VTextualEncodingSet : IndexedTextualEncodingSet, ITextualEncodingSet
    {
        public VTextualEncodingSet()
        {
        }
        [SpecialName]
        public virtual ITextualEncoding get_Item(uint index)
        {
            return InternalGetObject((int)index);
        }
        [IndexerName("TextualEncoding")]
        public virtual ITextualEncoding this[uint index]
        {
            get
            {
                return InternalGetObject((int)index);
            }
        }
        /// <summary>
        /// The index searched is keyed by LowerBound, so index here means an encoding's lower
        /// bound, not its position.
        /// </summary>
        public virtual ITextualEncoding GetTextualEncodingByIndex(long index)
        {
            return InternalGetObjectByLargeNumberIndex1(index);
        }
        /// <summary>
        /// Returns the first encoding in list order whose text matches exactly, or null.
        /// </summary>
        public virtual ITextualEncoding GetTextualEncodingByText(string text)
        {
            return InternalGetObjectByStringIndex1(text);
        }
    }
}
