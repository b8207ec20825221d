/*
 * Exposes a LIN diagnostic-frame schedule-table slot as a managed object over a native
 * DiagnosticFrameSlot record. Its frame is an unconditional frame looked up in the pool from the
 * LINFrame entry of the record's embedded schedule-table slot part. The base LINFrame property is
 * overridden to return that frame. Set-up runs through construction, InitializeDataLink,
 * InitializeEnvironment and a late-init callback that resolves the frame and then fills the base
 * slot's data bytes.
 */
using Vector.Util;
using Vector.COMdbLib;
using DataManagement;
using InternalStorage;
using InternalStorage.LIN;

namespace NET
{
    internal abstract class DiagnosticFrameSlotBase : LINScheduleTableSlotBase
    {
        #region Constructors and Destructors

        public unsafe DiagnosticFrameSlotBase()
            : base()
        {
            // The record pointer is null until InitializeDataLink, so late initialization must not
            // come before it.
            m_pDiagnosticFrameSlot = null;
            // Stays true until the holder and mediator both exist; on a throw, the finally
            // disposes the base part because the caller never gets the object.
            bool throwingCtor = true;
            try
            {
                // construct objects implemented in NET
                m_DiagnosticFrame = new UnconditionalFrameHolder();
                m_LateInitMediator = new LateInitMediator(this);

                throwingCtor = false;
            }
            finally
            {
                if (throwingCtor == true)
                {
                    base.Dispose(true);
                }
            }
        }

        #endregion

        #region Fields and Properties

        private unsafe InternalStorage.LIN.DiagnosticFrameSlot* m_pDiagnosticFrameSlot;
        /// <summary>
        /// Holds the unconditional frame resolved during late initialization; until then Get
        /// returns null.
        /// </summary>
        private readonly UnconditionalFrameHolder m_DiagnosticFrame;
        private DiagnosticFrameSlotBase.LateInitMediator m_LateInitMediator;

        #endregion

        /// <summary>
        /// Routes the base class's frame accessor to the diagnostic frame, so both return the same
        /// object.
        /// </summary>
        public override ILINFrame LINFrame
        {
            get
            {
                return (DiagnosticFrame);
            }
        }

        #region get methods for the properties

        public virtual ILINUnconditionalFrame DiagnosticFrame
        {
            get
            {
                return m_DiagnosticFrame.Get();
            }
        }

        #endregion

        #region get methods for optional property

        #endregion

        #region Late Initialization support

        #region Late Initialization methods

        /// <summary>
        /// Method to finish object initialization. This method must only be called by the late initialization support methods.
        /// </summary>
        public unsafe void InternalDoLateInitialization(ILateInitInfos lateInitInfos)
        {
            // Reads the frame entry from the record's embedded m_LINScheduleTableSlot part and
            // casts the pool object to an unconditional frame.
            m_DiagnosticFrame.Init((ILINUnconditionalFrame)GetPoolObject(m_pDiagnosticFrameSlot->m_LINScheduleTableSlot.LINFrame));
            // Runs after the frame is stored, so FillDataBytes sees it when reading the slot's
            // interface; the bytes go into the base class's m_DataBytes.
            ScheduleTableSlotDataByteGenerator.FillDataBytes(ObtainIDiagnosticFrameSlotRef(), m_DataBytes);

            
        }

        #endregion

        #endregion

        #region Interface implementation

        #region VCOMdbLibObjectImpl and ObjNET overrides

        /// <summary>
        /// The base is released before the frame holder, which is disposed in a finally so it runs
        /// even if the base throws; a non-disposing call only forwards to the base.
        /// </summary>
        protected override void Dispose(bool fDisposing)
        {
            if (fDisposing)
            {
                try
                {
                    
                }
                finally
                {
                    try
                    {
                        base.Dispose(true);
                    }
                    finally
                    {
                        m_DiagnosticFrame.Dispose();
                    }
                }
            }
            else
                base.Dispose(false);
        }

        #endregion

        #endregion

        #region Methods

        #region CAN-private methods

        #endregion

        /// <summary>
        /// Hands the same address to the base as its slot record and keeps the typed pointer for
        /// the frame lookup.
        /// </summary>
        public unsafe void InitializeDataLink(
            InternalStorage.LIN.DiagnosticFrameSlot* dataStruct
        )
        {
            base.InitializeDataLink((InternalStorage.LIN.LINScheduleTableSlot*)dataStruct);
            

            m_pDiagnosticFrameSlot = dataStruct;
            
        }

        /// <summary>
        /// Hides the base method; the mediator is registered only when this version runs, and that
        /// registration is what triggers the frame lookup.
        /// </summary>
        public new unsafe void InitializeEnvironment(IBusinessObjectLookupNET* boLookup, IDatabaseEnvironmentNET databaseEnvironmentNET)
        {
            base.InitializeEnvironment(boLookup, databaseEnvironmentNET);
            AddLateInitObject(m_LateInitMediator);
        }

        #endregion

        #region Fields and Properties

        #endregion

        #region Inner Types

        /// <summary>
        /// Adapter registered with AddLateInitObject that forwards the callback to the owning slot.
        /// </summary>
        private class LateInitMediator : DataManagement.IBusinessObjectLateInitNET
        {

            ///This method is internaly used by the late initialization handling and must only be called by the late initialization support methods.
            public virtual void DoLateInitialization(ILateInitInfos lateInitInfos)
            {
                m_ObjImpl.InternalDoLateInitialization(lateInitInfos);
            }

            #region Constructors and Destructors

            public LateInitMediator(DiagnosticFrameSlotBase objImpl)
            {
                m_ObjImpl = objImpl;
            }
            #endregion

            #region Fields and Properties

            private DiagnosticFrameSlotBase m_ObjImpl;
            #endregion
        }
        #endregion

        #region Pure virtual functions

        /// <summary>
        /// Returns the interface view that FillDataBytes reads during late initialization.
        /// </summary>
        protected abstract Vector.COMdbLib.IDiagnosticFrameSlot ObtainIDiagnosticFrameSlotRef();

        #endregion
    }
}
