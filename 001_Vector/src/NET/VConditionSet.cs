/*
 * Concrete condition set that serves members through get_Item and an indexer named Condition; both
 * cast the uint index to int and call InternalGetObject.
 */
namespace NET
{
  using System.Runtime.CompilerServices;
  using Vector.COMdbLib;

  internal class VConditionSet : ConditionContainerBase, IConditionSet
  {
    public VConditionSet()
    {
    }

    public virtual ICondition get_Item(uint index)
    {
      return InternalGetObject((int) index);
    }

    [IndexerName("Condition")]
    public virtual ICondition this[uint index]
    {
      get
      {
        return InternalGetObject((int) index);
      }
    }
  }
}
