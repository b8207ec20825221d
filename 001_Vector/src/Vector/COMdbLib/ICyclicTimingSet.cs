/*
 * Typed collection of cyclic timings; IndexerName names its uint indexer CyclicTiming.
 */
using System.Collections;
using System.Collections.Generic;

namespace Vector.COMdbLib
{
  public interface ICyclicTimingSet : ICOMdbLibObjectSet, IEnumerable<ICyclicTiming>
  {
    [System.Runtime.CompilerServices.IndexerName("CyclicTiming")]
    ICyclicTiming this[uint index] { get; }
  }
}
