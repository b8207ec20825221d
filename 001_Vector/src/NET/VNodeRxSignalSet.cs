/*
 * Collection of node-receives-signal relations with one positional and two string indexes. Index 1
 * is the node's name. Index 2 joins the signal's name and the frame's name with a newline, so
 * lookups must build their key in exactly the form GetStringKey2 produces. Sorted results come
 * back as new sets of this type through CreateEmptySet.
 */
using System.Runtime.CompilerServices;
using Vector.COMdbLib;

namespace NET
{
    // Set of node-Rx relations (INodeRxSignalSet): string index 1 the node's name, string index 2 the signal's and the
    // frame's name.
    internal class VNodeRxSignalSet : ObjectSetTemplate<INodeRxSignal>, INodeRxSignalSet
    {
        public VNodeRxSignalSet()
        {
        }

        [IndexerName("NodeRxSignal")]
        public new virtual INodeRxSignal this[uint index]
        {
            get { return InternalGetObject((int)index); }
        }

        public virtual INodeRxSignal GetNodeRxSignalByNodeName(string nodeName)
        {
            return InternalGetObjectByStringIndex1(nodeName);
        }

        public virtual INodeRxSignal GetNodeRxSignalBySignalAndFrameName(string signalName, string frameName)
        {
            // Example: signal "Speed" in frame "Engine" is looked up under "Speed\nEngine", the
            // same form GetStringKey2 builds.
            return InternalGetObjectByStringIndex2(signalName + "\n" + frameName);
        }

        public virtual INodeRxSignalSet GetNodeRxSignalsSortedByNodeName(bool ascending)
        {
            // The cast works only because CreateEmptySet makes the base return a VNodeRxSignalSet.
            return (INodeRxSignalSet)GetSortedByStringIndex1(ascending);
        }

        public virtual INodeRxSignalSet GetNodeRxSignalsSortedBySignalAndFrameName(bool ascending)
        {
            return (INodeRxSignalSet)GetSortedByStringIndex2(ascending);
        }

        protected override string GetStringKey1(INodeRxSignal element) { return element.Node.Name; }
        /// <summary>
        /// Must stay in step with the key built in GetNodeRxSignalBySignalAndFrameName, or lookups
        /// by signal and frame find nothing.
        /// </summary>
        protected override string GetStringKey2(INodeRxSignal element) { return element.MappedSignal.Signal.Name + "\n" + element.MappedSignal.FrameOrPDU.Name; }
        protected override ObjectSetTemplate<INodeRxSignal> CreateEmptySet() { return new VNodeRxSignalSet(); }

        // By the signal's name, then by the frame's name.
        protected override int CompareByStringIndex2(INodeRxSignal x, INodeRxSignal y)
        {
            // Signal names decide first; frame names only break ties, so (A, Z) sorts before (B,
            // A). string.Compare here is culture-sensitive.
            int result = string.Compare(x.MappedSignal.Signal.Name, y.MappedSignal.Signal.Name);
            return result != 0 ? result : string.Compare(x.MappedSignal.FrameOrPDU.Name, y.MappedSignal.FrameOrPDU.Name);
        }
    }
}
