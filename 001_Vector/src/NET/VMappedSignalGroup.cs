/*
 * Places a signal group in a frame or PDU over a native record. Startbit reads the record directly
 * once InitializeDataLink has stored it. The frame or PDU, the group and the set of mapped signals
 * are filled only when the mediator registered in InitializeEnvironment calls back during late
 * initialisation. Before that callback, all three return null.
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
    VMappedSignalGroup class
    ********************************
    */
    // A signal group in a frame or PDU (IMappedSignalGroup) on its MappedSignalGroup record (factory 8).
    internal class VMappedSignalGroup : VCOMdbLibObjectImpl, IMappedSignalGroup, IDisposable
    {
        #region Fields

        private unsafe MappedSignalGroup* m_pMappedSignalGroup;

        private IFrameOrPDU m_FrameOrPDU;
        private ISignalGroup m_SignalGroup;
        private VMappedSignalSet m_MappedSignals;

        private LateInitMediator m_LateInitMediator;

        #endregion
        #region Constructor

        public unsafe VMappedSignalGroup()
        {
            m_pMappedSignalGroup = null;
            m_LateInitMediator = new LateInitMediator(this);
        }

        #endregion
        #region IMappedSignalGroup

        public unsafe virtual uint Startbit
        {
            // Needs only InitializeDataLink, unlike the reference properties below.
            get { return m_pMappedSignalGroup->Startbit; }
        }

        public virtual IFrameOrPDU FrameOrPDU
        {
            get { return m_FrameOrPDU; }
        }

        public virtual ISignalGroup SignalGroup
        {
            get { return m_SignalGroup; }
        }

        public virtual IMappedSignalSet MappedSignals
        {
            // Null until late initialisation has built the set.
            get { return m_MappedSignals; }
        }

        #endregion
        #region Initialization

        public unsafe void InitializeDataLink(MappedSignalGroup* dataStruct)
        {
            base.InitializeDataLink((PoolObject*)dataStruct);
            m_pMappedSignalGroup = dataStruct;
        }

        public new unsafe void InitializeEnvironment(IBusinessObjectLookupNET* boLookup, IDatabaseEnvironmentNET databaseEnvironmentNET)
        {
            base.InitializeEnvironment(boLookup, databaseEnvironmentNET);
            // The mediator, rather than this object, receives the late-init callback.
            AddLateInitObject(m_LateInitMediator);
        }

        // All NET objects exist: resolve the references and fill the sets.
        public unsafe void InternalDoLateInitialization(ILateInitInfos lateInitInfos)
        {
            // Pool references resolve only once all NET objects exist, which is why this runs
            // late.
            m_FrameOrPDU = (IFrameOrPDU)GetPoolObject(m_pMappedSignalGroup->FrameOrPDU);
            m_SignalGroup = (ISignalGroup)GetPoolObject(m_pMappedSignalGroup->SignalGroup);
            // A new set is built on each call, so a repeated late initialisation replaces the
            // earlier set.
            m_MappedSignals = new VMappedSignalSet();
            // Passes the address of the list embedded in the record, from which FillSet adds the
            // mapped signals.
            FillSet(m_MappedSignals, &m_pMappedSignalGroup->MappedSignals);
        }

        #endregion
        #region IDisposable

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

        /// <summary>
        /// Forwards the late-init callback to the owning object's internal method.
        /// </summary>
        private class LateInitMediator : IBusinessObjectLateInitNET
        {
            VMappedSignalGroup m_ObjImpl;
            public virtual void DoLateInitialization(ILateInitInfos lateInitInfos)
            {
                m_ObjImpl.InternalDoLateInitialization(lateInitInfos);
            }

            public LateInitMediator(VMappedSignalGroup objImpl)
            {
                m_ObjImpl = objImpl;
            }
        }

        #endregion
    }
}
