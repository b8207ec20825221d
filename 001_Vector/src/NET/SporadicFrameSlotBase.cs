/*
 * Extends a LIN schedule table slot for a SporadicFrameSlot record. The frame comes from the base
 * slot, and both LINFrame and LINSporadicFrame return it typed as ILINSporadicFrame.
 * InitializeDataLink must precede InitializeEnvironment, which queues the nested mediator. The
 * late-init pass then calls InternalDoLateInitialization through that mediator to fill m_DataBytes
 * from the derived class's ISporadicFrameSlot.
 */
using Vector.Util;
using Vector.COMdbLib;
using DataManagement;
using InternalStorage;
using InternalStorage.LIN;

namespace NET
{
    internal abstract class SporadicFrameSlotBase : LINScheduleTableSlotBase
    {
        #region Constructors and Destructors

        public unsafe SporadicFrameSlotBase()
            : base()
        {
            m_pSporadicFrameSlot = null;
            // Only the mediator is created here; if that throws, the finally block disposes the
            // base part before the exception propagates.
            bool throwingCtor = true;
            try
            {
                // construct objects implemented in NET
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

        private unsafe InternalStorage.LIN.SporadicFrameSlot* m_pSporadicFrameSlot;
        private SporadicFrameSlotBase.LateInitMediator m_LateInitMediator;

        #endregion

        #region get methods for the properties

        /// <summary>
        /// The override routes through LINSporadicFrame, so a caller of the base-typed property
        /// gets the same object after the cast.
        /// </summary>
        public override ILINFrame LINFrame
        {
            get
            {
                return (LINSporadicFrame);
            }
        }

        public virtual ILINSporadicFrame LINSporadicFrame
        {
            get
            {
                // The explicit cast throws InvalidCastException when the base frame is non-null
                // and not an ILINSporadicFrame; a null frame comes back as null.
                return (ILINSporadicFrame)base.LINFrame;
            }
        }

        #endregion

        #region Late Initialization support

        #region Late Initialization methods

        /// <summary>
        /// Method to finish object initialization. This method must only be called by the late initialization support methods.
        /// </summary>
        public void InternalDoLateInitialization(ILateInitInfos lateInitInfos)
        {
            // No references need resolving first, so the data bytes are filled directly.
            ScheduleTableSlotDataByteGenerator.FillDataBytes(ObtainISporadicFrameSlotRef(), m_DataBytes);
        }

        #endregion

        #endregion

        #region Methods

        public unsafe void InitializeDataLink(
            InternalStorage.LIN.SporadicFrameSlot* dataStruct
        )
        {
            // The base keeps the same record, viewed as a generic schedule table slot.
            base.InitializeDataLink((InternalStorage.LIN.LINScheduleTableSlot*)dataStruct);

            m_pSporadicFrameSlot = dataStruct;
        }

        public new unsafe void InitializeEnvironment(IBusinessObjectLookupNET* boLookup, IDatabaseEnvironmentNET databaseEnvironmentNET)
        {
            base.InitializeEnvironment(boLookup, databaseEnvironmentNET);
            AddLateInitObject(m_LateInitMediator);
        }

        #endregion

        #region Inner Types

        private class LateInitMediator : DataManagement.IBusinessObjectLateInitNET
        {

            ///This method is internaly used by the late initialization handling and must only be called by the late initialization support methods.
            public virtual void DoLateInitialization(ILateInitInfos lateInitInfos)
            {
                m_ObjImpl.InternalDoLateInitialization(lateInitInfos);
            }

            #region Constructors and Destructors

            public LateInitMediator(SporadicFrameSlotBase objImpl)
            {
                m_ObjImpl = objImpl;
            }
            #endregion

            #region Fields and Properties

            private SporadicFrameSlotBase m_ObjImpl;
            #endregion
        }
        #endregion

        #region Pure virtual functions

        /// <summary>
        /// The derived class returns its own ISporadicFrameSlot, which the data-byte fill reads.
        /// </summary>
        protected abstract Vector.COMdbLib.ISporadicFrameSlot ObtainISporadicFrameSlotRef();

        #endregion
    }
}
