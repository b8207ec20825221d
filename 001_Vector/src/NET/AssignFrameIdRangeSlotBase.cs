using System;
using System.Runtime.InteropServices;

namespace NET
{
    #region VScheduleTableSlotBaseBase
    /// <summary>
    /// Slot whose record pointer is null until InitializeDataLink. FrameIndex and the GetFramePID
    /// methods dereference it, so they must not run before that call. The slave node and the data
    /// bytes are filled only during late initialization.
    /// </summary>
    internal abstract class AssignFrameIdRangeSlotBase : LINScheduleTableSlotBase
    {
        #region Member Variables

        /// <summary>
        /// Points to the same record the base receives, read with the range-slot layout. The base
        /// reads its own fields through the cast pointer, so the record must begin with the
        /// LINScheduleTableSlot part.
        /// </summary>
        private unsafe InternalStorage.LIN.AssignFrameIdRangeSlot* m_pAssignFrameIdRangeSlot;
        private readonly LINSlaveNodeReference m_LINSlaveNode;
        /// <summary>
        /// Registered in InitializeEnvironment so the slave node is resolved only once all pool
        /// objects exist.
        /// </summary>
        private LateInitMediator m_LateInitMediator;
        #endregion // Member Variables

        #region Constructor

        //-------------------------------------
        /// <summary>
        /// Default Constructor
        /// </summary>
        public unsafe AssignFrameIdRangeSlotBase()
        {
            m_pAssignFrameIdRangeSlot = null;
            m_LINSlaveNode = new LINSlaveNodeReference();
            m_LateInitMediator = new LateInitMediator(this);
        }

        #endregion // Constructor


        #region generated Code

        #region Properties
        //-------------------------------------
        /// <summary>
        /// FrameIndex Read-Only, Auto generated Method
        /// </summary>
        public virtual unsafe UInt32 FrameIndex
        {
            get
            {
                // Raw value from the record. FillDataBytes writes only its low byte into data byte
                // 3, so a value such as 0x102 arrives as 0x02.
                return m_pAssignFrameIdRangeSlot->FrameIndex;
            }
        }
        //-------------------------------------
        /// <summary>
        /// LINSlaveNode Read-Only, Auto generated Method
        /// </summary>
        public virtual Vector.COMdbLib.ILINSlaveNode LINSlaveNode
        {
            get { return m_LINSlaveNode.Get(); }
        }
          
        #endregion // Properties

        #region Methods

        //-------------------------------------
        /// <summary>
        /// GetFramePID1
        /// </summary>
        public unsafe virtual Vector.COMdbLib.IOptionalPropertyResult GetFramePID1(ref UInt16 valueOut)
        {
             // check frame is configured
            if ((m_pAssignFrameIdRangeSlot->IsAvailable & (1 << 0)) == 0)
            {
                // derive the protected ID from the configurable frames of the slave node
                valueOut = ScheduleTableSlotDataByteGenerator.GetDataByteForPID(ObtainIAssignFrameIdRangeSlotRef(), 0);
                // Bit 0 clear means no PID is stored for the first frame. The value is then
                // derived from the slave node's configurable frames and reported as default, not
                // available, so callers can tell it from a stored PID.
                return (m_DatabaseEnvironmentNET.GetOptionalPropertyResult_Default());
            }
            else
            {
                // Stored value. It is a UInt16, but only its low byte reaches the data field.
                valueOut = m_pAssignFrameIdRangeSlot->FrameID1;
                return (m_DatabaseEnvironmentNET.GetOptionalPropertyResult_Available());
            }
        }

        //-------------------------------------
        /// <summary>
        /// GetFramePID2
        /// </summary>
        public unsafe virtual Vector.COMdbLib.IOptionalPropertyResult GetFramePID2(ref UInt16 valueOut) //1-based Method
        {
            // check frame is configured
            if ((m_pAssignFrameIdRangeSlot->IsAvailable & (1 << 1)) == 0)
            {
                // derive the protected ID from the configurable frames of the slave node
                valueOut = ScheduleTableSlotDataByteGenerator.GetDataByteForPID(ObtainIAssignFrameIdRangeSlotRef(), 1);
                // Same as PID 1, using bit 1 and the configurable frame one position after
                // FrameIndex.
                return (m_DatabaseEnvironmentNET.GetOptionalPropertyResult_Default());
            }
            else
            {
                valueOut = m_pAssignFrameIdRangeSlot->FrameID2;
                return (m_DatabaseEnvironmentNET.GetOptionalPropertyResult_Available());
            }
        }

        //-------------------------------------
        /// <summary>
        /// GetFramePID3
        /// </summary>
        public unsafe virtual Vector.COMdbLib.IOptionalPropertyResult GetFramePID3(ref UInt16 valueOut) //1-based Method
        {
            // check frame is configured
            if ((m_pAssignFrameIdRangeSlot->IsAvailable & (1 << 2)) == 0)
            {                
                // derive the protected ID from the configurable frames of the slave node
                valueOut = ScheduleTableSlotDataByteGenerator.GetDataByteForPID(ObtainIAssignFrameIdRangeSlotRef(), 2);
                // Same as PID 1, using bit 2 and the configurable frame two positions after
                // FrameIndex.
                return (m_DatabaseEnvironmentNET.GetOptionalPropertyResult_Default());
            }

            else
            {
                valueOut = m_pAssignFrameIdRangeSlot->FrameID3;
                return (m_DatabaseEnvironmentNET.GetOptionalPropertyResult_Available());
            }
        }

