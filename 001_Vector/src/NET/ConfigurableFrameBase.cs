/*
 * Exposes a LIN configurable-frame entry over a native ConfigurableFrame record, with a position
 * index, an optional message ID and a reference to a LIN frame. InitializeDataLink stores the
 * record pointer, and InitializeEnvironment registers a late-init forwarder. When that forwarder
 * is called, it resolves the frame from the object pool. Unlike the slot classes, it implements
 * IDisposable itself.
 */
using System;
using Vector.Util;
using Vector.COMdbLib;
using DataManagement;
using InternalStorage;
using InternalStorage.LIN;

namespace NET
{
    internal class ConfigurableFrameBase : VCOMdbLibObjectImpl, System.IDisposable
    {
        #region Constructors and Destructors

        /// <summary>
        /// The frame reference is created empty here and filled only during late initialization.
        /// </summary>
        public unsafe ConfigurableFrameBase()
        {
            m_pConfigurableFrame = null;
            m_LINFrame = new LINFrameReference();
        }

        #endregion

        #region Fields and Properties

        /// <summary>
        /// Native record; the same address is given to the base as a generic PoolObject pointer.
        /// </summary>
        private unsafe InternalStorage.LIN.ConfigurableFrame* m_pConfigurableFrame;
        private readonly LINFrameReference m_LINFrame;

        #endregion

        #region get methods for the properties
        public virtual unsafe uint PositionIndex
        {
            get
            {
                return m_pConfigurableFrame->m_PositionIndex;
            }
        }

        /// <summary>
        /// Returns the frame held by the reference, which is set only after late initialization.
        /// </summary>
        public virtual ILINFrame LINFrame
        {
            get
            {
                return m_LINFrame.Get();
            }
        }

        #endregion

        #region get methods for optional property

        /// <summary>
        /// Returns NotAvailable, without touching valueOut, when the rfstMessageID bit is clear.
        /// Otherwise it copies m_MessageID and returns Available.
        /// </summary>
        public virtual unsafe IOptionalPropertyResult GetMessageID(
            ref uint valueOut
        )
        {
            ConfigurableFrame* pConfigurableFrame = m_pConfigurableFrame;
            if ((pConfigurableFrame->m_optionalPropertiesFlags & PropertyFlags.rfstMessageID) == 0)
            {
                return (((m_DatabaseEnvironmentNET.GetOptionalPropertyResult_NotAvailable())));
            }
            valueOut = pConfigurableFrame->m_MessageID;
            return (((m_DatabaseEnvironmentNET.GetOptionalPropertyResult_Available())));
        }

        #endregion

        #region Methods

        #region CAN-private methods

        #endregion

        public unsafe void InitializeDataLink(
            InternalStorage.LIN.ConfigurableFrame* dataStruct
        )
        {
            // The record is passed on as a plain PoolObject, not as a schedule-table slot, because
            // this class derives directly from VCOMdbLibObjectImpl.
            base.InitializeDataLink((InternalStorage.PoolObject*)dataStruct);
            

            m_pConfigurableFrame = dataStruct;
            
        }

        public new unsafe void InitializeEnvironment(IBusinessObjectLookupNET* boLookup, IDatabaseEnvironmentNET databaseEnvironmentNET)
        {
            base.InitializeEnvironment(boLookup, databaseEnvironmentNET);
            // Registers a delegate-based forwarder to InternalDoLateInitialization instead of a
            // stored mediator object.
            AddLateInitObject(new LateInitForwarder(InternalDoLateInitialization));
        }

        // All NET objects exist: the frame.
        public unsafe void InternalDoLateInitialization(ILateInitInfos lateInitInfos)
        {
            // Needs the record pointer, so InitializeDataLink must come before late
            // initialization.
            m_LINFrame.Init((ILINFrame)GetPoolObject(m_pConfigurableFrame->LINFrame));
        }

        /// <summary>
        /// Only a disposing call does any work, and it releases just the frame reference.
        /// </summary>
        protected virtual void Dispose(bool fDisposing)
        {
            if (fDisposing)
            {
                try
                {
                    
                }
                finally
                {
                    m_LINFrame.Dispose();
                }
            }
        }

        #endregion

        #region Fields and Properties

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Runs the disposing path and then tells the garbage collector that no finalization is
        /// needed for this object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
