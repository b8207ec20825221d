/*
 * Typed collection of absolutely scheduled timings; IndexerName names its uint indexer
 * AbsolutelyScheduledTiming outside C#.
 */
using System.Collections;
using System.Collections.Generic;

namespace Vector.COMdbLib
{
  public interface IAbsolutelyScheduledTimingSet : ICOMdbLibObjectSet, IEnumerable<IAbsolutelyScheduledTiming>
  {
    [System.Runtime.CompilerServices.IndexerName("AbsolutelyScheduledTiming")]
    IAbsolutelyScheduledTiming this[uint index] { get; }
  }
}
