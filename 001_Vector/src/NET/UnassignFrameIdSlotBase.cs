/*
 * Extends a LIN schedule table slot for an UnassignFrameIdSlot record, which names a slave node
 * and the frame to unassign. InitializeDataLink stores the record pointer and passes it to the
 * base, and InitializeEnvironment then queues the nested mediator. In the late-init pass,
 * InternalDoLateInitialization resolves both references into NET objects. It then fills
 * m_DataBytes through the derived class's IUnassignFrameIdSlot.
 */
using Vector.Util;
using Vector.COMdbLib;
using DataManagement;
using InternalStorage;
using InternalStorage.LIN;

namespace NET
{
    internal abstract class UnassignFrameIdSlotBase : LINScheduleTableSlotBase
    {
        #region Constructors and Destructors

        public unsafe UnassignFrameIdSlotBase()
            : base()
        {
            m_pUnassignFrameIdSlot = null;
            // If any of the three allocations throws, the finally block disposes the base part
            // before the exception leaves; otherwise the flag is cleared at the end.
            bool throwingCtor = true;
            try
            {
                // construct objects implemented in NET
                m_LINSlaveNode = new LINSlaveNodeReference();
                m_LINFrame = new LINFrameReference();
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

        private unsafe InternalStorage.LIN.UnassignFrameIdSlot* m_pUnassignFrameIdSlot;
        private readonly LINSlaveNodeReference m_LINSlaveNode;
        private readonly LINFrameReference m_LINFrame;
        private UnassignFrameIdSlotBase.LateInitMediator m_LateInitMediator;

        #endregion

        #region get methods for the properties

        /// <summary>
        /// Returns what m_LINFrame holds, which is set only by late initialization; this frame is
        /// kept apart from the base slot's LINFrame.
        /// </summary>
        public virtual ILINFrame FrameToUnassign
        {
            get
            {
                return m_LINFrame.Get();
            }
        }

        public virtual ILINSlaveNode LINSlaveNode
        {
            get
            {
                return m_LINSlaveNode.Get();
            }
        }

        #endregion

        #region Late Initialization support

        #region Late Initialization methods

        /// <summary>
        /// Method to finish object initialization. This method must only be called by the late initialization support methods.
        /// </summary>
        public unsafe void InternalDoLateInitialization(ILateInitInfos lateInitInfos)
        {
            // Dereferences the record pointer, so InitializeDataLink must have been called;
            // GetPoolObject maps each stored reference to its NET object, and each cast requires
            // the matching interface.
            m_LINSlaveNode.Init((ILINSlaveNode)GetPoolObject(m_pUnassignFrameIdSlot->LINSlaveNode));
            m_LINFrame.Init((ILINFrame)GetPoolObject(m_pUnassignFrameIdSlot->FrameToUnassign));
            // Runs last, after both references are set, so they are in place if the generator
            // reads them through the slot interface.
            ScheduleTableSlotDataByteGenerator.FillDataBytes(ObtainIUnassignFrameIdSlotRef(), m_DataBytes);
        }

        #endregion

        #endregion

        #region Methods

        public unsafe void InitializeDataLink(
            InternalStorage.LIN.UnassignFrameIdSlot* dataStruct
        )
        {
            base.InitializeDataLink((InternalStorage.LIN.LINScheduleTableSlot*)dataStruct);

            m_pUnassignFrameIdSlot = dataStruct;
        }

        public new unsafe void InitializeEnvironment(IBusinessObjectLookupNET* boLookup, IDatabaseEnvironmentNET databaseEnvironmentNET)
        {
            base.InitializeEnvironment(boLookup, databaseEnvironmentNET);
            // Queuing here, after the base environment is set, defers the reference lookups until
            // the late-init pass.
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

            public LateInitMediator(UnassignFrameIdSlotBase objImpl)
            {
                m_ObjImpl = objImpl;
            }
            #endregion

            #region Fields and Properties

            private UnassignFrameIdSlotBase m_ObjImpl;
            #endregion
        }
        #endregion

        #region Pure virtual functions

        /// <summary>
        /// The derived class returns its own IUnassignFrameIdSlot, which the data-byte fill reads.
        /// </summary>
        protected abstract Vector.COMdbLib.IUnassignFrameIdSlot ObtainIUnassignFrameIdSlotRef();

        #endregion
    }
}