        //-------------------------------------
        /// <summary>
        /// GetFramePID4
        /// </summary>
        public unsafe virtual Vector.COMdbLib.IOptionalPropertyResult GetFramePID4(ref UInt16 valueOut) //1-based Method
        {
            // check frame is configured
            if ((m_pAssignFrameIdRangeSlot->IsAvailable & (1 << 3)) == 0)
            {                
                // derive the protected ID from the configurable frames of the slave node
                valueOut = ScheduleTableSlotDataByteGenerator.GetDataByteForPID(ObtainIAssignFrameIdRangeSlotRef(), 3);
                // Same as PID 1, using bit 3 and the configurable frame three positions after
                // FrameIndex.
                return (m_DatabaseEnvironmentNET.GetOptionalPropertyResult_Default());
            }
            else
            {
                valueOut = m_pAssignFrameIdRangeSlot->FrameID4;
                return (m_DatabaseEnvironmentNET.GetOptionalPropertyResult_Available());
            }
        }
        
        //-------------------------------------
        /// <summary>
        /// DoLateInitialization
        /// </summary>
        public unsafe void InternalDoLateInitialization(NET.ILateInitInfos lateInitInfos)  //Auto Generated Method
        {
            // The slave node must be resolved before the data bytes are filled. FillDataBytes
            // reads the node through the interface, and before Init the LINSlaveNode getter
            // returns null.
            m_LINSlaveNode.Init((Vector.COMdbLib.ILINSlaveNode)GetPoolObject(m_pAssignFrameIdRangeSlot->LINSlaveNode));
            // ObtainIAssignFrameIdRangeSlotRef hands over this object typed as the interface,
            // which selects the range-slot overload of FillDataBytes.
            ScheduleTableSlotDataByteGenerator.FillDataBytes(ObtainIAssignFrameIdRangeSlotRef(), m_DataBytes);
        }

        //-------------------------------------
        /// <summary>
        /// EmptyHook2
        /// </summary>
        public void EmptyHook2()
        {
        }
        #endregion // Methods					
        #endregion // generated Code

        #region IDisposable Members
        #region Auto Generated Code

        /// <summary>
        /// Dispose
        /// </summary>
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing)
        {
            // The base is released first and the slave node reference in finally, so the reference
            // is released even when the base throws. The finalizer path touches no managed
            // members.
            if (bDisposing)
            {
                // No exception may bubble up in the Dispose method.
                try
                {
                    base.Dispose(true);
                }
                finally
                {
                    // release LINSlaveNode referenced object				
                    m_LINSlaveNode?.Dispose();
                }
            }
            else
            {
                // call direct parent version
                base.Dispose(false);
            }                        
        }
        #endregion
        #endregion

        #region Internal Methods/Accessors

        //-------------------------------------
        /// <summary>
        /// InitializeDataLink
        /// </summary>
        public unsafe void InitializeDataLink(InternalStorage.LIN.AssignFrameIdRangeSlot* dataStruct)
        {
            // Do not forget to call the base implementation!!
            base.InitializeDataLink((InternalStorage.LIN.LINScheduleTableSlot*)dataStruct);
            
            // save pointer to the "class specific specialization" of the object
            m_pAssignFrameIdRangeSlot = dataStruct;
            
        }

        //-------------------------------------
        /// <summary>
        /// InitializeEnvironment
        /// </summary>
        public new unsafe void InitializeEnvironment(DataManagement.IBusinessObjectLookupNET* boLookup, DataManagement.IDatabaseEnvironmentNET databaseEnvironmentNET)
        {
            // The environment goes to the base first, and the base registers its own late-init
            // step for frame and schedule table before this mediator is added. Because the method
            // is declared new, a call through a LINScheduleTableSlotBase reference runs only the
            // base version and never registers the mediator.
            base.InitializeEnvironment(boLookup, databaseEnvironmentNET);
            AddLateInitObject(m_LateInitMediator);
        }

        //-------------------------------------
        /// <summary>
        /// Obtain_I_Type
        /// </summary>
        protected abstract Vector.COMdbLib.IAssignFrameIdRangeSlot ObtainIAssignFrameIdRangeSlotRef();

        #endregion // Internal Methods/Accessors

        /// <summary>
        /// Adapter that the late-init list calls. It forwards to the public
        /// InternalDoLateInitialization, since this class does not implement the late-init
        /// interface itself.
        /// </summary>
        private class LateInitMediator : DataManagement.IBusinessObjectLateInitNET
        {
            private AssignFrameIdRangeSlotBase m_ObjImpl;

            /// <summary>
            /// DoLateInitialization
            /// </summary>
            public virtual void DoLateInitialization(NET.ILateInitInfos lateInitInfos)
            {
                m_ObjImpl.InternalDoLateInitialization(lateInitInfos);
            }

            //-------------------------------------
            /// <summary>
            /// Default Constructor
            /// </summary>
            public LateInitMediator(AssignFrameIdRangeSlotBase objImpl)
            {
                m_ObjImpl = objImpl;
            }
        }
    }
    #endregion // VScheduleTableSlotBase
}
