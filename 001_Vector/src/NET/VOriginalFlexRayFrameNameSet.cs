/*
 * Typed view of the original-name collection. get_Item and the indexer both use InternalGetObject,
 * and it adds lookup by cycle.
 */
using System.Runtime.CompilerServices;
using Vector.COMdbLib;

namespace NET
{
    class VOriginalFlexRayFrameNameSet
        : OriginalFlexRayFrameNameCollectionBase
        , IOriginalFlexRayFrameNameSet
    {
        [SpecialName]
        public virtual IOriginalFlexRayFrameName get_Item(uint index)
        {
            return InternalGetObject((int)index);
        }

        [IndexerName("OriginalFlexRayFrameName")]
        public virtual IOriginalFlexRayFrameName this[uint index]
        {
            get { return InternalGetObject((int)index); }
        }

        public VOriginalFlexRayFrameNameSet()
        {
        }

        public virtual IOriginalFlexRayFrameName GetOriginalFlexRayFrameNameByCycle(int cycle)
        {
            // Casts the cycle to uint the same way BuildNumberIndex1 casts each entry's Cycle, so
            // a negative cycle maps to the same wrapped key.
            return InternalGetObjectByNumberIndex1((uint)cycle);
        }
    }
}
