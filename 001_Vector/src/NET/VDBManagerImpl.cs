/*
 * Implements the manager's services. It exposes the database and network sets, forwards
 * configuration and assert-callback calls to the master-client interface obtained from Module1,
 * and creates standalone signal conversion and runtime-value objects. The constructor allocates
 * two native helpers with Module1.@new and constructs them in place, freeing the raw memory if
 * construction throws. SetupNetworkSet builds the network set once from the databases.
 * FilterNewDatabaseVersions keeps one database per file identity and prefers the newer file time.
 */
using System;
using System.Collections.Generic;

namespace NET
{
  partial class VDBManagerImpl : System.IDisposable
  {
    unsafe protected std.NativeRefCounterMap* m_pMapDatabase2RefCounter;

    /// <summary>
    /// -1 means not set; VDBManager stores 0 or 1 here and releases its master-client reference
    /// only for 1.
    /// </summary>
    protected int m_IsMasterClient;

    // Is automatically initialized.
    protected Vector.COMdbLib.IDatabaseSet m_refDatabases;

    // Is created on demand.
    protected Vector.COMdbLib.IEnvVarSet m_refEnvVars;

    // Is created on demand.
    protected Vector.COMdbLib.IAttributeDefinitionSet m_refAttributeDefinitions;

    // Is created during init.
    protected Vector.COMdbLib.IDBNetworkSet m_refDBNetworks;

    
    private List<Vector.COMdbLib.IDatabase> m_MyDatabasesOrdered;
    

    unsafe private DataManagement.KeyValuePairManager* m_pKeyValuePairManager;


    public virtual void Delete()
    {
      // Disposing through IDisposable reaches the virtual Dispose(bool), so a derived override
      // such as VDBManager's runs.
      if (this != null)
      {
        ((System.IDisposable)this).Dispose();
      }
    }

    //--- Service interface ----------------------------------------------

    public virtual unsafe long Configuration
    {
        get
        {
          // Nothing is cached here; each read asks the master-client interface for the current
          // value.
          return Module1.GetMasterClientInterface(Module1.GetMasterClientInstance()).Configuration;
        }
    }

    public virtual Vector.COMdbLib.IDatabaseSet Databases
    {
        get
        {
          return m_refDatabases;
        }
    }
    
    public virtual Vector.COMdbLib.IDBNetworkSet DBNetworks
    {
        get
        {
          // The field is returned as it is, with no lazy creation; in this code SetupNetworkSet is
          // what fills it.
          return m_refDBNetworks;
        }
    }

    // methods
    public virtual unsafe void SetConfiguration(long configuration)
    {
      Module1.GetMasterClientInterface(Module1.GetMasterClientInstance()).SetConfiguration(configuration);
    }

    public virtual Vector.COMdbLib.INetworkInfoSet CreateEmptyNetworkInfoSet()
    {
      VNetworkInfoSet refNetworkInfoSet = new VNetworkInfoSet();
      // The empty set is set up as a read-write list before it is handed to the caller.
      refNetworkInfoSet.InitializeAsReadWriteList();
      return refNetworkInfoSet;
    }

    public virtual void GetVersionInfo(ref uint major, ref uint minor, ref uint build, ref string versionString)
    {
      // The four outputs are fixed values, and the string spells out the same three numbers.
      major = 2;
      minor = 3;
      build = 8;
      versionString = "2.3.8";
    }

    public virtual unsafe uint GetDatabaseByteLengthForSerialization(Vector.COMdbLib.IDatabase database)
    {
      return Module1.GetSerializationByteLength(GetBOMgrOfDatabase(database));
    }

    #pragma warning disable 109
    public virtual unsafe Vector.COMdbLib.ISignalValueConversion CreateSignalValueConversion(uint bitcount, Vector.COMdbLib.SignalValueType signalValueType, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isSigned, double min, double max, double factor, double offset)
    #pragma warning restore 109
    {
      
      // Each call builds fresh objects and links them: a temporary environment holding the given
      // parameters, a new conversion object and a .NET database environment. The manager keeps no
      // reference to any of them.
      TmpSignalValueConversionEnv refLocalEnvironment = new TmpSignalValueConversionEnv(bitcount, signalValueType, isSigned, min, max, factor, offset);
      VSignalValueConversion refRet = new VSignalValueConversion();
      DataManagement.IDatabaseEnvironmentNET refDBEnvNET = new DataManagement.VDatabaseEnvironmentNET((DataManagement.DatabaseOpenInfos_InterfaceLevel._EncodingForNETStringConversions)0);
      refRet.InitializeDataLink(refLocalEnvironment, refDBEnvNET);
      return refRet;
    }

