/*
 * Typed set of IEnvVarNode objects on the generic ObjectSetTemplate. Each lookup and sort forwards
 * to a base index. The overrides at the end give the base the env var's name and the node's name
 * as its two string keys, and an empty VEnvVarNodeSet for derived sets.
 */
using System.Runtime.CompilerServices;
using Vector.COMdbLib;

namespace NET
{
    // Set of nodes' accesses to environment variables (IEnvVarNodeSet): string index 1 the env var's name, string
    // index 2 the node's name.
    internal class VEnvVarNodeSet : ObjectSetTemplate<IEnvVarNode>, IEnvVarNodeSet
    {
        public VEnvVarNodeSet()
        {
        }

        [IndexerName("EnvVarNode")]
        public new virtual IEnvVarNode this[uint index]
        {
            // The uint index is cast unchecked to int, so values above int.MaxValue turn negative;
            // for example, 2147483648 becomes -2147483648.
            get { return InternalGetObject((int)index); }
        }

        public virtual IEnvVarNode GetEnvVarNodeByEnvVarName(string envVarName)
        {
            return InternalGetObjectByStringIndex1(envVarName);
        }

        public virtual IEnvVarNode GetEnvVarNodeByNodeName(string nodeName)
        {
            return InternalGetObjectByStringIndex2(nodeName);
        }

        public virtual IEnvVarNodeSet GetEnvVarNodesSortedByEnvVarName(bool ascending)
        {
            // The cast throws InvalidCastException unless the base returns an IEnvVarNodeSet, such
            // as one made by CreateEmptySet.
            return (IEnvVarNodeSet)GetSortedByStringIndex1(ascending);
        }

        public virtual IEnvVarNodeSet GetEnvVarNodesSortedByNodeName(bool ascending)
        {
            return (IEnvVarNodeSet)GetSortedByStringIndex2(ascending);
        }

        protected override string GetStringKey1(IEnvVarNode element) { return element.EnvVar.Name; }
        protected override string GetStringKey2(IEnvVarNode element) { return element.Node.Name; }
        protected override ObjectSetTemplate<IEnvVarNode> CreateEmptySet() { return new VEnvVarNodeSet(); }
    }
}
