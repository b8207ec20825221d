/*
 * Exposes a LIN data-dump schedule-table slot as a managed object over a native DataDumpSlot
 * record. The five data bytes D1 to D5 are read straight from the record, while the slave node is
 * a pool object resolved during late initialization. Set-up runs in order: construction creates
 * the node reference and mediator, InitializeDataLink stores the record pointer,
 * InitializeEnvironment registers the mediator, and the late-init callback resolves the node and
 * then fills the base slot's data bytes. Disposal releases the base part first and the node
 * reference last.
 */
using Vector.Util;
using Vector.COMdbLib;
using DataManagement;
using InternalStorage;
using InternalStorage.LIN;

namespace NET
{
    internal abstract class DataDumpSlotBase : LINScheduleTableSlotBase
    {
        #region Constructors and Destructors

        /// <summary>
        /// The record pointer stays null until InitializeDataLink; no getter may run before that.
        /// </summary>
        public unsafe DataDumpSlotBase()
            : base()
        {
            m_pDataDumpSlot = null;
            // Cleared only after both members exist; if either constructor throws, the base part
            // is disposed in the finally block before the exception escapes.
            bool throwingCtor = true;
            try
            {
                // construct objects implemented in NET
                m_Node = new LINSlaveNodeReference();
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
        /// Native record, also passed to the base as its schedule-table slot record.
        /// </summary>
        private unsafe InternalStorage.LIN.DataDumpSlot* m_pDataDumpSlot;
        /// <summary>
        /// Holds the slave node looked up in the pool during late initialization.
        /// </summary>
        private readonly LINSlaveNodeReference m_Node;
        private DataDumpSlotBase.LateInitMediator m_LateInitMediator;

        #endregion

        #region get methods for the properties
        /// <summary>
        /// D1 to D5 each return one raw byte field of the record, dereferencing the pointer without
        /// a null check.
        /// </summary>
        public virtual unsafe byte D1
        {
            get
            {
                return m_pDataDumpSlot->m_D1;
            }
        }

        public virtual unsafe byte D2
        {
            get
            {
                return m_pDataDumpSlot->m_D2;
            }
        }

        public virtual unsafe byte D3
        {
            get
            {
                return m_pDataDumpSlot->m_D3;
            }
        }

        public virtual unsafe byte D4
        {
            get
            {
                return m_pDataDumpSlot->m_D4;
            }
        }

        public virtual unsafe byte D5
        {
            get
            {
                return m_pDataDumpSlot->m_D5;
            }
        }

        /// <summary>
        /// Reads the node reference, which is filled only by late initialization.
        /// </summary>
        public virtual ILINSlaveNode LINSlaveNode
        {
            get
            {
                return m_Node.Get();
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
            // The record's slave-node entry is looked up in the pool; this needs
            // InitializeDataLink to have stored the pointer.
            m_Node.Init((ILINSlaveNode)GetPoolObject(m_pDataDumpSlot->LINSlaveNode));
            // Follows the node lookup, so the node is already in place when FillDataBytes reads
            // the slot through its interface and writes m_DataBytes.
            ScheduleTableSlotDataByteGenerator.FillDataBytes(ObtainIDataDumpSlotRef(), m_DataBytes);

            
        }

        #endregion

        #endregion

        #region Interface implementation

        #region VCOMdbLibObjectImpl and ObjNET overrides

        /// <summary>
        /// A disposing call releases the base first, then the node reference inside a finally, so
        /// the reference is released even if the base throws. A non-disposing call only reaches the
        /// base.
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
                        m_Node.Dispose();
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
        /// Gives the base the same record as a LINScheduleTableSlot pointer, then keeps the typed
        /// pointer for D1 to D5 and the node lookup.
        /// </summary>
        public unsafe void InitializeDataLink(
            InternalStorage.LIN.DataDumpSlot* dataStruct
        )
        {
            base.InitializeDataLink((InternalStorage.LIN.LINScheduleTableSlot*)dataStruct);
            

            m_pDataDumpSlot = dataStruct;
            
        }

        /// <summary>
        /// Declared with new, so the mediator is registered only when this version is called;
        /// otherwise the node and data bytes are never set.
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
        /// Adapter handed to AddLateInitObject; its callback only forwards to the owning slot.
        /// </summary>
        private class LateInitMediator : DataManagement.IBusinessObjectLateInitNET
        {

            ///This method is internaly used by the late initialization handling and must only be called by the late initialization support methods.
            public virtual void DoLateInitialization(ILateInitInfos lateInitInfos)
            {
                m_ObjImpl.InternalDoLateInitialization(lateInitInfos);
            }

            #region Constructors and Destructors

            public LateInitMediator(DataDumpSlotBase objImpl)
            {
                m_ObjImpl = objImpl;
            }
            #endregion

            #region Fields and Properties

            private DataDumpSlotBase m_ObjImpl;
            #endregion
        }
        #endregion

        #region Pure virtual functions

        /// <summary>
        /// Returns the interface view that FillDataBytes reads.
        /// </summary>
        protected abstract Vector.COMdbLib.IDataDumpSlot ObtainIDataDumpSlotRef();

        #endregion
    }
}
