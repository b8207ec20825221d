/*
 * Typed set of CAN nodes built on ObjectSetTemplate: the node name supplies the string key behind
 * by-name lookup and sorting, and CreateEmptySet makes the template's result sets VCANNodeSet
 * instances, which is why the ICANNodeSet casts on returned sets hold.
 */
using System.Runtime.CompilerServices;
using Vector.COMdbLib;

namespace NET
{
    // Set of CAN nodes (ICANNodeSet): string index 1 the name.
    internal class VCANNodeSet : ObjectSetTemplate<ICANNode>, ICANNodeSet
    {
        public VCANNodeSet()
        {
        }

        [IndexerName("CANNode")]
        public new virtual ICANNode this[uint index]
        {
            // A uint index above int.MaxValue becomes negative in the cast.
            get { return InternalGetObject((int)index); }
        }

        public virtual ICANNode GetCANNodeByName(string name)
        {
            return InternalGetObjectByStringIndex1(name);
        }

        public virtual ICANNodeSet GetCANNodesByName(string name)
        {
            return (ICANNodeSet)InternalGetObjectsByStringIndex1(name);
        }

        public virtual ICANNodeSet GetCANNodesSortedByName(bool ascending)
        {
            return (ICANNodeSet)GetSortedByStringIndex1(ascending);
        }

        protected override string GetStringKey1(ICANNode element) { return element.Name; }
        protected override ObjectSetTemplate<ICANNode> CreateEmptySet() { return new VCANNodeSet(); }
    }
}
