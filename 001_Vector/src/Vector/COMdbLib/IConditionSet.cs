/*
 * Typed collection of timing conditions; IndexerName names its uint indexer Condition.
 */
using System.Collections;
using System.Collections.Generic;

namespace Vector.COMdbLib
{
  public interface IConditionSet : ICOMdbLibObjectSet, IEnumerable<ICondition>
  {
    [System.Runtime.CompilerServices.IndexerName("Condition")]
    ICondition this[uint index] { get; }
  }
}
