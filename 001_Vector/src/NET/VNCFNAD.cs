using System;
using System.Runtime.InteropServices;

using DataManagement;

using InternalStorage;

using Vector.COMdbLib;

namespace NET
{
  /// <summary>Node address range of a LIN slave node (NCF)</summary>
  internal unsafe class NcfNadBase : VCOMdbLibObjectImpl
  {
    private InternalStorage.LIN.NCFNAD* m_pNCFNAD;

    public NcfNadBase()
    {
      m_pNCFNAD = null;
    }

    public virtual UInt32 Min
    {
      get
      {
        throw new NotImplementedException(); // issue 8: lowest NAD of the NCFNAD record (laid out by the NCF reader)
      }
    }

    public virtual UInt32 Max
    {
      get
      {
        throw new NotImplementedException(); // issue 8: highest NAD of the NCFNAD record (laid out by the NCF reader)
      }
    }

    public void InitializeDataLink(InternalStorage.LIN.NCFNAD* dataStruct)
    {
      base.InitializeDataLink((PoolObject*)dataStruct);

      m_pNCFNAD = dataStruct;
    }
  };

  //**************************************************************************
  /// <summary>
  /// Implementation of the interface INCFNAD.
  /// </summary>
  //**************************************************************************
  internal class VNCFNAD : NcfNadBase, INCFNAD, System.IDisposable
  {
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
    }

    public void Dispose()
    {
      Dispose(true);
      System.GC.SuppressFinalize(this);
    }
  }
}
