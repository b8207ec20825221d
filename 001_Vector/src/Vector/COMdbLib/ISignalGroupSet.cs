/*
 * Enumerable collection of signal groups with lookup by name and a copy sorted by name.
 */
namespace Vector.COMdbLib
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    public interface ISignalGroupSet : ICOMdbLibObjectSet, IEnumerable<ISignalGroup>
    {
        /// <summary>
        /// The attribute exposes the indexer as SignalGroup to callers outside C#.
        /// </summary>
        [System.Runtime.CompilerServices.IndexerName("SignalGroup")]
        new ISignalGroup this[uint index] { get; }
        ISignalGroup GetSignalGroupByName(String name);
        ISignalGroupSet GetSignalGroupsSortedByName(Boolean ascending);	
    }
}
