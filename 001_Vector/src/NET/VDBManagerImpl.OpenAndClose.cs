using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace NET
{
  partial class VDBManagerImpl
  {
    // Opens the file with one default network info.
    public virtual Vector.COMdbLib.OpenDatabaseResult OpenDatabase(string dbFile, ref Vector.COMdbLib.IDatabase databaseOut)
    {
      // A fresh info with the default options. Only the file is set.
      VNetworkInfo networkInfo = new VNetworkInfo();
      networkInfo.DatabaseFile = dbFile;
      return OpenDatabaseByNetworkInfo(networkInfo, ref databaseOut);
    }

    // The open pipeline of one network of a database file (OpenDatabase; OpenDatabasesByNetworkInfos for each network
    // info): open infos → file identity → the opened identical file is shared, else the file's reader writes the records
    // into a new object pool → one NET object per record → late initialisation → the database joins Databases.
    // FatalOpenError still gives the database (with the errors in GetFormattedErrorString); it is not shared.
    // A database from a BLOB (SerializeDatabase; it names its file and network) or a stream (DatabaseFile names the file
    // kind) has no file: its bytes reach the reader in a temporary file; it is not shared either.
    internal unsafe Vector.COMdbLib.OpenDatabaseResult OpenDatabaseByNetworkInfo(Vector.COMdbLib.INetworkInfo networkInfo, ref Vector.COMdbLib.IDatabase databaseOut)
    {
      // Stays null on every early failure return.
      databaseOut = null;
      VNetworkInfo vNetworkInfo = (VNetworkInfo)networkInfo;
      byte[] sourceBytes = null;
      // A BLOB takes precedence over a stream. Its stored file and network names overwrite those
      // in the info.
      if (vNetworkInfo.m_BLOBForDeserialization != null)
      {
        string blobFile = null, blobNetworkName = null;
        if (!Module1.ReadDatabaseBLOB(vNetworkInfo.m_BLOBForDeserialization, ref blobFile, ref blobNetworkName, ref sourceBytes))
          return Vector.COMdbLib.OpenDatabaseResult.FatalDeserializationError;
        networkInfo.DatabaseFile = blobFile;
        networkInfo.NetworkName = blobNetworkName;
      }
      else if (vNetworkInfo.m_InputStream != null)
      {
        try
        {
          // The whole stream is copied into memory. Any failure while reading it gives
          // FatalInputStreamError.
          MemoryStream streamBytes = new MemoryStream();
          vNetworkInfo.m_InputStream.CopyTo(streamBytes);
          sourceBytes = streamBytes.ToArray();
        }
        catch (Exception)
        {
          return Vector.COMdbLib.OpenDatabaseResult.FatalInputStreamError;
        }
      }
      // Fixed here. Reading a real file's bytes below does not turn the open into a temporary-file
      // open.
      bool hasFile = sourceBytes == null;
      string dbFile = networkInfo.DatabaseFile;
      // Existence is checked only for a real file. For BLOB or stream bytes, DatabaseFile only
      // names the file and its extension.
      if (hasFile && !File.Exists(dbFile))
        return Vector.COMdbLib.OpenDatabaseResult.FileNotFound;
      FileInfo fileInfo = new FileInfo(dbFile);
      if (hasFile)
      {
        try
        {
          // The bytes are kept only to build the database's BLOB. If the read fails, sourceBytes
          // stays null and the open goes on without a BLOB.
          sourceBytes = File.ReadAllBytes(fileInfo.FullName);
        }
        catch (IOException)
        {
        }
        catch (UnauthorizedAccessException)
        {
        }
      }

      DataManagement.DatabaseOpenInfos_InterfaceLevel._EncodingForNETStringConversions encodingForNETStringConversions = (DataManagement.DatabaseOpenInfos_InterfaceLevel._EncodingForNETStringConversions)networkInfo.EncodingForNETStringConversions;
      DataManagement.VDatabaseEnvironmentNET databaseEnvironmentNET = new DataManagement.VDatabaseEnvironmentNET(encodingForNETStringConversions);
      // The same encoding converts every string handed to the native side, including pool strings
      // below.
      Encoding encoding = databaseEnvironmentNET.MustUseMachineDefaultEncodingForStringConversion() ? Encoding.Default : databaseEnvironmentNET.GetEncodingForStringConversion();
      DataManagement.DatabaseOpenInfos_InterfaceLevel* openInfos = Module1.CreateDatabaseOpenInfos(encoding.GetBytes(fileInfo.FullName), encoding.GetBytes(networkInfo.NetworkName), encoding.GetBytes(networkInfo.LanguageCode),
        networkInfo.DoNormalization, networkInfo.LDFEditorMode, networkInfo.CalculateUpdateBit, networkInfo.UseLINChannelPostfix, encodingForNETStringConversions);
      // For BLOB or stream bytes, the size is the byte count and the time is 0.
      DataManagement.FileIdentStructure_t* fileIdent = Module1.CreateFileIdentStructure(openInfos, hasFile ? (uint)fileInfo.Length : (uint)sourceBytes.Length, hasFile ? fileInfo.LastWriteTimeUtc.ToFileTimeUtc() : 0L);
      // The options that only the NET objects see (late initialisation, string encoding): databases share them too.
      int openOptions = (int)networkInfo.CalculateUpdateBit | (int)networkInfo.UseLINChannelPostfix << 8 | (int)encodingForNETStringConversions << 16;

      // An opened identical file (same identity and options, newest version, same size and time) is shared.
      DataManagement.VBusinessObjectManager* manager = null;
      bool firstOpenHere = false;
      // Finding a manager and taking the reference happen under the same lock as the release in
      // CloseDatabase. This stops a close from destroying the manager between the two steps.
      lock (Module1.GetOpenedManagersLock())
      {
        if (hasFile)
          manager = FindOpenedDatabase(fileIdent, openOptions);
        // AddDatabaseRef returns 1 on the first open of this database by this manager. The pool
        // reference is taken once per VDBManagerImpl, and later opens only raise the per-database
        // count.
        if (manager != null && Module1.AddDatabaseRef(m_pMapDatabase2RefCounter, manager) == 1u)
        {
          Module1.AddBusinessObjectManagerRef(manager);
          firstOpenHere = true;
        }
      }
      if (manager != null)
      {
        // When sharing, the infos, identity and environment built for this open are not needed.
        // The shared database keeps its own.
        Module1.DestroyFileIdent(fileIdent, 1u);
        Module1.DestroyDatabaseOpenInfos(openInfos, 1u);
        databaseEnvironmentNET.Dispose();
        // The NET object list is indexed by record handle.
        VDatabase sharedDatabase = (VDatabase)Module1.GetNETObjectList(manager)[(int)manager->m_DatabaseRep.handle];
        // Only the first open here adds the database, so m_MyDatabasesOrdered holds each database
        // once.
        if (firstOpenHere)
        {
          m_MyDatabasesOrdered.Add(sharedDatabase);
          InvalidateCombinedObjectLists();
        }
        databaseOut = sharedDatabase;
        return Vector.COMdbLib.OpenDatabaseResult.OpenSuccess;
      }

      // Read the file into a new object pool, then create the NET objects.
      manager = Module1.CreateBusinessObjectManager(fileIdent);
      // FindOpenedDatabase compares this value with the options of a later open.
      manager->m_OpenOptions = openOptions;
      // The manager keeps its own identity in m_FileIdent, so the structure passed in can be freed
      // now.
      Module1.DestroyFileIdent(fileIdent, 1u);
      DataManagement.VBusinessObjectFactory* factory = (DataManagement.VBusinessObjectFactory*)Module1.@new((uint)sizeof(DataManagement.VBusinessObjectFactory));
      Module1.InitializeBusinessObjectFactory(factory, manager);
      bool readSucceeded;
      VDatabase database;
      // The temporary name keeps the extension of the named file, so the XML scanner works on a
      // file of the same kind.
      string readFile = hasFile ? fileInfo.FullName : Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString() + fileInfo.Extension);
      try
      {
        if (!hasFile)
          File.WriteAllBytes(readFile, sourceBytes);
        DataManagement.RecordBuilder* databaseBuilder = Module1.CreateRecordBuilder(factory, (uint)sizeof(Database), 3);
        manager->m_DatabaseRep.handle = Module1.GetRecordHandle(databaseBuilder);
        Database* databaseRecord = (Database*)Module1.GetRecord(databaseBuilder);
        // The file type comes from the named file, not from the temporary one.
        databaseRecord->FileType = GetDatabaseFileType(fileInfo.FullName);
        databaseRecord->DatabaseFile = Module1.CreatePoolString(factory, encoding.GetBytes(fileInfo.FullName));
        // A failed read does not stop the open. The NET objects are still created and the result
        // is FatalOpenError.
        readSucceeded = ReadDatabaseFile(databaseRecord->FileType, readFile, factory, openInfos, databaseBuilder, (FileReaders.IParseErrorManager*)manager->m_pParseErrorManager);
        database = CreateNETObjects(manager, databaseEnvironmentNET, new VLateInitInfos(networkInfo.UseLINChannelPostfix, networkInfo.CalculateUpdateBit));
        // sourceBytes is null only when a real file could not be read. That database has no BLOB,
        // so SerializeDatabase returns false for it.
        if (sourceBytes != null)
          database.m_DatabaseBLOB = Module1.CreateDatabaseBLOB(fileInfo.FullName, networkInfo.NetworkName, sourceBytes);
      }
      catch
      {
        // Only on an exception. The manager was never registered, so no other open can have found
        // it, and databaseOut stays null.
        Module1.DestroyBusinessObjectManager(manager);
        databaseEnvironmentNET.Dispose();
        throw;
      }
      finally
      {
        // Runs on success and failure alike. If writing the temporary file failed, File.Delete
        // does not throw for the missing file.
        Module1.delete((void*)factory);
        Module1.DestroyDatabaseOpenInfos(openInfos, 1u);
        if (!hasFile)
          File.Delete(readFile);
      }

      // Only a successful read of a real file can be shared. Failed opens and BLOB or stream opens
      // stay private to this open.
      if (readSucceeded && hasFile)
        Module1.RegisterOpenedBusinessObjectManager(manager);
      // Starts with one pool reference for this VDBManagerImpl and one open, matching the releases
      // in CloseDatabase.
      Module1.AddBusinessObjectManagerRef(manager);
      Module1.AddDatabaseRef(m_pMapDatabase2RefCounter, manager);
      m_MyDatabasesOrdered.Add(database);
      InvalidateCombinedObjectLists();
      databaseOut = database;
      return readSucceeded ? Vector.COMdbLib.OpenDatabaseResult.OpenSuccess : Vector.COMdbLib.OpenDatabaseResult.FatalOpenError;
    }

    // The business object manager of the newest opened version of the file identity (opened with the same openOptions),
    // if that version is the file on disk now (same size and time); null otherwise. Called under Module1.GetOpenedManagersLock().
    private unsafe DataManagement.VBusinessObjectManager* FindOpenedDatabase(DataManagement.FileIdentStructure_t* fileIdent, int openOptions)
    {
      List<Vector.COMdbLib.IDatabase> openedVersions = new List<Vector.COMdbLib.IDatabase>();
      foreach (IntPtr openedManager in Module1.GetOpenedBusinessObjectManagers())
      {
        DataManagement.VBusinessObjectManager* candidate = (DataManagement.VBusinessObjectManager*)openedManager;
        // Candidates need both the same identity and the same packed options.
        if (Module1.IsSameFileIdent(&candidate->m_FileIdent, fileIdent) && candidate->m_OpenOptions == openOptions)
          openedVersions.Add((Vector.COMdbLib.IDatabase)Module1.GetNETObjectList(candidate)[(int)candidate->m_DatabaseRep.handle]);
      }
      List<Vector.COMdbLib.IDatabase> newestVersion = new List<Vector.COMdbLib.IDatabase>();
      FilterNewDatabaseVersions(openedVersions, newestVersion);
      if (newestVersion.Count == 0)
        return null;
      DataManagement.FileIdentStructure_t* newestIdent = ((DatabaseImplBase)newestVersion[0]).GetFileIdentStructure();
      // Both halves of the write time and the size must match. If the file changed on disk since
      // it was opened, it is opened again instead of shared.
      if (newestIdent->m_FileSize != fileIdent->m_FileSize || newestIdent->m_FileTimeLow != fileIdent->m_FileTimeLow || newestIdent->m_FileTimeHigh != fileIdent->m_FileTimeHigh)
        return null;
      return ((VDatabase)newestVersion[0]).GetBusinessObjectManager();
    }

    // The file kind by the extension (.dbc, .ldf, .ncf; .xml and .arxml: FIBEX or AUTOSAR, told apart by the reader dispatch).
    private static Vector.COMdbLib.DatabaseFileType GetDatabaseFileType(string dbFile)
    {
      // The extension match is case-insensitive.
      switch (Path.GetExtension(dbFile).ToLowerInvariant())
      {
        case ".dbc":
          return Vector.COMdbLib.DatabaseFileType.kFileTypeDBC;
        case ".ldf":
          return Vector.COMdbLib.DatabaseFileType.kFileTypeLDF;
        case ".ncf":
          return Vector.COMdbLib.DatabaseFileType.kFileTypeNCF;
        case ".xml":
        case ".arxml":
          return Vector.COMdbLib.DatabaseFileType.kFileTypeXML;
        default:
          return Vector.COMdbLib.DatabaseFileType.kFileTypeUnspec;
      }
    }

    // The readers of the file kinds. A reader writes the records of its network into the factory's object pool, links the
    // network to the database record (Database.DBNetwork) and reports what it finds wrong with the line
    // (Module1.AddParseError); it returns false if the file can't be read or has errors (FatalOpenError).
    private static unsafe bool ReadDatabaseFile(Vector.COMdbLib.DatabaseFileType fileType, string dbFile, DataManagement.VBusinessObjectFactory* factory, DataManagement.DatabaseOpenInfos_InterfaceLevel* openInfos, DataManagement.RecordBuilder* database, FileReaders.IParseErrorManager* parseErrors)
    {
      switch (fileType)
      {
        case Vector.COMdbLib.DatabaseFileType.kFileTypeDBC:
          return FileReaders.DBC.DBCReader.ReadFile(dbFile, factory, openInfos, database, parseErrors);
        case Vector.COMdbLib.DatabaseFileType.kFileTypeLDF:
          return FileReaders.LDF.LDFReader.ReadFile(dbFile, factory, openInfos, database, parseErrors);
        case Vector.COMdbLib.DatabaseFileType.kFileTypeNCF:
          return FileReaders.NCF.NCFReader.ReadFile(dbFile, factory, openInfos, database, parseErrors);
        case Vector.COMdbLib.DatabaseFileType.kFileTypeXML:
          // The scan runs on the file actually read, which is the temporary file for BLOB or
          // stream bytes.
          FileReaders.NetworkScanner scanner = new FileReaders.NetworkScanner(new FileInfo(dbFile));
          if (scanner.GetFileType() == FileReaders.FileScanner._InternalXMLFileType.m_FibexXmlFile)
            return FIBEXReader.ReadFile(dbFile, factory, openInfos, database, parseErrors);
          if (scanner.GetFileType() == FileReaders.FileScanner._InternalXMLFileType.m_AutosarXmlFile)
            return Module1.ReadAutosarFile(dbFile, factory, openInfos, parseErrors);
          Module1.AddParseError(parseErrors, 0, "The XML file is neither a FIBEX nor an AUTOSAR file.");
          return false;
        default:
          Module1.AddParseError(parseErrors, 0, "Unknown database file type: " + Path.GetExtension(dbFile));
          return false;
      }
    }

    // One NET object per record (in handle order), then the late initialisation; returns the database object.
    private static unsafe VDatabase CreateNETObjects(DataManagement.VBusinessObjectManager* manager, DataManagement.IDatabaseEnvironmentNET databaseEnvironmentNET, ILateInitInfos lateInitInfos)
    {
      List<Vector.COMdbLib.ICOMdbLibObject> objects = Module1.GetNETObjectList(manager);
      DataManagement.IBusinessObjectLookupNET* boLookup = Module1.GetBusinessObjectLookupNet(manager);
      DataManagement.VObjectFactoryNET objectFactory = new DataManagement.VObjectFactoryNET();
      try
      {
        // Handle 0 is skipped. Objects are created in handle order up to m_BuilderCount - 1.
        for (uint handle = 1u; handle < manager->m_ObjectPool.m_BuilderCount; handle++)
        {
          objects.Add(objectFactory.CreateObject(Module1.GetPoolRecord(manager, handle), databaseEnvironmentNET, boLookup));
        }
      }
      finally
      {
        // The factory is disposed even when creating an object throws.
        objectFactory.Dispose();
      }
      // Runs only after every object exists, so late initialisation can look up any record's
      // object.
      Module1.RunLateInitialization(&manager->m_BusinessObjectLookupNET, lateInitInfos);
      VDatabase database = (VDatabase)objects[(int)manager->m_DatabaseRep.handle];
      database.InitializeOpenContext(manager);
      return database;
    }

    // One closing of a database of this manager. The last closing here takes it from Databases; when no manager holds it
    // any more, DatabaseClosed is raised, all its objects become invalid and its object pool is freed.
    public virtual unsafe void CloseDatabase(Vector.COMdbLib.IDatabase database)
    {
      DataManagement.VBusinessObjectManager* manager = GetBOMgrOfDatabase(database);
      // Closing a database this manager does not hold, or closing it more often than it was
      // opened, does nothing.
      if (Module1.GetDatabaseRefCount(m_pMapDatabase2RefCounter, manager) == 0u)
        return;
      // Returns while other opens of this database by this manager remain.
      if (Module1.ReleaseDatabaseRef(m_pMapDatabase2RefCounter, manager) != 0u)
        return;
      m_MyDatabasesOrdered.Remove(database);
      InvalidateCombinedObjectLists();

      bool lastReference;
      lock (Module1.GetOpenedManagersLock())
      {
        // Release and unregister happen together under the open lock. An open therefore never
        // finds a manager whose last reference is gone.
        lastReference = Module1.ReleaseBusinessObjectManagerRef(manager) == 0;
        if (lastReference)
          Module1.UnregisterOpenedBusinessObjectManager(manager);
      }
      if (!lastReference)
        return;

      VDatabase closedDatabase = (VDatabase)database;
      // Raised before the objects are invalidated, so handlers can still use them.
      closedDatabase.RaiseDatabaseClosed();
      foreach (Vector.COMdbLib.ICOMdbLibObject poolObject in Module1.GetNETObjectList(manager))
      {
        VCOMdbLibObjectImpl objectImpl = poolObject as VCOMdbLibObjectImpl;
        if (objectImpl != null)
          objectImpl.SetDatabaseInvalid();
      }
      DataManagement.VDatabaseEnvironmentNET databaseEnvironmentNET = (DataManagement.VDatabaseEnvironmentNET)closedDatabase.GetDatabaseEnvironment();
      databaseEnvironmentNET.SetDatabaseInvalid();
      databaseEnvironmentNET.Dispose();
      // The pool is freed last, after nothing refers to its records.
      Module1.DestroyBusinessObjectManager(manager);
    }

    // The environment variables of all databases, combined on demand.
    public virtual Vector.COMdbLib.IEnvVarSet EnvVars
    {
        get
        {
          // Built once and reused until InvalidateCombinedObjectLists drops it. Variables from
          // different databases are all added, with no merging.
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

    // One network info per network of the file (none if there is no such file): a DBC, LDF or NCF file has one network,
    // named after the file; a FIBEX file one per cluster, an AUTOSAR file one per CAN cluster, named as in the file.
    public virtual Vector.COMdbLib.INetworkInfoSet GetNetworkInfosOfDatabaseFile(string dbFile)
    {
      VNetworkInfoSet refNetworkInfoSet = new VNetworkInfoSet();
      refNetworkInfoSet.InitializeAsReadWriteList();
      // A null or empty name gives an empty set.
      if (string.IsNullOrEmpty(dbFile))
        return refNetworkInfoSet;
      FileInfo fileInfo = new FileInfo(dbFile);
      Vector.COMdbLib.DatabaseFileType fileType = GetDatabaseFileType(dbFile);
      List<KeyValuePair<string, FileReaders.FileScanner._InternalNetworkType>> networks = new List<KeyValuePair<string, FileReaders.FileScanner._InternalNetworkType>>();
      // A missing file or an unknown extension leaves the list empty.
      if (fileInfo.Exists && fileType == Vector.COMdbLib.DatabaseFileType.kFileTypeXML)
        networks = new FileReaders.NetworkScanner(fileInfo).ScanNetworks();
      else if (fileInfo.Exists && fileType != Vector.COMdbLib.DatabaseFileType.kFileTypeUnspec)
        networks.Add(new KeyValuePair<string, FileReaders.FileScanner._InternalNetworkType>(Path.GetFileNameWithoutExtension(dbFile),
          fileType == Vector.COMdbLib.DatabaseFileType.kFileTypeDBC ? FileReaders.FileScanner._InternalNetworkType.m_CAN : FileReaders.FileScanner._InternalNetworkType.m_LIN));
      foreach (KeyValuePair<string, FileReaders.FileScanner._InternalNetworkType> network in networks)
      {
        VNetworkInfo networkInfo = (VNetworkInfo)refNetworkInfoSet.CreateAndAddNetworkInfo();
        networkInfo.DatabaseFile = fileInfo.FullName;
        networkInfo.NetworkName = network.Key;
        networkInfo.m_TypeOfNetwork = (Vector.COMdbLib.NetworkType)network.Value;
      }
      return refNetworkInfoSet;
    }

    // Opens the network of each info with its options; the result and the database stay in the info. Infos on the same
    // file and network with the same options get the same (shared) database.
    public virtual void OpenDatabasesByNetworkInfos(Vector.COMdbLib.INetworkInfoSet networkInfos)
    {
      foreach (Vector.COMdbLib.INetworkInfo networkInfo in networkInfos)
      {
        VNetworkInfo vNetworkInfo = (VNetworkInfo)networkInfo;
        // A failed open of one info does not stop the loop, but an exception does.
        vNetworkInfo.m_OpenResult = OpenDatabaseByNetworkInfo(vNetworkInfo, ref vNetworkInfo.m_Database);
      }
    }

    // The database's BLOB (Module1.CreateDatabaseBLOB: its file, network and the file's bytes) into destinationMemory
    // (GetDatabaseByteLengthForSerialization bytes); false if it does not fit or the database has none.
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public virtual unsafe bool SerializeDatabase(Vector.COMdbLib.IDatabase database, byte[] destinationMemory)
    {
      byte[] blob = Module1.GetDatabaseBLOB(GetBOMgrOfDatabase(database));
      // If the destination is too small, nothing is copied.
      if (blob == null || destinationMemory.Length < blob.Length)
        return false;
      Buffer.BlockCopy(blob, 0, destinationMemory, 0, blob.Length);
      return true;
    }

    protected unsafe DataManagement.VBusinessObjectManager* GetBOMgrOfDatabase(Vector.COMdbLib.IDatabase database)
    {
      return ((VDatabase)database).GetBusinessObjectManager();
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
      // Works on a copy because CloseDatabase removes entries from m_MyDatabasesOrdered. Closing
      // repeats because each close releases only one open.
      List<Vector.COMdbLib.IDatabase> databases = new List<Vector.COMdbLib.IDatabase>(m_MyDatabasesOrdered);
      for (int i = databases.Count - 1; i >= 0; --i)
      {
        while (m_MyDatabasesOrdered.Contains(databases[i]))
          CloseDatabase(databases[i]);
      }
      FinalizeResources();
    }

    // Dispose(false): frees the native members.
    internal unsafe void FinalizeResources()
    {
      // Each member is nulled after it is freed, so a second call frees nothing twice.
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
