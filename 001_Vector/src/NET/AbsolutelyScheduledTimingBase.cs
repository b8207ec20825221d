/*
 * Exposes an absolutely scheduled timing pool record as read-only properties. InitializeDataLink
 * hands the record to the base as a PoolObject and also keeps a typed pointer to it. Each property
 * then reads its field through that pointer on every call, so the values track the record live.
 */
namespace NET
{
  using System;
  using DataManagement;
  using InternalStorage.FlexRay;
  using Vector.COMdbLib;

  internal class AbsolutelyScheduledTimingBase : VCOMdbLibObjectImpl
  {
    private unsafe AbsolutelyScheduledTiming* m_pAbsolutelyScheduledTiming;

    public virtual int SlotID
    {
      get
      {
        unsafe { return m_pAbsolutelyScheduledTiming->SlotID; }
      }
    }

    public virtual int CycleCounterType
    {
      get
      {
        unsafe { return m_pAbsolutelyScheduledTiming->CycleCounterType; }
      }
    }

    public virtual int BaseCycle
    {
      get
      {
        unsafe { return m_pAbsolutelyScheduledTiming->BaseCycle; }
      }
    }

    public virtual int CycleRepetition
    {
      get
      {
        unsafe { return m_pAbsolutelyScheduledTiming->CycleRepetition; }
      }
    }

    /// <summary>
    /// Must run before any property is read, because until then the constructor's null pointer is
    /// the one they dereference.
    /// </summary>
    public unsafe void InitializeDataLink(AbsolutelyScheduledTiming* dataStruct)
    {
      base.InitializeDataLink((InternalStorage.PoolObject*) dataStruct);
      m_pAbsolutelyScheduledTiming = dataStruct;
    }

    public unsafe AbsolutelyScheduledTimingBase()
    {
      m_pAbsolutelyScheduledTiming = null;
    }
  }
}
