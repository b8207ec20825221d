using System;
using Vector.Util;
using Vector.COMdbLib;
using DataManagement;
using InternalStorage;
using InternalStorage.LIN;

namespace NET
{
    internal abstract class SaveConfigurationSlotBase : LINScheduleTableSlotBase
    {
        #region Constructors and Destructors

        public unsafe SaveConfigurationSlotBase()
            : base()
        {
            m_pSaveConfigurationSlot = null;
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

        private unsafe InternalStorage.LIN.SaveConfigurationSlot* m_pSaveConfigurationSlot;
        private SaveConfigurationSlotBase.LateInitMediator m_LateInitMediator;

        #endregion

        #region get methods for the properties

        public virtual ILINSlaveNode LINSlaveNode
        {
            get
            {
                throw new NotImplementedException(); // issue 7: resolve the slave node reference of the SaveConfiguration slot record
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
            ScheduleTableSlotDataByteGenerator.FillDataBytes(ObtainISaveConfigurationSlotRef(), m_DataBytes);
        }

        #endregion

        #endregion

        #region Methods

        public unsafe void InitializeDataLink(
            InternalStorage.LIN.SaveConfigurationSlot* dataStruct
        )
        {
            base.InitializeDataLink((InternalStorage.LIN.LINScheduleTableSlot*)dataStruct);

            m_pSaveConfigurationSlot = dataStruct;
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

            public LateInitMediator(SaveConfigurationSlotBase objImpl)
            {
                m_ObjImpl = objImpl;
            }
            #endregion

            #region Fields and Properties

            private SaveConfigurationSlotBase m_ObjImpl;
            #endregion
        }
        #endregion

        #region Pure virtual functions

        protected abstract Vector.COMdbLib.ISaveConfigurationSlot ObtainISaveConfigurationSlotRef();

        #endregion
    }
}
