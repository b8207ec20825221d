/*
 * Base of all typed sets: a Count, an untyped uint indexer named ObjectAt, a membership test and
 * lookup by unique key.
 */
namespace Vector.COMdbLib
{
  public interface ICOMdbLibObjectSet
  {
    uint Count { get; }

    [System.Runtime.CompilerServices.IndexerName("ObjectAt")]
    ICOMdbLibObject this[uint index] { get; }

    bool ContainsObject(ICOMdbLibObject @object);
    ICOMdbLibObject GetObjectByUniqueKey(uint uniqueKey);
  }
}