    public virtual void DeleteSignalValueConversion(Vector.COMdbLib.ISignalValueConversion signalValueConversion)
    {
    }

    #pragma warning disable 109
    public virtual unsafe Vector.COMdbLib.ISignalRuntimeValue CreateSignalRuntimeValue(uint bitcount, Vector.COMdbLib.SignalValueType signalValueType, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isSigned, double min, double max, double factor, double offset, uint startbit, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bIsMotorola)
    #pragma warning restore 109
    {
      TmpSignalRuntimeValueEnv refLocalEnvironment = new TmpSignalRuntimeValueEnv(bitcount, signalValueType, isSigned, min, max, factor, offset, startbit, bIsMotorola);
      VSignalRuntimeValue refRet = new VSignalRuntimeValue();
      DataManagement.IDatabaseEnvironmentNET refDBEnvNET = new DataManagement.VDatabaseEnvironmentNET((DataManagement.DatabaseOpenInfos_InterfaceLevel._EncodingForNETStringConversions)0);
      // The local environment is passed for both of the first two roles, and null is passed for
      // the third.
      refRet.InitializeDataLink(refLocalEnvironment, refLocalEnvironment, null, refDBEnvNET);
      return refRet;
    }

    public virtual void DeleteSignalRuntimeValue(Vector.COMdbLib.ISignalRuntimeValue signalRuntimeValue)
    {
    }

    public virtual unsafe void RegisterAssertCallback(Vector.COMdbLib.IAssertCallback assertCallback)
    {
      // The callback is only forwarded; this class keeps no reference to it.
      Module1.GetMasterClientInterface(Module1.GetMasterClientInstance()).RegisterAssertCallback(assertCallback);
    }

    // Declared in VDBManagerImpl
    public unsafe VDBManagerImpl()
    {
      // Both pointers start null and the master-client state starts at -1, so every field holds a
      // defined value before any allocation can fail.
      m_pMapDatabase2RefCounter = (std.NativeRefCounterMap*) null;
      m_IsMasterClient = -1;
      m_pKeyValuePairManager = (DataManagement.KeyValuePairManager*) null;

      // Raw memory is allocated first and then constructed in place. If construction throws,
      // mapConstructed stays false and the finally frees the memory; if allocation returned null,
      // the field stays null.
      std.NativeRefCounterMap* pMap = (std.NativeRefCounterMap*)Module1.@new(12U);
      bool mapConstructed = false;
      try
      {
        m_pMapDatabase2RefCounter = (pMap != null ? Module1.ConstructRefCounterMap(pMap) : (std.NativeRefCounterMap*)null);
        mapConstructed = true;
      }
      finally
      {
        if (!mapConstructed)
          Module1.delete((void*)pMap);
      }
      m_MyDatabasesOrdered = new List<Vector.COMdbLib.IDatabase>();

      // The key-value pair manager goes through the same allocate, construct and free-on-failure
      // sequence.
      DataManagement.KeyValuePairManager* keyValPairManager = (DataManagement.KeyValuePairManager*)Module1.@new(12U);
      bool managerConstructed = false;
      try
      {
        m_pKeyValuePairManager = keyValPairManager != null ? Module1.ConstructKeyValuePairManager(keyValPairManager) : (DataManagement.KeyValuePairManager*)null;
        managerConstructed = true;
      }
      finally
      {
        if (!managerConstructed)
          Module1.delete((void*)keyValPairManager);
      }

      InvalidateCombinedObjectLists();
    }

