using System;
using System.Collections.Generic;

namespace NET
{
  partial class VDBManagerImpl
  {
    public virtual Vector.COMdbLib.OpenDatabaseResult OpenDatabase(string dbFile, ref Vector.COMdbLib.IDatabase databaseOut)
    {
      throw new NotImplementedException(); // issue 5: open a database file with one default network info
    }

    public virtual void CloseDatabase(Vector.COMdbLib.IDatabase database)
    {
      throw new NotImplementedException(); // issue 5: close a database, raise DatabaseClosed, invalidate its objects
    }

    // The environment variables of all databases, combined on demand.
    public virtual Vector.COMdbLib.IEnvVarSet EnvVars
    {
        get
        {
          if (m_refEnvVars == null)
          {
            VEnvVarSet refEnvVarSet = new VEnvVarSet();
            refEnvVarSet.InitializeForManualFill();
            foreach (Vector.COMdbLib.IDatabase database in m_MyDatabasesOrdered)
            {
              Vector.COMdbLib.IEnvVarSet envVars = database.EnvVars;
              if (envVars != null)
              {
                foreach (Vector.COMdbLib.IEnvVar envVar in envVars)
                {
                  refEnvVarSet.AddElement(envVar);
                }
              }
            }
            refEnvVarSet.ManualFillCompleted();
            m_refEnvVars = refEnvVarSet;
          }
          return m_refEnvVars;
        }
    }

    public virtual Vector.COMdbLib.INetworkInfoSet GetNetworkInfosOfDatabaseFile(string dbFile)
    {
      throw new NotImplementedException(); // issue 10: network infos of a database file
    }

    public virtual void OpenDatabasesByNetworkInfos(Vector.COMdbLib.INetworkInfoSet networkInfos)
    {
      throw new NotImplementedException(); // issue 10: open databases by network infos
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public virtual bool SerializeDatabase(Vector.COMdbLib.IDatabase database, byte[] destinationMemory)
    {
      throw new NotImplementedException(); // issue 10: serialization
    }

    protected unsafe DataManagement.VBusinessObjectManager* GetBOMgrOfDatabase(Vector.COMdbLib.IDatabase database)
    {
      throw new NotImplementedException(); // issue 10: business object manager of a database (serialization)
    }

    // Called during init and whenever the manager's databases change: the database set follows m_MyDatabasesOrdered,
    // the lists that combine the objects of all databases are dropped (env vars, attribute definitions: built again on
    // demand; networks: built again here).
    protected void InvalidateCombinedObjectLists()
    {
      VDatabaseSet refDatabaseSet = new VDatabaseSet();
      refDatabaseSet.InitializeForManualFill();
      foreach (Vector.COMdbLib.IDatabase database in m_MyDatabasesOrdered)
      {
        refDatabaseSet.AddElement(database);
      }
      refDatabaseSet.ManualFillCompleted();
      m_refDatabases = refDatabaseSet;

      m_refEnvVars = null;
      m_refAttributeDefinitions = null;
      m_refDBNetworks = null;
      SetupNetworkSet();
    }

    //--- Destructor ---------------------------------------
    // Dispose(true): closes the databases this manager still holds, then frees the native members.
    internal void ReleaseResources()
    {
      List<Vector.COMdbLib.IDatabase> databases = new List<Vector.COMdbLib.IDatabase>(m_MyDatabasesOrdered);
      for (int i = databases.Count - 1; i >= 0; --i)
      {
        CloseDatabase(databases[i]);
      }
      FinalizeResources();
    }

    // Dispose(false): frees the native members.
    internal unsafe void FinalizeResources()
    {
      if (m_pMapDatabase2RefCounter != null)
      {
        Module1.DestroyTreeNodeInfo(m_pMapDatabase2RefCounter, 1);
        m_pMapDatabase2RefCounter = null;
      }
      if (m_pKeyValuePairManager != null)
      {
        Module1.DestroyKeyValuePairManager(m_pKeyValuePairManager, 1);
        m_pKeyValuePairManager = null;
      }
    }
  }
}
