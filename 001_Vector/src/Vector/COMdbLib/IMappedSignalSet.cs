/*
 * Enumerable collection of signal placements. It can be read by position, searched by signal name
 * or start bit, or copied into a new set sorted by either key.
 */
namespace Vector.COMdbLib
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    public interface IMappedSignalSet : ICOMdbLibObjectSet, IEnumerable<IMappedSignal>
    {
        [System.Runtime.CompilerServices.IndexerName("MappedSignal")]
        new IMappedSignal this[uint index] { get; }
        IMappedSignal GetMappedSignalBySignalName(String signalName);
        IMappedSignal GetMappedSignalByStartbit(UInt32 startbit);
        IMappedSignalSet GetMappedSignalsSortedBySignalName(Boolean ascending);
        IMappedSignalSet GetMappedSignalsSortedByStartbit(Boolean ascending);
        /// <summary>
        /// Unlike GetMappedSignalBySignalName, this returns a set, so it can carry every placement
        /// that shares the name.
        /// </summary>
        IMappedSignalSet GetMappedSignalsBySignalName(String signalName);	
    }
}
