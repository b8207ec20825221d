/*
 * Exposes a LIN conditional-change-NAD schedule-table slot as a managed object over a native
 * ConditionalChangeNADSlot record. All of its values (NAD, ID, byte index, mask, invert and new
 * NAD) are read straight from the record, so no references have to be resolved. The object still
 * registers a late-init mediator in InitializeEnvironment, and late initialization only fills the
 * base slot's data bytes. The record pointer must be set by InitializeDataLink before any property
 * is read or late initialization runs.
 */
using Vector.Util;
using Vector.COMdbLib;
using DataManagement;
using InternalStorage;
using InternalStorage.LIN;

namespace NET
{
    internal abstract class ConditionalChangeNadSlotBase : LINScheduleTableSlotBase
    {
        #region Constructors and Destructors

        #endregion

        #region Fields and Properties

        /// <summary>
        /// Native record shared with the base, which receives the same address as a
        /// LINScheduleTableSlot pointer; it stays null until InitializeDataLink.
        /// </summary>
        private unsafe InternalStorage.LIN.ConditionalChangeNADSlot* m_pConditionalChangeNADSlot;
        private ConditionalChangeNadSlotBase.LateInitMediator m_LateInitMediator;

        #endregion

        #region get methods for the properties
        /// <summary>
        /// Each property here dereferences the record pointer with no null check, so reading any of
        /// them before InitializeDataLink fails.
        /// </summary>
        public virtual unsafe uint NAD
        {
            get
            {
                return m_pConditionalChangeNADSlot->m_NAD;
            }
        }

        public virtual unsafe uint ID
        {
            get
            {
                return m_pConditionalChangeNADSlot->m_ID;
            }
        }

        public virtual unsafe uint ByteIndex
        {
            get
            {
                return m_pConditionalChangeNADSlot->m_ByteIndex;
            }
        }

        /// <summary>
        /// Mask and Invert are returned as raw bytes from the record; no bit handling happens in
        /// this class.
        /// </summary>
        public virtual unsafe byte Mask
        {
            get
            {
                return m_pConditionalChangeNADSlot->m_Mask;
            }
        }

        public virtual unsafe byte Invert
        {
            get
            {
                return m_pConditionalChangeNADSlot->m_Invert;
            }
        }

        public virtual unsafe uint NewNAD
        {
            get
            {
                return m_pConditionalChangeNADSlot->m_NewNAD;
            }
        
        }
        #endregion
    
        /// <summary>
        /// Only the mediator is created, because every value lives in the native record and no pool
        /// references are held.
        /// </summary>
        public unsafe ConditionalChangeNadSlotBase()
            : base()
        {
            
            m_pConditionalChangeNADSlot = null;
            // If creating the mediator throws, the finally block disposes the base part before the
            // exception propagates, since the caller never receives the object.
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
        #region Late Initialization support

        #region Late Initialization methods

        /// <summary>
        /// Method to finish object initialization. This method must only be called by the late initialization support methods.
        /// </summary>
        public void InternalDoLateInitialization(ILateInitInfos lateInitInfos)
        {
            // No references are resolved first, since the slot has none; the interface view of
            // this object is used to fill the base class's m_DataBytes.
            ScheduleTableSlotDataByteGenerator.FillDataBytes(ObtainIConditionalChangeNADSlotRef(), m_DataBytes);

            
        }

        #endregion

        #endregion
        /// <summary>
        /// Hands the address to the base as its schedule-table slot record, then keeps the typed
        /// pointer for the property getters.
        /// </summary>
        public unsafe void InitializeDataLink(
            InternalStorage.LIN.ConditionalChangeNADSlot* dataStruct
        )
        {
            base.InitializeDataLink((InternalStorage.LIN.LINScheduleTableSlot*)dataStruct);
            
            m_pConditionalChangeNADSlot = dataStruct;

            
        }

        /// <summary>
        /// Hides the base method, so the mediator is registered only when called through this type;
        /// without that registration the data bytes are never filled.
        /// </summary>
        public new unsafe void InitializeEnvironment(IBusinessObjectLookupNET* boLookup, IDatabaseEnvironmentNET databaseEnvironmentNET)
        {
            base.InitializeEnvironment(boLookup, databaseEnvironmentNET);
            AddLateInitObject(m_LateInitMediator);
        }

        #region Fields and Properties

        #endregion

        #region Inner Types

        /// <summary>
        /// Adapter registered with AddLateInitObject; its only job is to forward the callback to
        /// the owning slot.
        /// </summary>
        private class LateInitMediator : DataManagement.IBusinessObjectLateInitNET
        {

            ///This method is internaly used by the late initialization handling and must only be called by the late initialization support methods.
            public virtual void DoLateInitialization(ILateInitInfos lateInitInfos)
            {
                m_ObjImpl.InternalDoLateInitialization(lateInitInfos);
            }

            #region Constructors and Destructors

            public LateInitMediator(ConditionalChangeNadSlotBase objImpl)
            {
                m_ObjImpl = objImpl;
            }
            #endregion

            #region Fields and Properties

            private ConditionalChangeNadSlotBase m_ObjImpl;
            #endregion
        }
        #endregion

        #region Pure virtual functions
        /// <summary>
        /// Supplies the interface view that FillDataBytes reads; the concrete class returns the
        /// object itself.
        /// </summary>
        protected abstract IConditionalChangeNADSlot ObtainIConditionalChangeNADSlotRef();

        #endregion
    }
}
