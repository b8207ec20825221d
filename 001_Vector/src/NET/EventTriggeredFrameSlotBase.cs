/*
 * Exposes a LIN event-triggered-frame schedule-table slot as a managed object over a native
 * EventTriggeredFrameSlot record. Its frame is an event-triggered frame looked up in the pool from
 * the LINFrame entry of the record's embedded schedule-table slot part. The base LINFrame property
 * is overridden to return it. Set-up goes constructor, InitializeDataLink, InitializeEnvironment,
 * then a late-init callback that resolves the frame and fills the base slot's data bytes.
 */
using Vector.Util;
using Vector.COMdbLib;
using DataManagement;
using InternalStorage;
using InternalStorage.LIN;

namespace NET
{
    internal abstract class EventTriggeredFrameSlotBase : LINScheduleTableSlotBase
    {
        #region Constructors and Destructors

        public unsafe EventTriggeredFrameSlotBase()
            : base()
        {
            // The record pointer remains null until InitializeDataLink stores it; late
            // initialization dereferences it.
            m_pEventTriggeredFrameSlot = null;
            // Cleared only after both members are created; a throw disposes the base part in the
            // finally, since no caller receives the object.
            bool throwingCtor = true;
            try
            {
                // construct objects implemented in NET
                m_EventTriggeredFrame = new EventTriggeredFrameHolder();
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

        private unsafe InternalStorage.LIN.EventTriggeredFrameSlot* m_pEventTriggeredFrameSlot;
        /// <summary>
        /// Holds the event-triggered frame; Get returns null until late initialization calls Init.
        /// </summary>
        private readonly EventTriggeredFrameHolder m_EventTriggeredFrame;
        private EventTriggeredFrameSlotBase.LateInitMediator m_LateInitMediator;

        #endregion

        /// <summary>
        /// Makes the generic frame accessor return the event-triggered frame, so both properties
        /// give the same object.
        /// </summary>
        public override ILINFrame LINFrame
        {
            get
            {
                return (LINEventTriggeredFrame);
            }
        }

        #region get methods for the properties

        public virtual ILINEventTriggeredFrame LINEventTriggeredFrame
        {
            get
            {
                return m_EventTriggeredFrame.Get();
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
            // Takes the frame entry from the record's embedded m_LINScheduleTableSlot part and
            // casts the pool object to an event-triggered frame.
            m_EventTriggeredFrame.Init((ILINEventTriggeredFrame)GetPoolObject(m_pEventTriggeredFrameSlot->m_LINScheduleTableSlot.LINFrame));
            // Follows the frame lookup, so FillDataBytes sees the resolved frame when it reads the
            // slot's interface and writes m_DataBytes.
            ScheduleTableSlotDataByteGenerator.FillDataBytes(ObtainIEventTriggeredFrameSlotRef(), m_DataBytes);

            
        }

        #endregion

        #endregion

        #region Interface implementation

        #region VCOMdbLibObjectImpl and ObjNET overrides

        /// <summary>
        /// Releases the base part first and the frame holder in a finally, so the holder is
        /// released even if the base throws; a non-disposing call only reaches the base.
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
                        m_EventTriggeredFrame.Dispose();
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
        /// Gives the base the same address as its LINScheduleTableSlot record and keeps the typed
        /// pointer for the frame lookup.
        /// </summary>
        public unsafe void InitializeDataLink(
            InternalStorage.LIN.EventTriggeredFrameSlot* dataStruct
        )
        {
            base.InitializeDataLink((InternalStorage.LIN.LINScheduleTableSlot*)dataStruct);
            

            m_pEventTriggeredFrameSlot = dataStruct;
            
        }

        /// <summary>
        /// Because it hides rather than overrides, the mediator is registered only when this
        /// version is called.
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
        /// Adapter given to AddLateInitObject; the callback only forwards to the owning slot.
        /// </summary>
        private class LateInitMediator : DataManagement.IBusinessObjectLateInitNET
        {

            ///This method is internaly used by the late initialization handling and must only be called by the late initialization support methods.
            public virtual void DoLateInitialization(ILateInitInfos lateInitInfos)
            {
                m_ObjImpl.InternalDoLateInitialization(lateInitInfos);
            }

            #region Constructors and Destructors

            public LateInitMediator(EventTriggeredFrameSlotBase objImpl)
            {
                m_ObjImpl = objImpl;
            }
            #endregion

            #region Fields and Properties

            private EventTriggeredFrameSlotBase m_ObjImpl;
            #endregion
        }
        #endregion

        #region Pure virtual functions

        /// <summary>
        /// Supplies the interface view FillDataBytes reads; the concrete class returns the object
        /// itself.
        /// </summary>
        protected abstract Vector.COMdbLib.IEventTriggeredFrameSlot ObtainIEventTriggeredFrameSlotRef();

        #endregion
    }
}
