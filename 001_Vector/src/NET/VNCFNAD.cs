/*
 * Exposes the lower and upper bound of a LIN node's address range by reading them from a native
 * storage record. NcfNadBase keeps a typed pointer to the record; it stays null until
 * InitializeDataLink, so Min and Max must not be read before that call. VNCFNAD adds the INCFNAD
 * interface and a Dispose pattern with an empty Dispose(bool).
 */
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
        // Dereferences the record pointer on each read; no copy is held.
        return m_pNCFNAD->Min;
      }
    }

    public virtual UInt32 Max
    {
      get
      {
        return m_pNCFNAD->Max;
      }
    }

    public void InitializeDataLink(InternalStorage.LIN.NCFNAD* dataStruct)
    {
      // The base must receive the record as its pool object before the typed pointer is stored.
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
