/*
 * Exposes a native FlexRay cyclic timing record: two time ranges, an optional final repetition
 * count and a set of conditions. FlexRayTimeRangeHolder wraps one resolved time range together
 * with an int flag. InitializeDataLink stores the record pointer, then InitializeEnvironment
 * queues InternalDoLateInitialization, which resolves both ranges from the pool and builds the
 * condition set; before that pass both range properties and Conditions return null. Explicit
 * disposal releases both holders.
 */
namespace NET
{
  using System;
  using System.Runtime.InteropServices;
  using System.Threading;
  using Vector.COMdbLib;

  internal class FlexRayTimeRangeHolder : IDisposable
  {
    /// <summary>
    /// Passed by reference to ReferenceHolder.Init together with m_refIF.
    /// </summary>
    private int m_bInitialized = 0;
    private IFlexRayTimeRange m_refIF;

    public FlexRayTimeRangeHolder()
    {
    }

    public void Init(IFlexRayTimeRange refIF)
    {
        ReferenceHolder.Init(ref m_refIF, ref m_bInitialized, refIF);
    }

    public IFlexRayTimeRange Get()
    {
        return m_refIF;
    }

    public int IsInitialized()
    {
      // Copies the flag into a local through Interlocked.Exchange and returns that copy; callers
      // test it for non-zero.
      int dummy = 0;
      Interlocked.Exchange(ref dummy, m_bInitialized);
      return dummy;
    }

    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
    }

    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }
  }

  internal class CyclicTimingBase : VCOMdbLibObjectImpl, IDisposable
  {
    private unsafe InternalStorage.FlexRay.CyclicTiming* m_pCyclicTiming;
    private readonly FlexRayTimeRangeHolder m_RepeatingTimeRange;
    private readonly FlexRayTimeRangeHolder m_StartingTimeRange;
    private IConditionSet m_ConditionSet;

    public virtual IFlexRayTimeRange RepeatingTimeRange
    {
      get { return m_RepeatingTimeRange.Get(); }
    }

    public virtual IFlexRayTimeRange StartingTimeRange
    {
      get { return m_StartingTimeRange.Get(); }
    }

    public virtual unsafe IOptionalPropertyResult GetFinalRepetitions(ref int valueOut)
    {
      InternalStorage.FlexRay.CyclicTiming* local = m_pCyclicTiming;
      // Bit 0 of the int at offset 24 decides availability, and valueOut stays untouched when it
      // is clear. For example a flag word of 3 has bit 0 set, so the int at offset 20 is returned
      // as available.
      if ((*((int*) ((nint) local + 24)) & 1) == 0)
        return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_NotAvailable();
      valueOut = *((int*) ((nint) local + 20));
      return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_Available();
    }

    public virtual IConditionSet Conditions
    {
      get { return m_ConditionSet; }
    }

    public unsafe void InitializeDataLink(InternalStorage.FlexRay.CyclicTiming* dataStruct)
    {
      base.InitializeDataLink((InternalStorage.PoolObject*) dataStruct);
      m_pCyclicTiming = dataStruct;
    }

    public new unsafe void InitializeEnvironment(DataManagement.IBusinessObjectLookupNET* boLookup, DataManagement.IDatabaseEnvironmentNET databaseEnvironmentNET)
    {
      base.InitializeEnvironment(boLookup, databaseEnvironmentNET);
      // Defers the range and condition lookups to the late-init pass instead of resolving them
      // now.
      AddLateInitObject(new LateInitForwarder(InternalDoLateInitialization));
    }

    // All NET objects exist: the time ranges and the conditions.
    public unsafe void InternalDoLateInitialization(ILateInitInfos lateInitInfos)
    {
      m_RepeatingTimeRange.Init((IFlexRayTimeRange)GetPoolObject(m_pCyclicTiming->RepeatingTimeRange));
      m_StartingTimeRange.Init((IFlexRayTimeRange)GetPoolObject(m_pCyclicTiming->StartingTimeRange));
      VConditionSet conditionSet = new VConditionSet();
      // The condition list lives inside the timing record; the set resolves its entries with the
      // same lookup and owning pool object.
      conditionSet.InitializeFromPoolObjectRepList(m_pBOLookup, m_pPoolObject, &m_pCyclicTiming->Conditions);
      m_ConditionSet = conditionSet;
    }

    public unsafe CyclicTimingBase()
    {
      m_pCyclicTiming = null;
      m_RepeatingTimeRange = new FlexRayTimeRangeHolder();
      m_StartingTimeRange = new FlexRayTimeRangeHolder();
    }

    public void ReleaseTimingResources()
    {
    }

    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
      // The try/finally disposes the repeating range holder even if disposing the starting one
      // throws.
      if (disposing)
      {
        try
        {
          m_StartingTimeRange.Dispose();
        }
        finally
        {
          m_RepeatingTimeRange.Dispose();
        }
      }
    }

    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }
  }
}
