/*
 * Wraps one native SignalGroup record as a managed ISignalGroup, set up in three steps that must
 * run in this order. InitializeDataLink stores the record pointer and also passes it to the base
 * class. InitializeEnvironment copies the name and comment out of the record and registers the
 * late-init mediator. The late initialization then resolves the network reference and builds the
 * mapped group signal set. Until that last step has run, DBNetwork and MappedGroupSignals return
 * null. Bitcount dereferences the record on every call, so the record must stay valid for as long
 * as this object is used.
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
    VSignalGroup class
    ********************************
    */
    // A signal group of a network (ISignalGroup; DBC: SIG_GROUP_) on its SignalGroup record (factory 9).
    internal class VSignalGroup : VCOMdbLibObjectImpl, ISignalGroup, IDisposable
    {
        #region Fields

        /// <summary>
        /// Null until InitializeDataLink. Bitcount, InitializeEnvironment and
        /// InternalDoLateInitialization all dereference it, so each of them needs it to be set
        /// first.
        /// </summary>
        private unsafe SignalGroup* m_pSignalGroup;

        private string m_Name;
        private string m_Comment;

        private IDBNetwork m_DBNetwork;
        private VMappedGroupSignalSet m_MappedGroupSignals;

        /// <summary>
        /// Created in the constructor and registered by InitializeEnvironment. A
        /// DoLateInitialization call on it runs InternalDoLateInitialization for this object.
        /// </summary>
        private LateInitMediator m_LateInitMediator;

        #endregion
        #region Constructor

        public unsafe VSignalGroup()
        {
            m_pSignalGroup = null;
            m_LateInitMediator = new LateInitMediator(this);
        }

        #endregion
        #region ISignalGroup

        public virtual string Name
        {
            get { return m_Name; }
        }

        public virtual string Comment
        {
            get { return m_Comment; }
        }

        public unsafe virtual uint Bitcount
        {
            // Read from the record on every access, unlike Name and Comment, which are copied
            // once.
            get { return m_pSignalGroup->Bitcount; }
        }

        public virtual IDBNetwork DBNetwork
        {
            get { return m_DBNetwork; }
        }

        public virtual IMappedGroupSignalSet MappedGroupSignals
        {
            get { return m_MappedGroupSignals; }
        }

        #endregion
        #region Initialization

        public unsafe void InitializeDataLink(SignalGroup* dataStruct)
        {
            base.InitializeDataLink((PoolObject*)dataStruct);
            m_pSignalGroup = dataStruct;
        }

        /// <summary>
        /// `new` hides the base method, so a call made through a base-typed reference skips the
        /// string copies and the late-init registration.
        /// </summary>
        public new unsafe void InitializeEnvironment(IBusinessObjectLookupNET* boLookup, IDatabaseEnvironmentNET databaseEnvironmentNET)
        {
            base.InitializeEnvironment(boLookup, databaseEnvironmentNET);
            // The strings are copied into managed fields here, so Name and Comment return these
            // copies from then on.
            m_Name = GetStringFromCString(m_pSignalGroup->Name);
            m_Comment = GetStringFromCString(m_pSignalGroup->Comment);
            // Registered here but run later, because the network and the group signals it refers
            // to are resolved only in the late step.
            AddLateInitObject(m_LateInitMediator);
        }

        // All NET objects exist: resolve the references and fill the sets.
        public unsafe void InternalDoLateInitialization(ILateInitInfos lateInitInfos)
        {
            // Hard cast: if the pooled object for this reference is not an IDBNetwork, the cast
            // throws InvalidCastException.
            m_DBNetwork = (IDBNetwork)GetPoolObject(m_pSignalGroup->DBNetwork);
            // A fresh set is built on each call, so running late initialization again replaces the
            // set instead of adding to it.
            m_MappedGroupSignals = new VMappedGroupSignalSet();
            FillSet(m_MappedGroupSignals, &m_pSignalGroup->MappedGroupSignals);
        }

        #endregion
        #region IDisposable

        /// <summary>
        /// Releases nothing, and the SignalGroup record the pointer refers to is not freed by this
        /// object.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
        #region Inner classes

        private class LateInitMediator : IBusinessObjectLateInitNET
        {
            VSignalGroup m_ObjImpl;
            public virtual void DoLateInitialization(ILateInitInfos lateInitInfos)
            {
                m_ObjImpl.InternalDoLateInitialization(lateInitInfos);
            }

            public LateInitMediator(VSignalGroup objImpl)
            {
                m_ObjImpl = objImpl;
            }
        }

        #endregion
    }
}
