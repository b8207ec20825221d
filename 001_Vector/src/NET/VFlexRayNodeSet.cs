/*
 * Typed set of IFlexRayNode objects on ObjectSetTemplate. Each lookup and sort forwards to the
 * base's first string index, whose key GetStringKey1 supplies as the node's name, and
 * CreateEmptySet gives the base an empty VFlexRayNodeSet for derived sets.
 */
using System.Runtime.CompilerServices;
using Vector.COMdbLib;

namespace NET
{
    // Set of FlexRay nodes (IFlexRayNodeSet): string index 1 the name.
    internal class VFlexRayNodeSet : ObjectSetTemplate<IFlexRayNode>, IFlexRayNodeSet
    {
        public VFlexRayNodeSet()
        {
        }

        [IndexerName("FlexRayNode")]
        public new virtual IFlexRayNode this[uint index]
        {
            get { return InternalGetObject((int)index); }
        }

        public virtual IFlexRayNode GetFlexRayNodeByName(string name)
        {
            return InternalGetObjectByStringIndex1(name);
        }

        public virtual IFlexRayNodeSet GetFlexRayNodesByName(string name)
        {
            // Returns every node with that name as a set, unlike GetFlexRayNodeByName, which
            // returns a single node.
            return (IFlexRayNodeSet)InternalGetObjectsByStringIndex1(name);
        }

        public virtual IFlexRayNodeSet GetFlexRayNodesSortedByName(bool ascending)
        {
            return (IFlexRayNodeSet)GetSortedByStringIndex1(ascending);
        }

        protected override string GetStringKey1(IFlexRayNode element) { return element.Name; }
        protected override ObjectSetTemplate<IFlexRayNode> CreateEmptySet() { return new VFlexRayNodeSet(); }
    }
}