    protected void SetupNetworkSet()
    {
      // The set is built only while the field is null, so later calls reuse it even if the
      // databases have changed since.
      if (m_refDBNetworks == null)
      {
        VDBNetworkSet refNetworkSet = new VDBNetworkSet();
        refNetworkSet.InitializeForManualFill();
        System.Collections.Generic.IEnumerator<Vector.COMdbLib.IDatabase> enumerator = Databases.GetEnumerator();
        try
        {
          while (enumerator.MoveNext())
          {
            Vector.COMdbLib.IDatabase current = enumerator.Current;
            // Databases without a network are skipped, and the rest are added in the order the
            // database set enumerates them. ManualFillCompleted closes the fill before the set is
            // stored.
            if (current.DBNetwork != null)
            {
              refNetworkSet.AddElement(current.DBNetwork);
            }
          }
        }
        finally
        {
          if (enumerator != null)
            enumerator.Dispose();
        }
        refNetworkSet.ManualFillCompleted();
        m_refDBNetworks = refNetworkSet;
      }
    }

    /// <summary>
    /// For each input database, searches the output list for an entry with the same file identity.
    /// With no match the input is appended; otherwise the newer of the two stays at the matched
    /// position. Entries already in the output list take part in the matching, and for an empty
    /// input the loop body never runs.
    /// </summary>
    private unsafe void FilterNewDatabaseVersions(List<Vector.COMdbLib.IDatabase> databasesIn, List<Vector.COMdbLib.IDatabase> databasesLatestVersionsOut)
    {
      uint matchIndex = 0;
      DataManagement.FileIdentStructure_t* pFISIn;
      DataManagement.FileIdentStructure_t* pFISReturn;
      Vector.COMdbLib.IDatabase matchedDatabase = null;

      System.Collections.Generic.IEnumerator<Vector.COMdbLib.IDatabase> enumerator = databasesIn.GetEnumerator();
      if (enumerator.MoveNext())
        do
      {
        {
            Vector.COMdbLib.IDatabase databaseIn = enumerator.Current;
            matchedDatabase = null;

            // Try to find a matching database in the to-be-returned list.
            pFISIn = ((DatabaseImplBase)databaseIn).GetFileIdentStructure();
            matchIndex = 0;
            System.Collections.Generic.IEnumerator<Vector.COMdbLib.IDatabase> returnEnumerator = databasesLatestVersionsOut.GetEnumerator();
            while (returnEnumerator.MoveNext())
            {
                Vector.COMdbLib.IDatabase returnDatabase = returnEnumerator.Current;
                pFISReturn = ((DatabaseImplBase)returnDatabase).GetFileIdentStructure();
                if (Module1.IsSameFileIdent(pFISIn, pFISReturn))
                {
                    matchedDatabase = returnDatabase;
                    break;
                }
                // matchIndex counts the entries passed before the break, so it ends as the
                // position of the match.
                ++matchIndex;
            }

            if (null == matchedDatabase)
                databasesLatestVersionsOut.Add(databaseIn);
            else
            {
                // Use the file time (high, then low part) to determine the more recent database.
                pFISReturn = ((DatabaseImplBase)matchedDatabase).GetFileIdentStructure();
                uint fileTimeHighIn = *(uint*)((byte*)pFISIn + 20);
                uint fileTimeHighReturn = *(uint*)((byte*)pFISReturn + 20);
                // The value at offset 20 decides first, and the value at offset 16 decides only on
                // a tie. With 5 and 9 stored and 5 and 10 incoming, the incoming database replaces
                // the stored one; fully equal times keep the one already stored.
                if (fileTimeHighIn > fileTimeHighReturn || (fileTimeHighIn == fileTimeHighReturn && *(uint*)((byte*)pFISIn + 16) > *(uint*)((byte*)pFISReturn + 16)))
                {
                    databasesLatestVersionsOut[(int)matchIndex] = databaseIn;
                }
            }
        }
      } while(enumerator.MoveNext());
    
    }

    //--- Destructor ---------------------------------------
    protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
    {
        // true runs ReleaseResources and false runs FinalizeResources; Dispose() passes true and
        // then suppresses finalization.
        if (disposing)
            this.ReleaseResources();
        else
            this.FinalizeResources();
    }

    public void Dispose()
    {
        this.Dispose(true);
        System.GC.SuppressFinalize(this);
    }
  }
}
