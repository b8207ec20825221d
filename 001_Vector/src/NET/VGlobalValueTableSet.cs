/*
 * Typed set of IGlobalValueTable objects on ObjectSetTemplate with only positional access.
 * CreateEmptySet supplies an empty VGlobalValueTableSet for any sets the base derives.
 */
using System.Runtime.CompilerServices;
using Vector.COMdbLib;

namespace NET
{
    // Set of global value tables (IGlobalValueTableSet).
    internal class VGlobalValueTableSet : ObjectSetTemplate<IGlobalValueTable>, IGlobalValueTableSet
    {
        public VGlobalValueTableSet()
        {
        }

        [IndexerName("GlobalValueTable")]
        public new virtual IGlobalValueTable this[uint index]
        {
            // The uint index is cast unchecked to int before the base lookup.
            get { return InternalGetObject((int)index); }
        }

        protected override ObjectSetTemplate<IGlobalValueTable> CreateEmptySet() { return new VGlobalValueTableSet(); }
    }
}
