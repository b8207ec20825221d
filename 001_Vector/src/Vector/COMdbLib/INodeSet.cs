/*
 * Enumerable collection of nodes with single-result and multi-result lookup by name and a copy
 * sorted by name.
 */
namespace Vector.COMdbLib
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    public interface INodeSet : ICOMdbLibObjectSet, IEnumerable<INode>
    {
        [System.Runtime.CompilerServices.IndexerName("Node")]
        new INode this[uint index] { get; }
        INode GetNodeByName(String name);
        /// <summary>
        /// Returns a set rather than one node, so it can hold several nodes that share a name.
        /// </summary>
        INodeSet GetNodesByName(String name);
        INodeSet GetNodesSortedByName(Boolean ascending);
    }
}
