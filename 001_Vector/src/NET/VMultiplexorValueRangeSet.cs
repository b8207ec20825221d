/*
 * Indexed, read-only set of multiplexor value ranges built on ObjectSetTemplate. The positional
 * indexer hands lookup to the base class, and CreateEmptySet lets the base produce further sets of
 * this same concrete type.
 */
using System.Runtime.CompilerServices;
using Vector.COMdbLib;

namespace NET
{
    // Set of multiplexor value ranges (IMultiplexorValueRangeSet).
    internal class VMultiplexorValueRangeSet : ObjectSetTemplate<IMultiplexorValueRange>, IMultiplexorValueRangeSet
    {
        public VMultiplexorValueRangeSet()
        {
        }

        [IndexerName("MultiplexorValueRange")]
        public new virtual IMultiplexorValueRange this[uint index]
        {
            // The uint index is cast to int before the base lookup.
            get { return InternalGetObject((int)index); }
        }

        protected override ObjectSetTemplate<IMultiplexorValueRange> CreateEmptySet() { return new VMultiplexorValueRangeSet(); }
    }
}
