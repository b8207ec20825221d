/*
 * Typed set of ILINSlaveNode objects on ObjectSetTemplate. Lookups and sorting use the base's
 * first string index, keyed by node name through GetStringKey1, and CreateEmptySet gives the base
 * an empty VLINSlaveNodeSet for derived sets.
 */
using System.Runtime.CompilerServices;
using Vector.COMdbLib;

namespace NET
{
    // Set of LIN slave nodes (ILINSlaveNodeSet): string index 1 the name.
    internal class VLINSlaveNodeSet : ObjectSetTemplate<ILINSlaveNode>, ILINSlaveNodeSet
    {
        public VLINSlaveNodeSet()
        {
        }

        [IndexerName("LINSlaveNode")]
        public new virtual ILINSlaveNode this[uint index]
        {
            // The uint index is cast unchecked to int.
            get { return InternalGetObject((int)index); }
        }

        public virtual ILINSlaveNode GetLINSlaveNodeByName(string name)
        {
            return InternalGetObjectByStringIndex1(name);
        }

        public virtual ILINSlaveNodeSet GetLINSlaveNodesByName(string name)
        {
            // Returns every slave node with that name as a set, unlike GetLINSlaveNodeByName,
            // which returns one.
            return (ILINSlaveNodeSet)InternalGetObjectsByStringIndex1(name);
        }

        public virtual ILINSlaveNodeSet GetLINSlaveNodesSortedByName(bool ascending)
        {
            return (ILINSlaveNodeSet)GetSortedByStringIndex1(ascending);
        }

        protected override string GetStringKey1(ILINSlaveNode element) { return element.Name; }
        protected override ObjectSetTemplate<ILINSlaveNode> CreateEmptySet() { return new VLINSlaveNodeSet(); }
    }
}
