/*
 * Extends a LIN schedule table slot with its SaveConfigurationSlot record and the slave node that
 * record names. The calls must come in order. InitializeDataLink stores the record pointer and
 * gives the base the same pointer, and InitializeEnvironment then queues the nested mediator for
 * late initialization. The late-init pass calls InternalDoLateInitialization through that
 * mediator, which resolves the slave node and fills m_DataBytes via
 * ScheduleTableSlotDataByteGenerator.
 */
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
            // If either allocation below throws, the finally block disposes the base part before
            // the exception leaves the constructor; reaching the end clears the flag so nothing is
            // disposed.
            bool throwingCtor = true;
            try
            {
                // construct objects implemented in NET
                m_LINSlaveNode = new LINSlaveNodeReference();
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
        private readonly LINSlaveNodeReference m_LINSlaveNode;
        /// <summary>
        /// Registered in InitializeEnvironment; it forwards the late-init call back to this object.
        /// </summary>
        private SaveConfigurationSlotBase.LateInitMediator m_LateInitMediator;

        #endregion

        #region get methods for the properties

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
            // Dereferences the record pointer, so InitializeDataLink must have run first;
            // GetPoolObject maps the record's node reference to its NET object.
            m_LINSlaveNode.Init((ILINSlaveNode)GetPoolObject(m_pSaveConfigurationSlot->LINSlaveNode));
            // Comes after the node reference is set, so the node is in place if the generator
            // reads it through the slot interface.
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

        /// <summary>
        /// The derived class returns its own ISaveConfigurationSlot, used here only as input to the
        /// data-byte fill.
        /// </summary>
        protected abstract Vector.COMdbLib.ISaveConfigurationSlot ObtainISaveConfigurationSlotRef();

        #endregion
    }
}
