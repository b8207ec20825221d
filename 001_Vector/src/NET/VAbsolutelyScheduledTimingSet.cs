/*
 * Typed view of the timing collection. get_Item and the indexer both cast the uint index to int
 * and pass it to InternalGetObject, so they return the same entry.
 */
using System.Runtime.CompilerServices;
using Vector.COMdbLib;

namespace NET
{
    class VAbsolutelyScheduledTimingSet
        : AbsolutelyScheduledTimingCollectionBase
        , IAbsolutelyScheduledTimingSet
    {
        [SpecialName]
        public virtual IAbsolutelyScheduledTiming get_Item(uint index)
        {
            return InternalGetObject((int)index);
        }

        [IndexerName("AbsolutelyScheduledTiming")]
        public virtual IAbsolutelyScheduledTiming this[uint index]
        {
            get { return InternalGetObject((int)index); }
        }

        public VAbsolutelyScheduledTimingSet()
        {
        }
    }
}
