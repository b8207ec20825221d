using System;
using System.Runtime.InteropServices;

namespace NET
{
    #region VScheduleTableSlotBase
    /// <summary>
    /// Common part of all schedule table slots. SlotDelay and SlotType dereference the record
    /// pointer, which is null until InitializeDataLink. LINFrame and LINScheduleTable return null
    /// until late initialization resolves them.
    /// </summary>
    internal class LINScheduleTableSlotBase : VCOMdbLibObjectImpl, System.IDisposable
    {
        #region Member Variables
        // byte array holding the data field (lin data frame payload)
        protected byte[] m_DataBytes;

        // Internal data structure pointer
        private unsafe InternalStorage.LIN.LINScheduleTableSlot* m_pLINScheduleTableSlot;

        private VLINScheduleTable m_LINScheduleTable;
        private readonly LINFrameReference m_LINFrame;
        #endregion // Member Variables

        #region Constructor

        //-------------------------------------
        /// <summary>
        /// Default Constructor
        /// </summary>
        public unsafe LINScheduleTableSlotBase()
        {
            m_pLINScheduleTableSlot = null;

            // data field of a LIN frame (8 bytes)
            m_DataBytes = new byte[8];
            // Subclasses keep their own frame and node references in addition to this one.
            m_LINFrame = new LINFrameReference();
        }

        #endregion // Constructor

        //-------------------------------------
        /// <summary>
        /// LINFrame Read-Only
        /// </summary>
        public virtual Vector.COMdbLib.ILINFrame LINFrame
        {
            get { return m_LINFrame.Get(); }
        }
        
        //-------------------------------------
        /// <summary>
        /// SlotDelay Read-Only
        /// </summary>
        public virtual unsafe Double SlotDelay
        {
            get { return m_pLINScheduleTableSlot->SlotDelay; }
        }        
        //-------------------------------------
        /// <summary>
        /// SlotType Read-Only
        /// </summary>
        public virtual unsafe Vector.COMdbLib.LINScheduleTableSlotType SlotType
        {
            // An enum cast does not check the range. A record value with no matching member comes
            // back as that bare number.
            get { return (Vector.COMdbLib.LINScheduleTableSlotType)m_pLINScheduleTableSlot->SlotType; }
        }

        //-------------------------------------
        /// <summary>
        /// LINScheduleTable Read-Only
        /// </summary>
        public virtual Vector.COMdbLib.ILINScheduleTable LINScheduleTable
        {
            get { return m_LINScheduleTable; }
        }

        //-------------------------------------
        /// <summary>
        /// GetDataBytes
        /// </summary>
        public virtual byte[] GetDataBytes()
        {
            // Returns the live array, so callers writing into it change this slot's data bytes.
            // All eight bytes are zero until a subclass fills them.
            return m_DataBytes;
        }

        //-------------------------------------
        /// <summary>
        /// EmptyHook
        /// </summary>
        public void EmptyHook()
        {
        }
        
        // protected and destructor
        #region Protected/constructor/destructor
        protected virtual void Dispose( [MarshalAs(UnmanagedType.U1)] bool bDisposing )
        {
            if (bDisposing)
            {
                try
                {
                    // The finally releases the schedule table reference even when releasing the
                    // frame reference throws.
                    m_LINFrame?.Dispose();
                }
                finally
                {
                    m_LINScheduleTable?.Dispose();
                }
          
            }
        }
        #endregion // Protected/constructor/destructor

        #region IDisposable Members

        public void Dispose()
        {
            // call generated dispose implementation
            Dispose(true);

            // suppress finalization by GC
            GC.SuppressFinalize(this);
        }

        #endregion

        #region Internal Methods/Accessors

        //-------------------------------------
        /// <summary>
        /// InitializeDataLink
        /// </summary>
        public unsafe void InitializeDataLink(InternalStorage.LIN.LINScheduleTableSlot* dataStruct)
        {
            // Do not forget to call the base implementation!!
            base.InitializeDataLink((InternalStorage.PoolObject*)dataStruct);

            // save pointer to the "class specific specialization" of the object
            m_pLINScheduleTableSlot = dataStruct;
            
        }

        //-------------------------------------
        /// <summary>
        /// InitializeEnvironment
        /// </summary>
        public new unsafe void InitializeEnvironment(DataManagement.IBusinessObjectLookupNET* boLookup, DataManagement.IDatabaseEnvironmentNET databaseEnvironmentNET)
        {
            base.InitializeEnvironment(boLookup, databaseEnvironmentNET);
            // Deferred because the frame and schedule table records can be turned into objects
            // only once all pool objects exist.
            AddLateInitObject(new LateInitForwarder(ResolveSlotReferences));
        }

        //-------------------------------------
        /// <summary>
        /// All NET objects exist: the slot's frame and schedule table
        /// </summary>
        private unsafe void ResolveSlotReferences(ILateInitInfos lateInitInfos)
        {
            m_LINFrame.Init((Vector.COMdbLib.ILINFrame)GetPoolObject(m_pLINScheduleTableSlot->LINFrame));
            // A direct cast: a pool object of another type throws InvalidCastException, and a null
            // result stays null.
            m_LINScheduleTable = (VLINScheduleTable)GetPoolObject(m_pLINScheduleTableSlot->LINScheduleTable);
        }

        #endregion // Internal Methods/Accessors
    }
    #endregion
}
