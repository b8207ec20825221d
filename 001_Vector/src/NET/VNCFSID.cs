/*
 * Exposes the supplier ID of a LIN node extension from its native storage record. NcfSidBase holds
 * the typed pointer, which is null until InitializeDataLink is called, so SID is only valid
 * afterwards. VNCFSID adds the INCFSID interface and a Dispose pattern whose Dispose(bool) has no
 * work.
 */
using System;
using System.Runtime.InteropServices;

using DataManagement;

using InternalStorage;

using Vector.COMdbLib;

namespace NET
{
  /// <summary>Supplier ID extension of a LIN slave node (NCF)</summary>
  internal unsafe class NcfSidBase : VCOMdbLibObjectImpl
  {
    private InternalStorage.LIN.NCFSID* m_pNCFSID;

    public NcfSidBase()
    {
      m_pNCFSID = null;
    }

    public virtual Int32 SID
    {
      get
      {
        // Signed, unlike the unsigned bounds of the bitrate and address ranges, and read live from
        // the record.
        return m_pNCFSID->SID;
      }
    }

    public void InitializeDataLink(InternalStorage.LIN.NCFSID* dataStruct)
    {
      // Registers the same record as the base pool object, then keeps the typed view for SID.
      base.InitializeDataLink((PoolObject*)dataStruct);

      m_pNCFSID = dataStruct;
    }
  };

  //**************************************************************************
  /// <summary>
  /// Implementation of the interface INCFSID.
  /// </summary>
  //**************************************************************************
  internal class VNCFSID : NcfSidBase, INCFSID, System.IDisposable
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
