/*
 * Exposes a native FlexRay event-controlled timing record: a debounce time range, an optional
 * final repetition count and a set of conditions. InitializeDataLink stores the record pointer,
 * and InitializeEnvironment queues InternalDoLateInitialization. That late step resolves the
 * debounce range from the pool and builds the condition set, so DebounceTimeRange and Conditions
 * return null until it has run. Explicit disposal releases the range holder.
 */
namespace NET
{
  using System;
  using System.Runtime.InteropServices;
  using Vector.COMdbLib;

  internal class EventControlledTimingBase : VCOMdbLibObjectImpl, IDisposable
  {
    private unsafe InternalStorage.FlexRay.EventControlledTiming* m_pEventControlledTiming;
    private readonly FlexRayTimeRangeHolder m_DebounceTimeRange;
    private IConditionSet m_ConditionSet;

    public virtual IFlexRayTimeRange DebounceTimeRange
    {
      get { return m_DebounceTimeRange.Get(); }
    }

    public virtual unsafe IOptionalPropertyResult GetFinalRepetitions(ref int valueOut)
    {
      InternalStorage.FlexRay.EventControlledTiming* local = m_pEventControlledTiming;
      // Availability is bit 0 of the int at offset 20 and the value is the int at offset 16, four
      // bytes lower than in CyclicTimingBase; valueOut stays untouched when the bit is clear.
      if ((*((int*) ((nint) local + 20)) & 1) == 0)
        return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_NotAvailable();
      valueOut = *((int*) ((nint) local + 16));
      return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_Available();
    }

    public virtual IConditionSet Conditions
    {
      get { return m_ConditionSet; }
    }

    public unsafe void InitializeDataLink(InternalStorage.FlexRay.EventControlledTiming* dataStruct)
    {
      base.InitializeDataLink((InternalStorage.PoolObject*) dataStruct);
      m_pEventControlledTiming = dataStruct;
    }

    public new unsafe void InitializeEnvironment(DataManagement.IBusinessObjectLookupNET* boLookup, DataManagement.IDatabaseEnvironmentNET databaseEnvironmentNET)
    {
      base.InitializeEnvironment(boLookup, databaseEnvironmentNET);
      // Registers the late step instead of resolving the debounce range and conditions right away.
      AddLateInitObject(new LateInitForwarder(InternalDoLateInitialization));
    }

    // All NET objects exist: the debounce time range and the conditions.
    public unsafe void InternalDoLateInitialization(ILateInitInfos lateInitInfos)
    {
      m_DebounceTimeRange.Init((IFlexRayTimeRange)GetPoolObject(m_pEventControlledTiming->DebounceTimeRange));
      VConditionSet conditionSet = new VConditionSet();
      // The set resolves its entries from the list inside the timing record, using this instance's
      // lookup and pool object.
      conditionSet.InitializeFromPoolObjectRepList(m_pBOLookup, m_pPoolObject, &m_pEventControlledTiming->Conditions);
      m_ConditionSet = conditionSet;
    }

    public unsafe EventControlledTimingBase()
    {
      m_pEventControlledTiming = null;
      m_DebounceTimeRange = new FlexRayTimeRangeHolder();
    }

    public void ReleaseTimingResources()
    {
    }

    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
      // The holder is disposed only on the explicit path.
      if (disposing)
        m_DebounceTimeRange.Dispose();
    }

    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }
  }
}
