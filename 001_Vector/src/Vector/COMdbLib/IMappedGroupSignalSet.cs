/*
 * Enumerable collection of group-signal mappings. It can be indexed by position, searched by
 * signal name, or copied into a new set sorted by signal name.
 */
namespace Vector.COMdbLib
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    public interface IMappedGroupSignalSet : ICOMdbLibObjectSet, IEnumerable<IMappedGroupSignal>
    {
        /// <summary>
        /// The attribute exposes the indexer as MappedGroupSignal to callers outside C#.
        /// </summary>
        [System.Runtime.CompilerServices.IndexerName("MappedGroupSignal")]
        new IMappedGroupSignal this[uint index] { get; }
        IMappedGroupSignal GetMappedGroupSignalBySignalName(String signalName);
        IMappedGroupSignalSet GetMappedGroupSignalsSortedBySignalName(Boolean ascending);	
    }
}
