/*
 * Abstract base for a LIN schedule table slot that holds a frame to assign and a slave node, both
 * read from its pool record, and keeps the slot's eight data bytes in line with them.
 * InitializeDataLink stores the record pointer and InitializeEnvironment registers a
 * LateInitMediator. When the mediator's DoLateInitialization runs, both references are resolved
 * from the pool and the data bytes are generated from them. The concrete subclass supplies its
 * interface view through ObtainIAssignFrameIdRef, and that view selects the matching FillDataBytes
 * overload.
 */
using System;
using System.Runtime.InteropServices;

namespace NET
{
    #region VScheduleTableSlotBaseBase
    internal abstract class AssignFrameIdSlotBase : LINScheduleTableSlotBase
    {
        #region Member Variables

        /// <summary>
        /// Null from construction until InitializeDataLink sets it. InternalDoLateInitialization
        /// dereferences it, so the data link must be set before the late-init callback runs.
        /// </summary>
        private unsafe InternalStorage.LIN.AssignFrameIdSlot* m_pAssignFrameIdSlot;
        private readonly LINSlaveNodeReference m_LINSlaveNode;
        /// <summary>
        /// Holds the frame to assign. It is separate from the base class's frame reference, which
        /// backs the inherited LINFrame property and is resolved from another record field.
        /// </summary>
        private readonly LINFrameReference m_LINFrame;
        private LateInitMediator m_LateInitMediator;
        #endregion // Member Variables

        #region Constructor

        //-------------------------------------
        /// <summary>
        /// Default Constructor
        /// </summary>
        public unsafe AssignFrameIdSlotBase()
        {
            m_pAssignFrameIdSlot = null;
            m_LINSlaveNode = new LINSlaveNodeReference();
            m_LINFrame = new LINFrameReference();
            m_LateInitMediator = new LateInitMediator(this);
        }

        #endregion // Constructor


        #region generated Code

        #region Properties
        //-------------------------------------
        /// <summary>
        /// FrameToAssign Read-Only, Auto generated Method
        /// </summary>
        public virtual Vector.COMdbLib.ILINFrame FrameToAssign
        {
            // Returns null until late initialization has run, because LINFrameReference.Get
            // returns its unset field.
            get { return m_LINFrame.Get(); }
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
        /// DoLateInitialization
        /// </summary>
        public unsafe void InternalDoLateInitialization(NET.ILateInitInfos lateInitInfos)
        {
            // Both references must be set before FillDataBytes runs, because it reads LINSlaveNode
            // and FrameToAssign through the interface returned by ObtainIAssignFrameIdRef. Moving
            // this call below would make it see null.
            m_LINSlaveNode.Init((Vector.COMdbLib.ILINSlaveNode)GetPoolObject(m_pAssignFrameIdSlot->LINSlaveNode));
            m_LINFrame.Init((Vector.COMdbLib.ILINFrame)GetPoolObject(m_pAssignFrameIdSlot->FrameToAssign));
            // Overwrites all eight bytes of the inherited m_DataBytes array in place. The
            // IAssignFrameIdSlot return type picks the overload.
            ScheduleTableSlotDataByteGenerator.FillDataBytes(ObtainIAssignFrameIdRef(), m_DataBytes);
        }

        //-------------------------------------
        /// <summary>
        /// EmptyHook3
        /// </summary>
        public void EmptyHook3()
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
            // When disposing, the base class members are released first, then the frame reference,
            // then the slave node reference. The nested finally blocks make each later step run
            // even if an earlier one throws. On the finalizer path only the base is called.
            if (bDisposing)
            {
                // No exception may bubble up in the Dispose method.
                try
                {
                    base.Dispose(true);
                }
                finally
                {
                    try
                    {
                        // release LINFrame referenced object
                        m_LINFrame?.Dispose();
                    }
                    finally
                    {
                        // release LINSlaveNode referenced object				
                        m_LINSlaveNode?.Dispose();
                    }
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
        public unsafe void InitializeDataLink(InternalStorage.LIN.AssignFrameIdSlot* dataStruct)
        {
            // Do not forget to call the base implementation!!
            base.InitializeDataLink((InternalStorage.LIN.LINScheduleTableSlot*)dataStruct);
            
            // save pointer to the "class specific specialization" of the object
            m_pAssignFrameIdSlot = dataStruct;
            
        }

        //-------------------------------------
        /// <summary>
        /// InitializeEnvironment
        /// </summary>
        public new unsafe void InitializeEnvironment(DataManagement.IBusinessObjectLookupNET* boLookup, DataManagement.IDatabaseEnvironmentNET databaseEnvironmentNET)
        {
            base.InitializeEnvironment(boLookup, databaseEnvironmentNET);
            // Registered after the base InitializeEnvironment, which adds its own late-init
            // forwarder for the slot's frame and schedule table.
            AddLateInitObject(m_LateInitMediator);
        }

        //-------------------------------------
        /// <summary>
        /// Obtain_I_Type
        /// </summary>
        protected abstract Vector.COMdbLib.IAssignFrameIdSlot ObtainIAssignFrameIdRef();

        #endregion // Internal Methods/Accessors

        /// <summary>
        /// Implements IBusinessObjectLateInitNET by forwarding DoLateInitialization to the owning
        /// slot's InternalDoLateInitialization.
        /// </summary>
        private class LateInitMediator : DataManagement.IBusinessObjectLateInitNET
        {
            private AssignFrameIdSlotBase m_ObjImpl;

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
            public LateInitMediator(AssignFrameIdSlotBase objImpl)
            {
                m_ObjImpl = objImpl;
            }
        }
    }
    #endregion // VScheduleTableSlotBase
}
