/*
 * Links one signal to its signal group over a native record, in two phases. InitializeDataLink
 * stores the record. InitializeEnvironment registers a private mediator for late initialisation.
 * Once all NET objects exist, the mediator's callback turns the record's pool references into the
 * SignalGroup and Signal objects. Before that callback, both properties are null.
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
    VMappedGroupSignal class
    ********************************
    */
    // A signal of a signal group (IMappedGroupSignal) on its MappedGroupSignal record (factory 7).
    internal class VMappedGroupSignal : VCOMdbLibObjectImpl, IMappedGroupSignal, IDisposable
    {
        #region Fields

        private unsafe MappedGroupSignal* m_pMappedGroupSignal;

        private ISignalGroup m_SignalGroup;
        private ISignal m_Signal;

        private LateInitMediator m_LateInitMediator;

        #endregion
        #region Constructor

        public unsafe VMappedGroupSignal()
        {
            m_pMappedGroupSignal = null;
            // Created in the constructor so that it already exists when InitializeEnvironment
            // registers it.
            m_LateInitMediator = new LateInitMediator(this);
        }

        #endregion
        #region IMappedGroupSignal

        public virtual ISignalGroup SignalGroup
        {
            get { return m_SignalGroup; }
        }

        public virtual ISignal Signal
        {
            get { return m_Signal; }
        }

        #endregion
        #region Initialization

        public unsafe void InitializeDataLink(MappedGroupSignal* dataStruct)
        {
            base.InitializeDataLink((PoolObject*)dataStruct);
            m_pMappedGroupSignal = dataStruct;
        }

        public new unsafe void InitializeEnvironment(IBusinessObjectLookupNET* boLookup, IDatabaseEnvironmentNET databaseEnvironmentNET)
        {
            base.InitializeEnvironment(boLookup, databaseEnvironmentNET);
            // Registers the mediator instead of this object, which keeps the late-init interface
            // off the public class.
            AddLateInitObject(m_LateInitMediator);
        }

        // All NET objects exist: resolve the references.
        public unsafe void InternalDoLateInitialization(ILateInitInfos lateInitInfos)
        {
            // The pool objects must already exist, which is why this runs late. An object of
            // another type makes the cast throw.
            m_SignalGroup = (ISignalGroup)GetPoolObject(m_pMappedGroupSignal->SignalGroup);
            m_Signal = (ISignal)GetPoolObject(m_pMappedGroupSignal->Signal);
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
        /// Forwards the late-init callback to the owning object's internal method, holding only a
        /// reference to that owner.
        /// </summary>
        private class LateInitMediator : IBusinessObjectLateInitNET
        {
            VMappedGroupSignal m_ObjImpl;
            public virtual void DoLateInitialization(ILateInitInfos lateInitInfos)
            {
                m_ObjImpl.InternalDoLateInitialization(lateInitInfos);
            }

            public LateInitMediator(VMappedGroupSignal objImpl)
            {
                m_ObjImpl = objImpl;
            }
        }

        #endregion
    }
}
