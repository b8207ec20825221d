/*
 * Exposes the lower and upper bound of a LIN node's configuration bitrate by reading them straight
 * from a native storage record. NcfBitrateBase holds the typed pointer to that record; it is null
 * until InitializeDataLink runs, so Min and Max may only be read after that call. VNCFBitrate adds
 * the INCFBitrate interface and the standard Dispose pattern, whose Dispose(bool) does no work.
 */
using System;
using System.Runtime.InteropServices;

using DataManagement;

using InternalStorage;

using Vector.COMdbLib;

namespace NET
{
  /// <summary>Configuration bitrate range of a LIN slave node (NCF)</summary>
  internal unsafe class NcfBitrateBase : VCOMdbLibObjectImpl
  {
    private InternalStorage.LIN.NCFBitrate* m_pNCFBitrate;

    public NcfBitrateBase()
    {
      m_pNCFBitrate = null;
    }

    public virtual UInt32 Min
    {
      get
      {
        // Read from the native record on every call rather than cached, so it reflects the
        // record's current content.
        return m_pNCFBitrate->Min;
      }
    }

    public virtual UInt32 Max
    {
      get
      {
        return m_pNCFBitrate->Max;
      }
    }

    public void InitializeDataLink(InternalStorage.LIN.NCFBitrate* dataStruct)
    {
      // The record is registered with the base class as a pool object first; the typed pointer
      // kept next is what Min and Max read.
      base.InitializeDataLink((PoolObject*)dataStruct);

      m_pNCFBitrate = dataStruct;
    }
  };

  //**************************************************************************
  /// <summary>
  /// Implementation of the interface INCFBitrate.
  /// </summary>
  //**************************************************************************
  internal class VNCFBitrate : NcfBitrateBase, INCFBitrate, System.IDisposable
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
