/*
 * Enumerable collection of receive links between nodes and signals. It can be searched by node
 * name or by signal name plus frame name, and copied into a new set sorted by either key.
 */
namespace Vector.COMdbLib
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    public interface INodeRxSignalSet : ICOMdbLibObjectSet, IEnumerable<INodeRxSignal>
    {
        [System.Runtime.CompilerServices.IndexerName("NodeRxSignal")]
        new INodeRxSignal this[uint index] { get; }
        INodeRxSignal GetNodeRxSignalByNodeName(String nodeName);
        /// <summary>
        /// Both names are needed because each link points at a mapped signal, and a mapped signal
        /// belongs to a particular frame or PDU.
        /// </summary>
        INodeRxSignal GetNodeRxSignalBySignalAndFrameName(String signalName, String frameName);
        INodeRxSignalSet GetNodeRxSignalsSortedByNodeName(Boolean ascending);
        INodeRxSignalSet GetNodeRxSignalsSortedBySignalAndFrameName(Boolean ascending);	
    }
}
