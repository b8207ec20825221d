/*
 * Concrete FIBEX signal type attribute adding its interface and a Dispose pattern.
 * FibexSignalTypeAttributeBase has none, so this empty virtual Dispose starts the chain rather
 * than overriding.
 */
namespace NET
{
  using System;
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;
  using Vector.COMdbLib;

  internal class VFIBEXSignalTypeAttribute : FibexSignalTypeAttributeBase, IFIBEXSignalTypeAttribute, IDisposable
  {
    public VFIBEXSignalTypeAttribute()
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
