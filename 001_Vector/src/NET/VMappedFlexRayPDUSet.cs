/*
 * Holds FlexRay PDU-to-frame mappings in an ObjectSetTemplate. It keys each element twice, by the
 * mapped PDU's name and by the frame's name, so look-ups and sorting work on either.
 * CreateEmptySet lets sorted results be cast back to IMappedFlexRayPDUSet.
 */
using System.Runtime.CompilerServices;
using Vector.COMdbLib;

namespace NET
{
    // Set of PDUs mapped into frames (IMappedFlexRayPDUSet): string index 1 the PDU's name, string index 2 the frame's name.
    internal class VMappedFlexRayPDUSet : ObjectSetTemplate<IMappedFlexRayPDU>, IMappedFlexRayPDUSet
    {
        public VMappedFlexRayPDUSet()
        {
        }

        [IndexerName("MappedFlexRayPDU")]
        public new virtual IMappedFlexRayPDU this[uint index]
        {
            get { return InternalGetObject((int)index); }
        }

        public virtual IMappedFlexRayPDU GetMappedFlexRayPDUByPDUName(string pduName)
        {
            return InternalGetObjectByStringIndex1(pduName);
        }

        public virtual IMappedFlexRayPDU GetMappedFlexRayPDUByFrameName(string frameName)
        {
            // Looks up through the second string index, keyed by the frame name that GetStringKey2
            // supplies.
            return InternalGetObjectByStringIndex2(frameName);
        }

        public virtual IMappedFlexRayPDUSet GetMappedFlexRayPDUsSortedByPDUName(bool ascending)
        {
            return (IMappedFlexRayPDUSet)GetSortedByStringIndex1(ascending);
        }

        public virtual IMappedFlexRayPDUSet GetMappedFlexRayPDUsSortedByFrameName(bool ascending)
        {
            return (IMappedFlexRayPDUSet)GetSortedByStringIndex2(ascending);
        }

        /// <summary>
        /// Keying reads through the mapping's PDU reference, so that reference must be set before
        /// the base indexes the element, or a NullReferenceException follows.
        /// </summary>
        protected override string GetStringKey1(IMappedFlexRayPDU element) { return element.FlexRayPDU.Name; }
        protected override string GetStringKey2(IMappedFlexRayPDU element) { return element.FlexRayFrame.Name; }
        protected override ObjectSetTemplate<IMappedFlexRayPDU> CreateEmptySet() { return new VMappedFlexRayPDUSet(); }
    }
}
