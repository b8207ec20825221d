/*
 * Wraps one native LINEventTriggeredFrame record as an ILINEventTriggeredFrame, inheriting
 * checksum behaviour from ChecksumModelSetter. Setup runs in order: InitializeDataLink stores the
 * record pointer, and InitializeEnvironment registers a LateInitForwarder bound to
 * InternalDoLateInitialization. Late initialization fills the associated frame set, resolves the
 * collision resolving schedule table, and derives the sending and receiving node sets from the
 * associated frames. FrameType and IsDiagnostic are constants and need no record data.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Vector.COMdbLib;
using DataManagement;
using InternalStorage;

namespace NET
{
    /// <summary>
    /// Implementation of the interface ILINEventTriggeredFrame
    /// </summary>
    internal class VLINEventTriggeredFrame : ChecksumModelSetter, ILINEventTriggeredFrame
    {
        #region Constructors and Destructors

        public unsafe VLINEventTriggeredFrame()
        {
            m_pLINEventTriggeredFrame = null;
        }

        #endregion

        #region Fields and Properties

        /// <summary>
        /// Null until InitializeDataLink. Late initialization dereferences it, so the data link
        /// must come first.
        /// </summary>
        private unsafe InternalStorage.LIN.LINEventTriggeredFrame* m_pLINEventTriggeredFrame;
        /// <summary>
        /// This field and the schedule table below stay null until late initialization has run.
        /// </summary>
        private ILINUnconditionalFrameSet m_AssociatedFrames;
        private ILINScheduleTable m_CollisionResolvingScheduleTable;

        #endregion

        #region get methods for the properties

        public virtual LINFrameType FrameType
        {
            get
            {
                return LINFrameType.EventTriggeredFrame;
            }
        }

        public virtual bool IsDiagnostic
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                // an event-triggered frame is never a diagnostic frame
                return false;
            }
        }

        public virtual ILINUnconditionalFrameSet AssociatedFrames
        {
            get
            {
                return m_AssociatedFrames;
            }
        }

        public virtual ILINScheduleTable CollisionResolvingScheduleTable
        {
            get
            {
                return m_CollisionResolvingScheduleTable;
            }
        }

        #endregion

        #region Methods

        public unsafe void InitializeDataLink(
            InternalStorage.LIN.LINEventTriggeredFrame* dataStruct
        )
        {
            base.InitializeDataLink((InternalStorage.PoolObject*)dataStruct);

            m_pLINEventTriggeredFrame = dataStruct;
        }

        public new unsafe void InitializeEnvironment(IBusinessObjectLookupNET* boLookup, IDatabaseEnvironmentNET databaseEnvironmentNET)
        {
            base.InitializeEnvironment(boLookup, databaseEnvironmentNET);
            // A delegate-based forwarder, so no inner mediator class is needed for the late-init
            // callback.
            AddLateInitObject(new LateInitForwarder(InternalDoLateInitialization));
        }

        // All NET objects exist (the associated frames have their nodes): the associated frames and the collision resolving
        // schedule table; the frame is sent by the senders of its associated frames and received by their receivers.
        public unsafe void InternalDoLateInitialization(ILateInitInfos lateInitInfos)
        {
            VLINUnconditionalFrameSet associatedFrames = new VLINUnconditionalFrameSet();
            // The set is filled before it is stored in the field and before the node collection
            // below reads it.
            FillSet(associatedFrames, &m_pLINEventTriggeredFrame->AssociatedFrames);
            m_AssociatedFrames = associatedFrames;
            m_CollisionResolvingScheduleTable = (ILINScheduleTable)GetPoolObject(m_pLINEventTriggeredFrame->CollisionResolvingScheduleTable);
            // The dictionaries serve as sets, so a node shared by several associated frames
            // appears once in the node set. For example, if frames A and B are both sent by node
            // N, the transmit nodes hold N only once.
            Dictionary<INode, bool> txNodes = new Dictionary<INode, bool>();
            Module1.CollectTxNodes(m_AssociatedFrames, txNodes);
            m_TxNodes = CreateNodeSet(txNodes);
            Dictionary<INode, bool> rxNodes = new Dictionary<INode, bool>();
            Module1.MarkRxNodes(m_AssociatedFrames, rxNodes);
            m_RxNodes = CreateNodeSet(rxNodes);
        }

        #endregion

        #region Interface implementation

        #region VCOMdbLibObjectImpl and ObjNET overrides

        /// <summary>
        /// Both try blocks are empty, so each branch only passes its own flag to base.Dispose.
        /// Because that call sits in finally, it still runs if code in the try throws.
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
                    base.Dispose(true);
                }
            }
            else
                try
                {

                }
                finally
                {
                    base.Dispose(false);
                }
        }

        #endregion

        #endregion
    }
}
