using System;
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

        private unsafe InternalStorage.LIN.UnassignFrameIdSlot* m_pUnassignFrameIdSlot;
        private UnassignFrameIdSlotBase.LateInitMediator m_LateInitMediator;

        #endregion

        #region get methods for the properties

        public virtual ILINFrame FrameToUnassign
        {
            get
            {
                throw new NotImplementedException(); // issue 7: resolve the frame reference of the UnassignFrameId slot record
            }
        }

        public virtual ILINSlaveNode LINSlaveNode
        {
            get
            {
                throw new NotImplementedException(); // issue 7: resolve the slave node reference of the UnassignFrameId slot record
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

        protected abstract Vector.COMdbLib.IUnassignFrameIdSlot ObtainIUnassignFrameIdSlotRef();

        #endregion
    }
}
