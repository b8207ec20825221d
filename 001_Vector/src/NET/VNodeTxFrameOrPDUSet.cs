/*
 * Collection of node-sends-frame relations with a positional indexer and two string indexes: the
 * node's name and the frame's or PDU's name. Lookups and sorts use the keys from GetStringKey1 and
 * GetStringKey2, and CreateEmptySet makes the base build sorted results as this type.
 */
using System.Runtime.CompilerServices;
using Vector.COMdbLib;

namespace NET
{
    // Set of node-Tx relations (INodeTxFrameOrPDUSet): string index 1 the node's name, string index 2 the frame's name.
    internal class VNodeTxFrameOrPDUSet : ObjectSetTemplate<INodeTxFrameOrPDU>, INodeTxFrameOrPDUSet
    {
        public VNodeTxFrameOrPDUSet()
        {
        }

        [IndexerName("NodeTxFrameOrPDU")]
        public new virtual INodeTxFrameOrPDU this[uint index]
        {
            get { return InternalGetObject((int)index); }
        }

        public virtual INodeTxFrameOrPDU GetNodeTxFrameOrPDUByNodeName(string nodeName)
        {
            return InternalGetObjectByStringIndex1(nodeName);
        }

        public virtual INodeTxFrameOrPDU GetNodeTxFrameOrPDUByFrameName(string frameName)
        {
            // The key is the plain frame name, unlike the receive set, which also joins in the
            // signal name.
            return InternalGetObjectByStringIndex2(frameName);
        }

        public virtual INodeTxFrameOrPDUSet GetNodeTxFrameOrPDUsSortedByNodeName(bool ascending)
        {
            return (INodeTxFrameOrPDUSet)GetSortedByStringIndex1(ascending);
        }

        public virtual INodeTxFrameOrPDUSet GetNodeTxFrameOrPDUsSortedByFrameName(bool ascending)
        {
            // The cast relies on CreateEmptySet returning this type.
            return (INodeTxFrameOrPDUSet)GetSortedByStringIndex2(ascending);
        }

        protected override string GetStringKey1(INodeTxFrameOrPDU element) { return element.Node.Name; }
        /// <summary>
        /// Must match the form used by GetNodeTxFrameOrPDUByFrameName for lookups to succeed.
        /// </summary>
        protected override string GetStringKey2(INodeTxFrameOrPDU element) { return element.FrameOrPDU.Name; }
        protected override ObjectSetTemplate<INodeTxFrameOrPDU> CreateEmptySet() { return new VNodeTxFrameOrPDUSet(); }
    }
}
