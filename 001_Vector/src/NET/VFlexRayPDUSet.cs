/*
 * Typed set of IFlexRayPDU objects on ObjectSetTemplate, looked up by name, by unique key or by
 * ID. The overrides at the end give the base the name as its string key, the ID as its number key,
 * and an empty VFlexRayPDUSet for derived sets.
 */
using System.Runtime.CompilerServices;
using Vector.COMdbLib;

namespace NET
{
    // Set of FlexRay PDUs (IFlexRayPDUSet): string index 1 the name, number index 1 the ID.
    internal class VFlexRayPDUSet : ObjectSetTemplate<IFlexRayPDU>, IFlexRayPDUSet
    {
        public VFlexRayPDUSet()
        {
        }

        [IndexerName("FlexRayPDU")]
        public new virtual IFlexRayPDU this[uint index]
        {
            get { return InternalGetObject((int)index); }
        }

        public virtual IFlexRayPDU GetFlexRayPDUByName(string name)
        {
            return InternalGetObjectByStringIndex1(name);
        }

        public virtual IFlexRayPDUSet GetFlexRayPDUsSortedByName(bool ascending)
        {
            return (IFlexRayPDUSet)GetSortedByStringIndex1(ascending);
        }

        public virtual IFlexRayPDU GetFlexRayPDUByUniqueKey(uint uniqueKey)
        {
            // The cast throws InvalidCastException if the object under that key isn't an
            // IFlexRayPDU.
            return (IFlexRayPDU)InternalGetObjectByUniqueKeyIndex(uniqueKey);
        }

        public virtual IFlexRayPDU GetFlexRayPDUByID(uint ID)
        {
            // Uses the base's first number index, whose key GetNumberKey1 defines as the PDU's ID.
            return InternalGetObjectByNumberIndex1(ID);
        }

        protected override string GetStringKey1(IFlexRayPDU element) { return element.Name; }
        protected override uint GetNumberKey1(IFlexRayPDU element) { return element.ID; }
        protected override ObjectSetTemplate<IFlexRayPDU> CreateEmptySet() { return new VFlexRayPDUSet(); }
    }
}
