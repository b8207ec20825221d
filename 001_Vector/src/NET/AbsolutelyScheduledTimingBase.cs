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
        throw new NotImplementedException(); // issue 9: slot id field of the AbsolutelyScheduledTiming record, written by the FIBEX reader
      }
    }

    public virtual int CycleCounterType
    {
      get
      {
        throw new NotImplementedException(); // issue 9: cycle counter type field of the AbsolutelyScheduledTiming record, written by the FIBEX reader
      }
    }

    public virtual int BaseCycle
    {
      get
      {
        throw new NotImplementedException(); // issue 9: base cycle field of the AbsolutelyScheduledTiming record, written by the FIBEX reader
      }
    }

    public virtual int CycleRepetition
    {
      get
      {
        throw new NotImplementedException(); // issue 9: cycle repetition field of the AbsolutelyScheduledTiming record, written by the FIBEX reader
      }
    }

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
