using System.Runtime.InteropServices;
using DataManagement;
using InternalStorage;
using Vector.COMdbLib;

namespace NET
{
  /// <summary> Implementation of the interface ILINSporadicFrame</summary>
  internal class VLINSporadicFrame : LinSporadicFrameBase, ILINSporadicFrame
  {
    public VLINSporadicFrame()
    {
    }

    /// <summary> Type of the LIN frame</summary>
    public virtual LINFrameType FrameType
    {
      get
      {
        return LINFrameType.SporadicFrame;
      }
    }

    /// <summary> A sporadic frame is never a diagnostic frame</summary>
    public virtual bool IsDiagnostic
    {
      [return: MarshalAs(UnmanagedType.U1)]
      get
      {
        return false;
      }
    }

    protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
      if (disposing)
      {
        try
        {
        }
        finally
        {
          base.Dispose(true);
        }
      }
      else
      {
        try
        {
        }
        finally
        {
          base.Dispose(false);
        }
      }
    }
  }
}
