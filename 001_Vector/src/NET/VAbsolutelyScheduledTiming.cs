/*
 * Exposes AbsolutelyScheduledTimingBase as IAbsolutelyScheduledTiming; disposing releases nothing
 * and only suppresses finalization.
 */
namespace NET
{
  using System;
  using System.Runtime.InteropServices;
  using Vector.COMdbLib;

  internal class VAbsolutelyScheduledTiming : AbsolutelyScheduledTimingBase, IAbsolutelyScheduledTiming, IDisposable
  {
    public VAbsolutelyScheduledTiming()
    {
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
}
