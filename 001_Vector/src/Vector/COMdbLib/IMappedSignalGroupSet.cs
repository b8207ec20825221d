/*
 * Enumerable collection of mapped signal groups. It can be indexed by position, searched by group
 * name, or copied into a new set sorted by group name.
 */
namespace Vector.COMdbLib
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    public interface IMappedSignalGroupSet : ICOMdbLibObjectSet, IEnumerable<IMappedSignalGroup>
    {
        /// <summary>
        /// The attribute exposes the indexer as MappedSignalGroup to callers outside C#.
        /// </summary>
        [System.Runtime.CompilerServices.IndexerName("MappedSignalGroup")]
        new IMappedSignalGroup this[uint index] { get; }
        IMappedSignalGroup GetMappedSignalGroupByGroupName(String signalGroupName);
        IMappedSignalGroupSet GetMappedSignalGroupsSortedByGroupName(Boolean ascending);	
    }
}
