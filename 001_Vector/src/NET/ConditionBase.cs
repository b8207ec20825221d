/*
 * Wraps a native FlexRay condition record for managed callers. InitializeDataLink stores the
 * record pointer, and InitializeEnvironment queues InternalDoLateInitialization through
 * AddLateInitObject. That late step builds the signal trigger set and resolves the system trigger
 * from the pool, so SignalTriggers and SystemTrigger return null until it has run.
 * SystemTriggerHolder keeps the resolved system trigger next to an int flag, and ConditionBase
 * disposes the holder when it is disposed explicitly.
 */
namespace NET
{
  using System;
  using System.Runtime.InteropServices;
  using System.Threading;
  using Vector.COMdbLib;

  internal class SystemTriggerHolder : IDisposable
  {
    /// <summary>
    /// Passed by reference to ReferenceHolder.Init together with m_refIF; IsInitialized reports its
    /// current value, 0 until it is changed.
    /// </summary>
    private int m_bInitialized = 0;
    private VSystemTrigger m_refIF;

    public SystemTriggerHolder()
    {
    }

    public void Init(VSystemTrigger refIF)
    {
        ReferenceHolder.Init(ref m_refIF, ref m_bInitialized, refIF);
    }

    public VSystemTrigger Get()
    {
        return m_refIF;
    }

    public int IsInitialized()
    {
      // Reads the flag into a local through Interlocked.Exchange and returns that copy; callers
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

  internal class ConditionBase : VCOMdbLibObjectImpl, IDisposable
  {
    private unsafe InternalStorage.FlexRay.Condition* m_pCondition;
    private ISignalTriggerSet m_SignalTriggerSet;
    private readonly SystemTriggerHolder m_SystemTrigger;

    public virtual unsafe TimingConditionType ConditionType
    {
      get
      {
        // Reads an int at byte offset 12 of the native record and casts it to the enum, so
        // InitializeDataLink must have replaced the null pointer set in the constructor.
        return (TimingConditionType) (*((int*) ((nint) m_pCondition + 12)));
      }
    }

    public virtual ISignalTriggerSet SignalTriggers
    {
      get { return m_SignalTriggerSet; }
    }

    public virtual ISystemTrigger SystemTrigger
    {
      get { return m_SystemTrigger.Get(); }
    }

    public unsafe void InitializeDataLink(InternalStorage.FlexRay.Condition* dataStruct)
    {
      // Must run before late initialization, which dereferences m_pCondition to reach the signal
      // trigger list and the system trigger reference.
      base.InitializeDataLink((InternalStorage.PoolObject*) dataStruct);
      m_pCondition = dataStruct;
    }

    public new unsafe void InitializeEnvironment(DataManagement.IBusinessObjectLookupNET* boLookup, DataManagement.IDatabaseEnvironmentNET databaseEnvironmentNET)
    {
      base.InitializeEnvironment(boLookup, databaseEnvironmentNET);
      // Related objects are not resolved here; they are looked up only when the late-init pass
      // calls InternalDoLateInitialization.
      AddLateInitObject(new LateInitForwarder(InternalDoLateInitialization));
    }

    // All NET objects exist: the signal triggers and the system trigger.
    public unsafe void InternalDoLateInitialization(ILateInitInfos lateInitInfos)
    {
      VSignalTriggerSet signalTriggerSet = new VSignalTriggerSet();
      // The list lives inside the condition record; the set resolves its entries with the same
      // lookup and owning pool object as this instance.
      signalTriggerSet.InitializeFromPoolObjectRepList(m_pBOLookup, m_pPoolObject, &m_pCondition->SignalTriggers);
      m_SignalTriggerSet = signalTriggerSet;
      m_SystemTrigger.Init((VSystemTrigger)GetPoolObject(m_pCondition->SystemTrigger));
    }

    public unsafe ConditionBase()
    {
      m_pCondition = null;
      m_SystemTrigger = new SystemTriggerHolder();
    }

    public void ReleaseConditionResources()
    {
    }

    /// <summary>
    /// Only the explicit path disposes the system trigger holder; a false argument does nothing.
    /// </summary>
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
      if (disposing)
        m_SystemTrigger.Dispose();
    }

    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }
  }
}
