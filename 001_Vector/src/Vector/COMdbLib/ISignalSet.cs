/*
 * Enumerable collection of signals. It supports single-result and multi-result lookup by name, a
 * copy sorted by name, and lookup by numeric key.
 */
namespace Vector.COMdbLib
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    public interface ISignalSet : ICOMdbLibObjectSet, IEnumerable<ISignal>
    {
        [System.Runtime.CompilerServices.IndexerName("Signal")]
        new ISignal this[uint index] { get; }
        ISignal GetSignalByName(String name);
        ISignalSet GetSignalsByName(String name);
        ISignalSet GetSignalsSortedByName(Boolean ascending);	
        /// <summary>
        /// Looks a signal up by a UInt32 key instead of by name, which GetSignalsByName shows need
        /// not be unique.
        /// </summary>
        ISignal GetSignalByUniqueKey(UInt32 uniqueKey);
    }
}
