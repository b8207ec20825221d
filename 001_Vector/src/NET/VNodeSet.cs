/*
 * Collection of nodes with a positional indexer and one string index on the node name. It supports
 * single and multi-result name lookups and sorting, and CreateEmptySet makes sure any result sets
 * the base builds are again VNodeSet instances.
 */
using System.Runtime.CompilerServices;
using Vector.COMdbLib;

namespace NET
{
    // Set of nodes of any network (INodeSet): string index 1 the name.
    internal class VNodeSet : ObjectSetTemplate<INode>, INodeSet
    {
        public VNodeSet()
        {
        }

        [IndexerName("Node")]
        public new virtual INode this[uint index]
        {
            get { return InternalGetObject((int)index); }
        }

        public virtual INode GetNodeByName(string name)
        {
            // Returns a single node for the name; GetNodesByName returns every node with that name
            // as a set.
            return InternalGetObjectByStringIndex1(name);
        }

        public virtual INodeSet GetNodesByName(string name)
        {
            // The cast relies on CreateEmptySet for the type of the set the base builds.
            return (INodeSet)InternalGetObjectsByStringIndex1(name);
        }

        public virtual INodeSet GetNodesSortedByName(bool ascending)
        {
            return (INodeSet)GetSortedByStringIndex1(ascending);
        }

        protected override string GetStringKey1(INode element) { return element.Name; }
        protected override ObjectSetTemplate<INode> CreateEmptySet() { return new VNodeSet(); }
    }
}
