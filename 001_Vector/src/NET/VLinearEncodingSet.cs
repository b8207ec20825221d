/*
 * Holds linear encodings in an ObjectSetTemplate. It adds only the uint indexer and an empty
 * instance of its own type, and defines no name or number keys.
 */
using System.Runtime.CompilerServices;
using Vector.COMdbLib;

namespace NET
{
    // Set of linear encodings (ILinearEncodingSet).
    internal class VLinearEncodingSet : ObjectSetTemplate<ILinearEncoding>, ILinearEncodingSet
    {
        public VLinearEncodingSet()
        {
        }

        [IndexerName("LinearEncoding")]
        public new virtual ILinearEncoding this[uint index]
        {
            get { return InternalGetObject((int)index); }
        }

        protected override ObjectSetTemplate<ILinearEncoding> CreateEmptySet() { return new VLinearEncodingSet(); }
    }
}
