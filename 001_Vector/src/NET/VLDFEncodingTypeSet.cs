/*
 * Typed set of ILDFEncodingType objects on ObjectSetTemplate. Lookup by name and sorting by name
 * go to the base's first string index, keyed by name through GetStringKey1, and CreateEmptySet
 * gives the base an empty VLDFEncodingTypeSet for derived sets.
 */
using System.Runtime.CompilerServices;
using Vector.COMdbLib;

namespace NET
{
    // Set of LDF encoding types (ILDFEncodingTypeSet): string index 1 the name.
    internal class VLDFEncodingTypeSet : ObjectSetTemplate<ILDFEncodingType>, ILDFEncodingTypeSet
    {
        public VLDFEncodingTypeSet()
        {
        }

        [IndexerName("LDFEncodingType")]
        public new virtual ILDFEncodingType this[uint index]
        {
            get { return InternalGetObject((int)index); }
        }

        public virtual ILDFEncodingType GetLDFEncodingTypeByName(string name)
        {
            return InternalGetObjectByStringIndex1(name);
        }

        public virtual ILDFEncodingTypeSet GetLDFEncodingTypesSortedByName(bool ascending)
        {
            // The cast throws InvalidCastException unless the base returns an ILDFEncodingTypeSet.
            return (ILDFEncodingTypeSet)GetSortedByStringIndex1(ascending);
        }

        protected override string GetStringKey1(ILDFEncodingType element) { return element.Name; }
        protected override ObjectSetTemplate<ILDFEncodingType> CreateEmptySet() { return new VLDFEncodingTypeSet(); }
    }
}
