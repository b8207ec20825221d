/*
 * Enumerable collection of signal triggers, read by position through an indexer named
 * SignalTrigger.
 */
namespace Vector.COMdbLib
{
    using System.Collections;
    using System.Collections.Generic;

    public interface ISignalTriggerSet : ICOMdbLibObjectSet, IEnumerable<ISignalTrigger>
    {
        [System.Runtime.CompilerServices.IndexerName("SignalTrigger")]
        new ISignalTrigger this[uint index] { get; }	
    }
}
