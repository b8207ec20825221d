/*
 * Ties a database manager to the master-client reference count. The bool constructor adds a
 * reference when it is a master client, and disposal releases that reference again only in that
 * case.
 */
namespace NET
{
  class VDBManager : VDBManagerImpl, Vector.COMdbLib.IDBManager
  {
    unsafe public VDBManager([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isMasterClient)
    {
      bool disposeOnException = false;
      try
      {
        int masterClient;
        if (!isMasterClient)
            masterClient = 0;
        else
            masterClient = 1;

        m_IsMasterClient = masterClient;
        // If AddMasterClientRef throws, disposeOnException is still false, so the finally block
        // disposes the base before the exception leaves.
        if (masterClient != 0)
        {
            Module1.AddMasterClientRef(Module1.GetMasterClientInstance());
            disposeOnException = true;
        }
        else
          disposeOnException = true;
      }
      finally
      {
        if (!disposeOnException)
          base.Dispose(true);
      }
    }

    // Default constructor
    public VDBManager()
    {
      bool disposeOnException = false;
      try
      {
        m_IsMasterClient = -1;
        disposeOnException = true;
      }
      finally
      {
        if (!disposeOnException)
          base.Dispose(true);
      }
    }

    private unsafe void ReleaseResources()
    {
      // Only the value 1 set by the master-client constructor releases a reference; 0 and the
      // default -1 release nothing, which keeps each add paired with one release.
      if (m_IsMasterClient != 1)
        return;

      Module1.ReleaseMasterClientRef(Module1.GetMasterClientInstance());
    }
    #pragma warning disable 109
    protected override void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
    #pragma warning restore 109
    {
      if (disposing)
      {
        // The finally makes base.Dispose(true) run even if releasing the reference throws.
        try
        {
          this.ReleaseResources();
        }
        finally
        {
          base.Dispose(true);
        }
      }
      else
        base.Dispose(false);
    }
  }
}
