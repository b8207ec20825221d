/*
 * Wraps one native GlobalValueTable record as an IGlobalValueTable. Setup runs in order:
 * InitializeDataLink stores the record pointer, InitializeEnvironment copies the name and
 * registers a LateInitMediator, and the mediator later calls InternalDoLateInitialization. That
 * call resolves the owning database and builds the textual encodings. Name is therefore set after
 * InitializeEnvironment, while Database and TextualEncodingAccess stay null until late
 * initialization.
 */
using System;
using System.Runtime.InteropServices;
using Vector.COMdbLib;
using InternalStorage;
using DataManagement;

namespace NET
{
    /*
    ********************************
    VGlobalValueTable class
    ********************************
    */
    // A value table of the database (IGlobalValueTable; DBC: VAL_TABLE_) on its GlobalValueTable record (factory 15).
    internal class VGlobalValueTable : VCOMdbLibObjectImpl, IGlobalValueTable, IDisposable
    {
        #region Fields

        /// <summary>
        /// Null until InitializeDataLink. InitializeEnvironment already dereferences it, so the
        /// data link must come first.
        /// </summary>
        private unsafe InternalStorage.Common.GlobalValueTable* m_pGlobalValueTable;

        private string m_Name;
        private IDatabase m_Database;
        private VTextualEncodingAccess m_TextualEncodingAccess;

        private LateInitMediator m_LateInitMediator;

        #endregion
        #region Constructor

        public unsafe VGlobalValueTable()
        {
            m_pGlobalValueTable = null;
            m_LateInitMediator = new LateInitMediator(this);
        }

        #endregion
        #region IGlobalValueTable

        public virtual string Name
        {
            get { return m_Name; }
        }

        public virtual ITextualEncodingAccess TextualEncodingAccess
        {
            get { return m_TextualEncodingAccess; }
        }

        public virtual IDatabase Database
        {
            get { return m_Database; }
        }

        #endregion
        #region Initialization

        public unsafe void InitializeDataLink(InternalStorage.Common.GlobalValueTable* dataStruct)
        {
            base.InitializeDataLink((PoolObject*)dataStruct);
            m_pGlobalValueTable = dataStruct;
        }

        public new unsafe void InitializeEnvironment(IBusinessObjectLookupNET* boLookup, IDatabaseEnvironmentNET databaseEnvironmentNET)
        {
            base.InitializeEnvironment(boLookup, databaseEnvironmentNET);
            // The name needs no other NET object, so it is copied here rather than during late
            // initialization.
            m_Name = GetStringFromCString(m_pGlobalValueTable->Name);
            AddLateInitObject(m_LateInitMediator);
        }

        // All NET objects exist: resolve the references and fill the sets.
        public unsafe void InternalDoLateInitialization(ILateInitInfos lateInitInfos)
        {
            // GetPoolObject maps the record's database reference to its NET object; the cast
            // throws InvalidCastException if that object isn't an IDatabase.
            m_Database = (IDatabase)GetPoolObject(m_pGlobalValueTable->Database);
            // Passes the field's address, so the helper reads the record's encoding list in place.
            m_TextualEncodingAccess = VTextualEncodingAccess.CreateFromPoolObjectRepList(m_pBOLookup, m_pPoolObject, &m_pGlobalValueTable->TextualEncodings, m_DatabaseEnvironmentNET);
        }

        #endregion
        #region IDisposable

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            // Tells the runtime to skip this object's finalizer after an explicit Dispose.
            GC.SuppressFinalize(this);
        }

        #endregion
        #region Inner classes

        /// <summary>
        /// Adapts this object to IBusinessObjectLateInitNET, which VGlobalValueTable doesn't
        /// implement itself, by forwarding DoLateInitialization to it.
        /// </summary>
        private class LateInitMediator : IBusinessObjectLateInitNET
        {
            VGlobalValueTable m_ObjImpl;
            public virtual void DoLateInitialization(ILateInitInfos lateInitInfos)
            {
                m_ObjImpl.InternalDoLateInitialization(lateInitInfos);
            }

            public LateInitMediator(VGlobalValueTable objImpl)
            {
                m_ObjImpl = objImpl;
            }
        }

        #endregion
    }
}
