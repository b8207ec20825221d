/*
 * Concrete signal trigger set that serves members through get_Item and an indexer named
 * SignalTrigger; both cast the uint index to int and call InternalGetObject.
 */
namespace NET
{
  using System.Runtime.CompilerServices;
  using Vector.COMdbLib;

  internal class VSignalTriggerSet : SignalTriggerContainerBase, ISignalTriggerSet
  {
    public VSignalTriggerSet()
    {
    }

    public virtual ISignalTrigger get_Item(uint index)
    {
      return InternalGetObject((int) index);
    }

    [IndexerName("SignalTrigger")]
    public virtual ISignalTrigger this[uint index]
    {
      get
      {
        return InternalGetObject((int) index);
      }
    }
  }
}
