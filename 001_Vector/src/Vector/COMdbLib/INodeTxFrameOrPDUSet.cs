/*
 * Enumerable collection of transmit links between nodes and frames or PDUs. It can be searched by
 * node name or frame name, or copied into a new set sorted by either key.
 */
namespace Vector.COMdbLib
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    public interface INodeTxFrameOrPDUSet : ICOMdbLibObjectSet, IEnumerable<INodeTxFrameOrPDU>
    {
        /// <summary>
        /// The attribute exposes the indexer as NodeTxFrameOrPDU to callers outside C#.
        /// </summary>
        [System.Runtime.CompilerServices.IndexerName("NodeTxFrameOrPDU")]
        new INodeTxFrameOrPDU this[uint index] { get; }
        INodeTxFrameOrPDU GetNodeTxFrameOrPDUByNodeName(String nodeName);
        INodeTxFrameOrPDU GetNodeTxFrameOrPDUByFrameName(String frameName);
        INodeTxFrameOrPDUSet GetNodeTxFrameOrPDUsSortedByNodeName(Boolean ascending);
        INodeTxFrameOrPDUSet GetNodeTxFrameOrPDUsSortedByFrameName(Boolean ascending);
    }
}
