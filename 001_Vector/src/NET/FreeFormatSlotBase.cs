/*
 * Exposes a LIN free-format schedule-table slot as a managed object over a native FreeFormatSlot
 * record. The eight data bytes Data0 to Data7 are read straight from the record, so late
 * initialization has no references to resolve and only fills the base slot's data bytes from the
 * slot's interface view. The record pointer has to be set by InitializeDataLink before any byte is
 * read, and InitializeEnvironment must run for the late-init mediator to be registered.
 */
using Vector.Util;
using Vector.COMdbLib;
using DataManagement;
using InternalStorage;
using InternalStorage.LIN;

namespace NET
{
    internal abstract class FreeFormatSlotBase : LINScheduleTableSlotBase
    {
        #region Constructors and Destructors

        /// <summary>
        /// The record pointer starts null and is set only by InitializeDataLink.
        /// </summary>
        public unsafe FreeFormatSlotBase()
            : base()
        {
            m_pFreeFormatSlot = null;
            // If creating the mediator throws, the finally block disposes the base part before the
            // exception leaves the constructor.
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

        /// <summary>
        /// Native record, also passed to the base as its LINScheduleTableSlot record.
        /// </summary>
        private unsafe InternalStorage.LIN.FreeFormatSlot* m_pFreeFormatSlot;
        private readonly NodeHandle m_Node;
        private FreeFormatSlotBase.LateInitMediator m_LateInitMediator;

        #endregion

        #region get methods for the properties
        /// <summary>
        /// Data0 to Data7 each return one raw byte of the record, dereferencing the pointer without
        /// a null check.
        /// </summary>
        public virtual unsafe byte Data0
        {
            get
            {
                return m_pFreeFormatSlot->m_Data0;
            }
        }

        public virtual unsafe byte Data1
        {
            get
            {
                return m_pFreeFormatSlot->m_Data1;
            }
        }

        public virtual unsafe byte Data2
        {
            get
            {
                return m_pFreeFormatSlot->m_Data2;
            }
        }

        public virtual unsafe byte Data3
        {
            get
            {
                return m_pFreeFormatSlot->m_Data3;
            }
        }

        public virtual unsafe byte Data4
        {
            get
            {
                return m_pFreeFormatSlot->m_Data4;
            }
        }

        public virtual unsafe byte Data5
        {
            get
            {
                return m_pFreeFormatSlot->m_Data5;
            }
        }

        public virtual unsafe byte Data6
        {
            get
            {
                return m_pFreeFormatSlot->m_Data6;
            }
        }

        public virtual unsafe byte Data7
        {
            get
            {
                return m_pFreeFormatSlot->m_Data7;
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
            // No lookup is needed first; the interface view of this slot is passed to
            // FillDataBytes, which writes the base class's m_DataBytes.
            ScheduleTableSlotDataByteGenerator.FillDataBytes(ObtainIFreeFormatSlotRef(), m_DataBytes);

            
        }

        #endregion

        #endregion

        #region Interface implementation

        #region VCOMdbLibObjectImpl and ObjNET overrides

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
        /// Hands the address to the base as its slot record, then keeps the typed pointer for the
        /// eight byte getters.
        /// </summary>
        public unsafe void InitializeDataLink(
            InternalStorage.LIN.FreeFormatSlot* dataStruct
        )
        {
            base.InitializeDataLink((InternalStorage.LIN.LINScheduleTableSlot*)dataStruct);
            

            m_pFreeFormatSlot = dataStruct;
            
        }

        /// <summary>
        /// Hides the base method, so the mediator is registered only when this version runs;
        /// without it the data bytes are never filled.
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

            public LateInitMediator(FreeFormatSlotBase objImpl)
            {
                m_ObjImpl = objImpl;
            }
            #endregion

            #region Fields and Properties

            private FreeFormatSlotBase m_ObjImpl;
            #endregion
        }
        #endregion

        #region Pure virtual functions
        /// <summary>
        /// Returns the interface view read by FillDataBytes.
        /// </summary>
        protected abstract Vector.COMdbLib.IFreeFormatSlot ObtainIFreeFormatSlotRef();

        #endregion
    }
}
