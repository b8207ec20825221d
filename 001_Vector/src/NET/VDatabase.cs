/*
 * Wraps one opened database record as a managed IDatabase2, with the usual setup order:
 * InitializeDataLink, InitializeEnvironment copying the file path and info strings, then late
 * initialization resolving the network, attribute definitions, environment variables and global
 * value tables. InitializeOpenContext separately attaches the manager whose file identity
 * HasDatabaseChanged compares against and whose parse errors GetFormattedErrorString formats. The
 * two XML methods read m_DatabaseBLOB, which has to be set before either is called.
 * RaiseDatabaseClosed lets the closing code notify subscribers.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using Vector.COMdbLib;
using InternalStorage;
using DataManagement;

namespace NET
{
    /*
    ********************************
    VDatabase class
    ********************************
    */
    // An opened database (IDatabase2) on its Database record (factory 3). The open pipeline (VDBManagerImpl) gives it its
    // business object manager (file identity, parse errors) with InitializeOpenContext and raises DatabaseClosed.
    internal class VDatabase : DatabaseImplBase, IDatabase2, IDisposable
    {
        #region Fields

        private unsafe Database* m_pDatabase;
        /// <summary>
        /// Set only by InitializeOpenContext; GetBusinessObjectManager returns null before that
        /// call.
        /// </summary>
        private unsafe VBusinessObjectManager* m_pBOManager;

        private string m_DatabaseFile;
        private string m_OpenInfoString;
        private string m_LINLanguageVersion;

        private IDBNetwork m_DBNetwork;
        private FileReaders.ParseErrorList m_ParseErrors;
        private VAttributeDefinitionSet m_AttributeDefinitions;
        private VEnvVarSet m_EnvVars;
        private VGlobalValueTableSet m_GlobalValueTables;

        private LateInitMediator m_LateInitMediator;

        // The database's BLOB (Module1.CreateDatabaseBLOB, set by the open pipeline): serialization and XML access.
        internal byte[] m_DatabaseBLOB;

        #endregion
        #region Constructor

        public unsafe VDatabase()
        {
            m_pDatabase = null;
            m_pBOManager = null;
            m_LateInitMediator = new LateInitMediator(this);
        }

        #endregion
        #region IDatabase

        public virtual event EventHandler DatabaseClosed;

        public unsafe virtual DatabaseFileType FileType
        {
            get { return m_pDatabase->FileType; }
        }

        public virtual string DatabaseFile
        {
            get { return m_DatabaseFile; }
        }

        public virtual string OpenInfoString
        {
            get { return m_OpenInfoString; }
        }

        public virtual IDBNetwork DBNetwork
        {
            get { return m_DBNetwork; }
        }

        public virtual IAttributeDefinitionSet AttributeDefinitions
        {
            get { return m_AttributeDefinitions; }
        }

        public virtual IEnvVarSet EnvVars
        {
            get { return m_EnvVars; }
        }

        // Only FIBEX files have a FIBEX version.
        public virtual IFIBEXVersion FIBEXVersion
        {
            get
            {
                // A new VFIBEXVersion is built on every read; non-XML files and converted ASR
                // files give null.
                if (FileType != DatabaseFileType.kFileTypeXML || IsConvertedASRFile())
                    return null;
                unsafe { return new VFIBEXVersion(GetStringFromCString(m_pDatabase->Version)); }
            }
        }

        public virtual string LINLanguageVersion
        {
            get { return m_LINLanguageVersion; }
        }

        // The file on disk is no longer the one that was read (other size or time, or gone).
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe virtual bool HasDatabaseChanged()
        {
            // Needs InitializeEnvironment to have set the path and InitializeOpenContext to have
            // set m_pFileIdentStructure; a missing file counts as changed without reading the
            // stored identity.
            FileInfo fileInfo = new FileInfo(m_DatabaseFile);
            if (!fileInfo.Exists)
                return true;
            // The 64-bit write time is split into two 32-bit halves to match the stored identity:
            // 0x0000000500000007 compares 7 with the low half and 5 with the high half; the length
            // is likewise cut to its low 32 bits.
            long fileTime = fileInfo.LastWriteTimeUtc.ToFileTimeUtc();
            return (uint)fileInfo.Length != m_pFileIdentStructure->m_FileSize
                || (uint)fileTime != m_pFileIdentStructure->m_FileTimeLow
                || (uint)(fileTime >> 32) != m_pFileIdentStructure->m_FileTimeHigh;
        }

        // The errors found when the file was read, one per line with its line number.
        public virtual string GetFormattedErrorString(ushort countryCode)
        {
            // Uses the path read at environment setup and the caller's country code; m_ParseErrors
            // is null until InitializeOpenContext.
            return m_ParseErrors.Format(m_DatabaseFile, countryCode);
        }

        // The query runs on the XML file in the database's BLOB.
        public unsafe virtual XMLAccessResult ExecuteXPathQuery(string xpathQuery, ref string queryResult)
        {
            // Returns before touching the BLOB for non-XML files, leaving queryResult unchanged.
            if (FileType != DatabaseFileType.kFileTypeXML)
                return XMLAccessResult.XMLAccessNoXMLSource;
            // Pinning keeps the BLOB at a fixed address while native code reads it; the pin ends
            // with the fixed block, after the finally has destroyed the helper.
            fixed (byte* blob = m_DatabaseBLOB)
            {
                ComBridge.XPathQueryHelper* helper = (ComBridge.XPathQueryHelper*)Module1.CreateXPathQueryHelper(blob, (uint)m_DatabaseBLOB.Length);
                try
                {
                    // The managed helper is recovered from a GCHandle whose value is read out of
                    // the native helper, and its bool result is mapped to success or query error.
                    XPathQueryHelper queryHelper = (XPathQueryHelper)GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)helper + 4))).Target;
                    return queryHelper.ExecuteXPathQuery(xpathQuery, ref queryResult) ? XMLAccessResult.XMLAccessSuccess : XMLAccessResult.XMLAccessQueryError;
                }
                finally
                {
                    // Runs whether the query returns or throws, so the native helper is released
                    // on both paths.
                    Module1.DestroyXPathQueryHelper(helper);
                }
            }
        }

        // A read-only stream of the XML file in the database's BLOB.
        public virtual XMLAccessResult GetXMLStream(ref Stream xmlStream)
        {
            if (FileType != DatabaseFileType.kFileTypeXML)
                return XMLAccessResult.XMLAccessNoXMLSource;
            string databaseFile = null, networkName = null;
            byte[] xml = null;
            // The BLOB also yields the file name and network name; only the XML bytes are used.
            Module1.ReadDatabaseBLOB(m_DatabaseBLOB, ref databaseFile, ref networkName, ref xml);
            // Opened with writable set to false, so writes to the returned stream throw
            // NotSupportedException.
            xmlStream = new MemoryStream(xml, false);
            return XMLAccessResult.XMLAccessSuccess;
        }

        public virtual IGlobalValueTableSet GlobalValueTables
        {
            get { return m_GlobalValueTables; }
        }

        #endregion
        #region IDatabase2

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe virtual bool IsConvertedASRFile()
        {
            return m_pDatabase->IsConvertedASRFile != 0;
        }

        #endregion
        #region Open and close (VDBManagerImpl)

        // The manager of the database's pool: its file identity and its parse errors.
        internal unsafe void InitializeOpenContext(VBusinessObjectManager* manager)
        {
            m_pBOManager = manager;
            // Points into the manager's own storage, so HasDatabaseChanged reads the identity held
            // by the manager.
            m_pFileIdentStructure = &manager->m_FileIdent;
            m_ParseErrors = Module1.GetParseErrorList((FileReaders.IParseErrorManager*)manager->m_pParseErrorManager);
        }

        internal unsafe VBusinessObjectManager* GetBusinessObjectManager()
        {
            return m_pBOManager;
        }

        internal IDatabaseEnvironmentNET GetDatabaseEnvironment()
        {
            return m_DatabaseEnvironmentNET;
        }

        internal void RaiseDatabaseClosed()
        {
            // Copying the delegate first means a handler removed between the null check and the
            // call cannot cause a NullReferenceException.
            EventHandler handler = DatabaseClosed;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        #endregion
        #region Initialization

        public unsafe void InitializeDataLink(Database* dataStruct)
        {
            base.InitializeDataLink((PoolObject*)dataStruct);
            m_pDatabase = dataStruct;
        }

        public new unsafe void InitializeEnvironment(IBusinessObjectLookupNET* boLookup, IDatabaseEnvironmentNET databaseEnvironmentNET)
        {
            base.InitializeEnvironment(boLookup, databaseEnvironmentNET);
            m_DatabaseFile = GetStringFromCString(m_pDatabase->DatabaseFile);
            m_OpenInfoString = GetStringFromCString(m_pDatabase->OpenInfoString);
            m_LINLanguageVersion = GetStringFromCString(m_pDatabase->LINLanguageVersion);
            AddLateInitObject(m_LateInitMediator);
        }

        // All NET objects exist: resolve the references.
        public unsafe void InternalDoLateInitialization(ILateInitInfos lateInitInfos)
        {
            // The cast assumes the referenced record resolves to an IDBNetwork; global value
            // tables use FillSet while the other two sets load from rep lists.
            m_DBNetwork = (IDBNetwork)GetPoolObject(m_pDatabase->DBNetwork);
            m_AttributeDefinitions = new VAttributeDefinitionSet();
            m_AttributeDefinitions.InitializeFromPoolObjectRepList(m_pBOLookup, m_pPoolObject, &m_pDatabase->AttributeDefinitions);
            m_EnvVars = new VEnvVarSet();
            m_EnvVars.InitializeFromPoolObjectRepList(m_pBOLookup, m_pPoolObject, &m_pDatabase->EnvVars);
            m_GlobalValueTables = new VGlobalValueTableSet();
            FillSet(m_GlobalValueTables, &m_pDatabase->GlobalValueTables);
        }

        #endregion
        #region IDisposable

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            // Dispose(bool) is empty here, so this only suppresses finalization; the BLOB and the
            // manager pointer are left as they are.
            GC.SuppressFinalize(this);
        }

        #endregion
        #region Inner classes

        private class LateInitMediator : IBusinessObjectLateInitNET
        {
            VDatabase m_ObjImpl;
            public virtual void DoLateInitialization(ILateInitInfos lateInitInfos)
            {
                m_ObjImpl.InternalDoLateInitialization(lateInitInfos);
            }

            public LateInitMediator(VDatabase objImpl)
            {
                m_ObjImpl = objImpl;
            }
        }

        #endregion
    }
}
