/*
 * Enumerable collection of request-controlled timings, read by position through an indexer exposed
 * as RequestControlledTiming.
 */
namespace Vector.COMdbLib
{
    using System.Collections;
    using System.Collections.Generic;

    public interface IRequestControlledTimingSet : ICOMdbLibObjectSet, IEnumerable<IRequestControlledTiming>
    {
        [System.Runtime.CompilerServices.IndexerName("RequestControlledTiming")]
        new IRequestControlledTiming this[uint index] { get; }
    }
}
