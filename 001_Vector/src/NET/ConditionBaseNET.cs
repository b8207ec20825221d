namespace NET
{
  using System;
  using System.Runtime.InteropServices;
  using System.Threading;
  using Vector.COMdbLib;

  internal class SystemTriggerHolder : IDisposable
  {
    private int m_bInitialized = 0;
    private VSystemTrigger m_refIF;

    public SystemTriggerHolder()
    {
    }

    public int IsInitialized()
    {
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
        return (TimingConditionType) (*((int*) ((nint) m_pCondition + 12)));
      }
    }

    public virtual ISignalTriggerSet SignalTriggers
    {
      get;
    }

    public virtual ISystemTrigger SystemTrigger
    {
      get;
    }

    public unsafe void InitializeDataLink(InternalStorage.FlexRay.Condition* dataStruct)
    {
      base.InitializeDataLink((InternalStorage.PoolObject*) dataStruct);
      m_pCondition = dataStruct;
    }

    public unsafe ConditionBase()
    {
      m_pCondition = null;
      m_SystemTrigger = new SystemTriggerHolder();
    }

    public void ReleaseConditionResources()
    {
    }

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
