/*
 * Exposes a LIN assign-NAD schedule-table slot as a managed object over a native AssignNADSlot
 * record held by pointer. The object is built in stages. The constructor creates the slave-node
 * reference and a late-init mediator. InitializeDataLink stores the record pointer and hands it to
 * the base slot, and InitializeEnvironment registers the mediator. Late initialization then
 * resolves the slave node from the pool and fills the base slot's data bytes. The optional NAD and
 * ID getters decide availability from single bits in the record's optional-properties flags.
 */
using Vector.Util;
using Vector.COMdbLib;
using DataManagement;
using InternalStorage;
using InternalStorage.LIN;

namespace NET
{
    internal abstract class AssignNadSlotBase : LINScheduleTableSlotBase
    {
        #region Constructors and Destructors

        /// <summary>
        /// The record pointer starts out null and is only set by InitializeDataLink, so no getter
        /// and no late initialization may run before that call.
        /// </summary>
        public unsafe AssignNadSlotBase()
            : base()
        {
            m_pAssignNADSlot = null;
            // Stays true until every member has been created. If a constructor call throws, the
            // finally block disposes the base part before the exception leaves, because no caller
            // ever receives the object to dispose it.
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

        /// <summary>
        /// Native record for this slot, set once by InitializeDataLink; the same address is also
        /// handed to the base class as a LINScheduleTableSlot pointer.
        /// </summary>
        private unsafe InternalStorage.LIN.AssignNADSlot* m_pAssignNADSlot;
        private readonly LINSlaveNodeReference m_LINSlaveNode;
        private AssignNadSlotBase.LateInitMediator m_LateInitMediator;

        /// <summary>
        /// Returns whatever the reference currently holds; it is filled only during late
        /// initialization.
        /// </summary>
        public virtual ILINSlaveNode LINSlaveNode
        {
            get
            {
                return m_LINSlaveNode.Get();
            }
        }

        #endregion

        #region get methods for the properties

        #endregion

        #region get methods for optional property

        /// <summary>
        /// Tests the rfstOldNAD bit of the record's optional-properties flags. If the bit is clear,
        /// the NotAvailable result is returned and valueOut keeps the caller's value. If it is set,
        /// m_OldNAD is copied out and Available is returned. Both result objects come from the
        /// database environment object held by the base.
        /// </summary>
        public virtual unsafe IOptionalPropertyResult GetOldNAD(
            ref uint valueOut
        )
        {
            AssignNADSlot* pAssignNADSlot = m_pAssignNADSlot;
            if ((pAssignNADSlot->m_optionalPropertiesFlags & PropertyFlags.rfstOldNAD) == 0)
            {
                return (((m_DatabaseEnvironmentNET.GetOptionalPropertyResult_NotAvailable()
)));
            }
            valueOut = pAssignNADSlot->m_OldNAD;
            return (((m_DatabaseEnvironmentNET.GetOptionalPropertyResult_Available())));
        }

        /// <summary>
        /// Same bit test as GetOldNAD, here with the rfstNewNAD bit and m_NewNAD.
        /// </summary>
        public virtual unsafe IOptionalPropertyResult GetNewNAD(
            ref uint valueOut
        )
        {
            AssignNADSlot* pAssignNADSlot = m_pAssignNADSlot;
            if ((pAssignNADSlot->m_optionalPropertiesFlags & PropertyFlags.rfstNewNAD) == 0)
            {
                return (((m_DatabaseEnvironmentNET.GetOptionalPropertyResult_NotAvailable())));
            }
            valueOut = pAssignNADSlot->m_NewNAD;
            return (((m_DatabaseEnvironmentNET.GetOptionalPropertyResult_Available())));
        }

        /// <summary>
        /// Same pattern with the rfstFunctionID bit and m_FunctionID; valueOut is untouched when
        /// the bit is clear.
        /// </summary>
        public virtual unsafe IOptionalPropertyResult GetFunctionID(
            ref uint valueOut
        )
        {
            AssignNADSlot* pAssignNADSlot = m_pAssignNADSlot;
            if ((pAssignNADSlot->m_optionalPropertiesFlags & PropertyFlags.rfstFunctionID) == 0)
            {
                return (((m_DatabaseEnvironmentNET.GetOptionalPropertyResult_NotAvailable())));
            }
            valueOut = pAssignNADSlot->m_FunctionID;
            return (((m_DatabaseEnvironmentNET.GetOptionalPropertyResult_Available())));
        }

        /// <summary>
        /// Same pattern with the rfstSupplierID bit and m_SupplierID.
        /// </summary>
        public virtual unsafe IOptionalPropertyResult GetSupplierID(
            ref uint valueOut
        )
        {
            AssignNADSlot* pAssignNADSlot = m_pAssignNADSlot;
            if ((pAssignNADSlot->m_optionalPropertiesFlags & PropertyFlags.rfstSupplierID) == 0)
            {
                return (((m_DatabaseEnvironmentNET.GetOptionalPropertyResult_NotAvailable())));
            }
            valueOut = pAssignNADSlot->m_SupplierID;
            return (((m_DatabaseEnvironmentNET.GetOptionalPropertyResult_Available())));
        }

        #endregion

        #region Late Initialization support

        #region Late Initialization methods

        /// <summary>
        /// Method to finish object initialization. This method must only be called by the late initialization support methods.
        /// </summary>
        public unsafe void InternalDoLateInitialization(ILateInitInfos lateInitInfos)
        {
            // Dereferences the record pointer, so InitializeDataLink must already have run; the
            // record's slave-node entry is looked up in the object pool and stored in the
            // reference.
            m_LINSlaveNode.Init((ILINSlaveNode)GetPoolObject(m_pAssignNADSlot->LINSlaveNode));
            // Runs after the node is set, so FillDataBytes sees the resolved node when it reads
            // this slot through its interface. It writes into the base class's m_DataBytes.
            ScheduleTableSlotDataByteGenerator.FillDataBytes(ObtainIAssignNADSlotRef(), m_DataBytes);

            
        }

        #endregion

        #endregion

        #region Interface implementation

        #region VCOMdbLibObjectImpl and ObjNET overrides

        /// <summary>
        /// On a disposing call the base part is released first and the slave-node reference
        /// afterwards in a finally, so the reference is released even if the base throws. A
        /// non-disposing call only forwards to the base and leaves managed members alone.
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
                        m_LINSlaveNode.Dispose();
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
        /// Passes the same address to the base as its LINScheduleTableSlot record and keeps the
        /// typed pointer here, so both views refer to one native record.
        /// </summary>
        public unsafe void InitializeDataLink(
            InternalStorage.LIN.AssignNADSlot* dataStruct
        )
        {
            base.InitializeDataLink((InternalStorage.LIN.LINScheduleTableSlot*)dataStruct);
            

            m_pAssignNADSlot = dataStruct;
            
        }

        /// <summary>
        /// Declared with new, not override, so the mediator is registered only when the call is
        /// made through this type or a subclass. That registration is what later leads to
        /// InternalDoLateInitialization.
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
        /// Object handed to AddLateInitObject. Its callback does nothing but forward to the owning
        /// slot's InternalDoLateInitialization.
        /// </summary>
        private class LateInitMediator : DataManagement.IBusinessObjectLateInitNET
        {

            ///This method is internaly used by the late initialization handling and must only be called by the late initialization support methods.
            public virtual void DoLateInitialization(ILateInitInfos lateInitInfos)
            {
                m_ObjImpl.InternalDoLateInitialization(lateInitInfos);
            }

            #region Constructors and Destructors

            public LateInitMediator(AssignNadSlotBase objImpl)
            {
                m_ObjImpl = objImpl;
            }
            #endregion

            #region Fields and Properties

            private AssignNadSlotBase m_ObjImpl;
            #endregion
        }
        #endregion

        #region Pure virtual functions

        /// <summary>
        /// Supplies the interface view of this slot that FillDataBytes reads during late
        /// initialization.
        /// </summary>
        protected abstract Vector.COMdbLib.IAssignNADSlot ObtainIAssignNADSlotRef();

        #endregion
    }
}
