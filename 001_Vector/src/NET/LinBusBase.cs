/*
 * Exposes a native LIN bus record as a managed object and settles the checksum model of its
 * frames. InitializeDataLink stores the record. InitializeEnvironment then copies the protocol
 * version and, when present, the channel postfix, and registers a mediator. The mediator's
 * late-initialization call builds every frame, node, schedule table and encoding type set, plus
 * the master node. That call ends with ResolveCSModel, which works from the sets just built. On a
 * bus that is not 1.x, slave nodes propose a model for each frame. Bus defaults then fill any
 * gaps, and event-triggered frames copy the model of their first associated frame.
 */
namespace NET
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Runtime.InteropServices;
    using DataManagement;
    using InternalStorage;
    using InternalStorage.FlexRay;
    using InternalStorage.LIN;
    using Vector.COMdbLib;

    internal class LinBusBase : LinObjectBase
    {
        private unsafe LINBus* m_pLINBus;
        private ILINFrameSet m_LINFrameSet;
        private ILINUnconditionalFrameSet m_LINUnconditionalFrameSet;
        private ILINSporadicFrameSet m_LINSporadicFrameSet;
        private ILINEventTriggeredFrameSet m_LINEventTriggeredFrameSet;
        private ILINSlaveNodeSet m_LINSlaveNodeSet;
        private ILINScheduleTableSet m_LINScheduleTableSet;
        /// <summary>
        /// Readonly holder for the master node. The constructor creates it empty, late
        /// initialization fills it, and it is disposed together with the bus.
        /// </summary>
        private readonly LinMasterNodeBase m_MasterNode;
        private string m_ProtocolVersion;
        /// <summary>
        /// Null when the record has no postfix. GetLINChannelPostfix turns null into the
        /// not-available result.
        /// </summary>
        private string m_LINChannelPostfix;
        private bool m_bIsLINChannelPostfixActive;
        /// <summary>
        /// The invariant culture makes protocol version strings parse with a dot as the decimal
        /// point, whatever the thread's culture.
        /// </summary>
        private CultureInfo m_CultureInfo;
        private ByteOrder m_ByteOrder;
        private ILDFEncodingTypeSet m_LDFEncodingTypeSet;
        private LinBusBase.LateInitMediator m_LateInitMediator;


        public unsafe LinBusBase()
        {
            m_pLINBus = null;
            m_MasterNode = new LinMasterNodeBase();
            m_CultureInfo = CultureInfo.InvariantCulture;
            // A new bus reports Intel byte order until SetByteOrder changes it. The value is kept
            // only on this object.
            m_ByteOrder = ByteOrder.Intel;
            m_LateInitMediator = new LinBusBase.LateInitMediator(this);
        }


        /// <summary>
        /// The baud rate is a double read straight from byte offset 68 of the bus record on every
        /// access.
        /// </summary>
        public virtual unsafe double BaudRate => *(double*)((byte*)m_pLINBus + 68);


        public virtual string ProtocolVersion =>
            // ILINBus: ProtocolVersion get method
            m_ProtocolVersion;


        public virtual ILINFrameSet LINFrames =>
            // ILINBus: LINFrames get method
            m_LINFrameSet;


        public virtual ILINUnconditionalFrameSet LINUnconditionalFrames =>
            // ILINBus: LINUnconditionalFrames get method
            m_LINUnconditionalFrameSet;


        public virtual ILINSporadicFrameSet LINSporadicFrames =>
            // ILINBus: LINSporadicFrames get method
            m_LINSporadicFrameSet;


        public virtual ILINEventTriggeredFrameSet LINEventTriggeredFrames =>
            // ILINBus: LINEventTriggeredFrames get method
            m_LINEventTriggeredFrameSet;


        public virtual ILINMasterNode LINMasterNode =>
            // ILINBus: LINMasterNode get method
            m_MasterNode.Get();


        public virtual ILINSlaveNodeSet LINSlaveNodes =>
            // ILINBus: LINSlaveNodes get method
            m_LINSlaveNodeSet;


        public virtual ILINScheduleTableSet LINScheduleTables =>
            // ILINBus: LINScheduleTables get method
            m_LINScheduleTableSet;


        public virtual bool LINChannelPostfixActive
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                // ILINBus: LINChannelPostfixActive get method
                return m_bIsLINChannelPostfixActive;
            }
        }


        /// <summary>
        /// Reads the 21st int of the record, at byte offset 80 (20 ints of 4 bytes each), and casts
        /// it to the enum without a range check.
        /// </summary>
        public virtual unsafe LINBaseProtocolVersion BaseProtocolVersion => (LINBaseProtocolVersion)(*((int*)((IntPtr)m_pLINBus) + 20));


        public virtual ILDFEncodingTypeSet LDFEncodingTypes =>
            // ILINBus: LDFEncodingTypes get method
            m_LDFEncodingTypeSet;


        public virtual IOptionalPropertyResult GetLINChannelPostfix(ref string valueOut)
        {
            // ILINBus: GetLINChannelPostfix method
            if (m_LINChannelPostfix == null)
            {
                return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_NotAvailable();
            }

            // valueOut is written only when a postfix exists. Otherwise it keeps whatever value
            // the caller passed in.
            valueOut = m_LINChannelPostfix;
            return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_Available();
        }


        public virtual ByteOrder GetByteOrder()
        {
            // ILINBus: GetByteOrder method
            return m_ByteOrder;
        }


        public virtual void SetByteOrder(ByteOrder byteOrder)
        {
            // ILINBus: SetByteOrder method
            m_ByteOrder = byteOrder;
        }


        public unsafe void InternalDoLateInitialization(ILateInitInfos lateInitInfos)
        {
            // all NET objects exist: the LIN sets and the master node (the bus is the last LIN record: the frames and nodes
            // are late-initialised before the checksum models are resolved)
            VLINFrameSet linFrames = new VLINFrameSet();
            // Each set is filled from the list embedded in the bus record and then assigned.
            // ResolveCSModel below enumerates these sets, so all of them must be filled before it
            // runs.
            FillSet(linFrames, &m_pLINBus->Frames);
            m_LINFrameSet = linFrames;
            VLINUnconditionalFrameSet linUnconditionalFrames = new VLINUnconditionalFrameSet();
            FillSet(linUnconditionalFrames, &m_pLINBus->UnconditionalFrames);
            m_LINUnconditionalFrameSet = linUnconditionalFrames;
            VLINSporadicFrameSet linSporadicFrames = new VLINSporadicFrameSet();
            FillSet(linSporadicFrames, &m_pLINBus->SporadicFrames);
            m_LINSporadicFrameSet = linSporadicFrames;
            VLINEventTriggeredFrameSet linEventTriggeredFrames = new VLINEventTriggeredFrameSet();
            FillSet(linEventTriggeredFrames, &m_pLINBus->EventTriggeredFrames);
            m_LINEventTriggeredFrameSet = linEventTriggeredFrames;
            VLINSlaveNodeSet linSlaveNodes = new VLINSlaveNodeSet();
            FillSet(linSlaveNodes, &m_pLINBus->SlaveNodes);
            m_LINSlaveNodeSet = linSlaveNodes;
            VLINScheduleTableSet linScheduleTables = new VLINScheduleTableSet();
            FillSet(linScheduleTables, &m_pLINBus->ScheduleTables);
            m_LINScheduleTableSet = linScheduleTables;
            VLDFEncodingTypeSet ldfEncodingTypes = new VLDFEncodingTypeSet();
            FillSet(ldfEncodingTypes, &m_pLINBus->LDFEncodingTypes);
            m_LDFEncodingTypeSet = ldfEncodingTypes;
            // Resolves the record's master node pointer to its managed object through the pool
            // lookup.
            m_MasterNode.Init((ILINMasterNode)GetPoolObject(m_pLINBus->LINMasterNode));
            // The postfix counts as active only when the configuration does not disable it and the
            // bus has a non-empty postfix. A bus without a postfix reports false under any
            // configuration.
            m_bIsLINChannelPostfixActive = lateInitInfos.IsLINChannelPostfixActive != ILateInitInfos.LINChannelPostfixConfiguration.kDisableLINChannelPostfix
                && m_LINChannelPostfix != null && m_LINChannelPostfix.Length > 0;

            ResolveCSModel();
        }


        /// <summary>
        /// Resolves checksum models in four steps, and their order matters. The two slave-node
        /// passes run only on buses that are not 1.x. The default step then fills whatever is still
        /// unknown and forces diagnostic frames to classic. Event-triggered frames copy their model
        /// only after their associated frames are final.
        /// </summary>
        protected void ResolveCSModel()
        {
            string protocolVersion = ProtocolVersion;


            // On a 1.x bus, both passes are skipped, so every non-diagnostic frame whose model is
            // still unknown gets classic from the default step.
            if(!IsLinProtOneDotX(protocolVersion))
            {
                // bus protocol version is not 1.x
                //  => checksum model of frames is resolved from the protocol versions of the slave nodes

                // PASS 1
                // 
                // overwrite checksum model of the non-diagnostic frames sent by a slave node
                // with the checksum model of that node

                IEnumerator<ILINSlaveNode> slaveNodesEnumerator = LINSlaveNodes.GetEnumerator();
                try
                {
                    while (slaveNodesEnumerator.MoveNext())
                    {
                        ILINSlaveNode currentSlaveNode = slaveNodesEnumerator.Current;
                        LinChecksumModel currentSlaveNodeChecksumModel;

                        // A slave node whose own version is 1.x proposes classic; a node with any
                        // other version proposes enhanced.
                        if (IsLinProtOneDotX(currentSlaveNode.ProtocolVersion))
                        {
                            currentSlaveNodeChecksumModel = LinChecksumModel.kLIN_CHECKSUM_MODEL_CLASSIC;
                        }
                        else
                        {
                            currentSlaveNodeChecksumModel = LinChecksumModel.kLIN_CHECKSUM_MODEL_ENHANCED;
                        }

                        IEnumerator<IFrameOrPDU> frameOrPduEnumerator = currentSlaveNode.TxFrameOrPDUs.GetEnumerator();
                        try
                        {
                            while (frameOrPduEnumerator.MoveNext())
                            {
                                VLINUnconditionalFrame slaveNodeUnconditionalFrame = frameOrPduEnumerator.Current as
                                    VLINUnconditionalFrame;

                                // Only non-diagnostic frames of the concrete
                                // VLINUnconditionalFrame type are set, and this overwrites any
                                // model the frame already had. A frame sent by two slave nodes
                                // ends up with the model of the later node in enumeration order.
                                if(null != slaveNodeUnconditionalFrame && !slaveNodeUnconditionalFrame.IsDiagnostic)
                                {
                                    slaveNodeUnconditionalFrame.SetCSModel(currentSlaveNodeChecksumModel);
                                }
                            }
                        }
                        finally
                        {
                            frameOrPduEnumerator.Dispose();
                        }
                    }
                }
                finally
                {
                    slaveNodesEnumerator.Dispose();
                }

                // PASS 2
                // 
                // overwrite checksum model of non-diagnostic frames having checksum model unknown
                // with checksum model of the slave node(s) receiving it
                // CONFLICT RULE: if the nodes propose different values: ENHANCED wins ! 
                //

                IEnumerator<ILINFrame> linFrameEnumerator = LINFrames.GetEnumerator();
                try
                {
                    while (linFrameEnumerator.MoveNext())
                    {
                        ILINFrame LINFrame = linFrameEnumerator.Current;
                        VLINUnconditionalFrame LINUnconditionalFrame = LINFrame as VLINUnconditionalFrame;
                        if (null != LINUnconditionalFrame)
                        {
                            // Pass 2 touches only frames still unknown after the database and pass
                            // 1. A non-diagnostic frame that a slave node transmits was already
                            // set in pass 1, so it is not revisited.
                            if (LINFrame.CSModel == LinChecksumModel.kLIN_CHECKSUM_MODEL_UNKNOWN)
                            {
                                if (!LINUnconditionalFrame.IsDiagnostic)
                                {
                                    bool bAtLeastOneConflict = false;
                                    LinChecksumModel cs_model_from_sending_LIN_nodes = LinChecksumModel.kLIN_CHECKSUM_MODEL_UNKNOWN;

                                    IEnumerator<INode> nodes = LINUnconditionalFrame.RxNodes.GetEnumerator();
                                    try
                                    {
                                        while (nodes.MoveNext())
                                        {
                                            INode node = nodes.Current;

                                            // Once a conflict has been found, the loop stops at
                                            // the next node, because the result is already
                                            // enhanced and cannot change.
                                            if (bAtLeastOneConflict)
                                            {
                                                break;
                                            }

                                            // Receivers that are not slave nodes make no proposal.
                                            ILINSlaveNode currentSlaveNode = node as ILINSlaveNode;
                                            if (null != currentSlaveNode)
                                            {
                                                // For example, take receivers A at version 1.3 and B
                                                // at 2.1. A proposes classic, then B proposes
                                                // enhanced, which differs, so the frame gets
                                                // enhanced with the conflict flag set. Two receivers
                                                // both at 2.1 give enhanced with no conflict.
                                                LinChecksumModel cs_model =
                                                    IsLinProtOneDotX(currentSlaveNode.ProtocolVersion)
                                                    ? LinChecksumModel.kLIN_CHECKSUM_MODEL_CLASSIC
                                                    : LinChecksumModel.kLIN_CHECKSUM_MODEL_ENHANCED;

                                                // found CS type proposal for frame from a receiving LIN slave node
                                                if (
                                                    cs_model_from_sending_LIN_nodes !=
                                                    LinChecksumModel.kLIN_CHECKSUM_MODEL_UNKNOWN
                                                    && cs_model_from_sending_LIN_nodes != cs_model)
                                                {
                                                    // conflict rule
                                                    cs_model_from_sending_LIN_nodes = LinChecksumModel.kLIN_CHECKSUM_MODEL_ENHANCED;

                                                    bAtLeastOneConflict = true;
                                                }
                                                else
                                                {
                                                    cs_model_from_sending_LIN_nodes = cs_model;
                                                }
                                            }
                                        }
                                    }
                                    finally
                                    {
                                        nodes.Dispose();
                                    }

                                    // A frame with no slave-node receivers keeps an unknown model
                                    // here, and the default step below settles it.
                                    if (cs_model_from_sending_LIN_nodes != LinChecksumModel.kLIN_CHECKSUM_MODEL_UNKNOWN)
                                    {
                                        VLINUnconditionalFrame classUnconditionalFrame = LINFrame as VLINUnconditionalFrame;
                                        if (null != classUnconditionalFrame)
                                        {
                                            // set proposed checksum type
                                            classUnconditionalFrame.SetCSModel(cs_model_from_sending_LIN_nodes);
                                            // The conflict flag is written only together with a
                                            // resolved model, so frames handled elsewhere keep
                                            // whatever flag they already had.
                                            classUnconditionalFrame.SetCSModelConflict(bAtLeastOneConflict);
                                        }
                                    }
                                }
                            }
                        }
                    }

                }
                finally
                {
                    linFrameEnumerator.Dispose();
                }
            }

            // set all remaining unknown checksum models to the default of the bus protocol version


            LinChecksumModel defaultLinChecksumModel = IsLinProtOneDotX(ProtocolVersion)
                ? LinChecksumModel.kLIN_CHECKSUM_MODEL_CLASSIC
                : LinChecksumModel.kLIN_CHECKSUM_MODEL_ENHANCED;
            // In the default step, any non-diagnostic unconditional frame that is still unknown
            // gets the bus default: classic for a 1.x bus, enhanced otherwise. Frames with a known
            // model keep it.
            IEnumerator<ILINFrame> frameEnumerator = LINFrames.GetEnumerator();
            try
            {
                while (frameEnumerator.MoveNext())
                {
                    ILINFrame LINFrame = frameEnumerator.Current;
                    VLINUnconditionalFrame frame = LINFrame as VLINUnconditionalFrame;

                    if (null != frame)
                    {
                        // Diagnostic frames are set to classic unconditionally, overriding any
                        // model they carried from the database.
                        if (!frame.IsDiagnostic)
                        {
                            // not diagnostic
                            if (LINFrame.CSModel == LinChecksumModel.kLIN_CHECKSUM_MODEL_UNKNOWN)
                                frame.SetCSModel(defaultLinChecksumModel);
                        }
                        else
                        {
                            // diagnostic frame has always classic checksum type
                            frame.SetCSModel(LinChecksumModel.kLIN_CHECKSUM_MODEL_CLASSIC);
                        }
                    }
                }
            }
            finally
            {
                frameEnumerator.Dispose();
            }

            // resolve checksum model of event-triggered frames
            // from their first associated frame

            IEnumerator<ILINEventTriggeredFrame> eventTriggeredFrameEnumerator =
                LINEventTriggeredFrames.GetEnumerator();
            try
            {
                while (eventTriggeredFrameEnumerator.MoveNext())
                {
                    ILINEventTriggeredFrame eventTriggeredFrame = eventTriggeredFrameEnumerator.Current;

                    ILINUnconditionalFrameSet associatedFramesSet = eventTriggeredFrame.AssociatedFrames;
                    // An event-triggered frame with no associated frames keeps its current model
                    // and conflict flag.
                    if (associatedFramesSet.Count > 0)
                    {
                        // The cast result is used without a check, so every entry of this set must
                        // be a VLINEventTriggeredFrame.
                        VLINEventTriggeredFrame vEventTriggeredFrame = eventTriggeredFrame as VLINEventTriggeredFrame;

                        // Only the first associated frame counts; if the associated frames differ
                        // in model, the others are ignored.
                        ILINUnconditionalFrame unconditionalFrame = associatedFramesSet[0];
                        vEventTriggeredFrame.SetCSModel(unconditionalFrame.CSModel);
                        vEventTriggeredFrame.SetCSModelConflict(unconditionalFrame.IsCSModelConflict);
                    }
                }
            }
            finally
            {
                eventTriggeredFrameEnumerator.Dispose();
            }
        }


        /// <summary>
        /// Parses with NumberStyles.Number and the bus's invariant culture, and accepts values with
        /// 1 &lt;= value &lt; 2. So 1.0 and 1.3 give true, while 2.0 and 2.1 give false. A null or
        /// unparsable string leaves the parsed value at 0, so it counts as not 1.x and falls into
        /// the enhanced branches.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        protected bool IsLinProtOneDotX(string versionString)
        {
            double fversionString = 0;
            Double.TryParse(versionString, NumberStyles.Number, m_CultureInfo, out fversionString);

            if (fversionString >= 1 && fversionString < 2)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// True when the database's file type is DBC.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        protected bool IsConvertedLinDBC()
        {
            return (Database.FileType == DatabaseFileType.kFileTypeDBC);
        }


        public void Placeholder()
        {
        }


        public unsafe void InitializeDataLink(LINBus* dataStruct)
        {
            base.InitializeDataLink((PoolObject*)dataStruct);
            m_pLINBus = dataStruct;
        }


        public new unsafe void InitializeEnvironment(IBusinessObjectLookupNET* boLookup, IDatabaseEnvironmentNET databaseEnvironmentNET)
        {
            base.InitializeEnvironment(boLookup, databaseEnvironmentNET);
            m_ProtocolVersion = GetStringFromCString(m_pLINBus->ProtocolVersion);
            // The postfix pointer is tested against 0 first, so a bus without a postfix keeps
            // m_LINChannelPostfix null.
            if (m_pLINBus->LINChannelPostfix != 0)
            {
                m_LINChannelPostfix = GetStringFromCString(m_pLINBus->LINChannelPostfix);
            }
            AddLateInitObject(m_LateInitMediator);
        }


        private class LateInitMediator : IBusinessObjectLateInitNET
        {
            private LinBusBase m_ObjImpl;


            public virtual void DoLateInitialization([MarshalAs(UnmanagedType.Interface)] ILateInitInfos lateInitInfos)
            {
                m_ObjImpl.InternalDoLateInitialization(lateInitInfos);
            }


            public LateInitMediator(LinBusBase objImpl)
            {
                m_ObjImpl = objImpl;
            }
        }


        /// <summary>
        /// The nested finally blocks make the master node holder's Dispose run even when
        /// base.Dispose(true) throws. On the finalizer path, only the base is called.
        /// </summary>
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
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
                        m_MasterNode.Dispose();
                    }
                }
            }
            else
            {
                base.Dispose(false);
            }
        }
    }
}
