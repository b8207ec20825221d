/*
 * Supplies the members shared by LIN frame objects over a pool record that begins with the
 * LINFrame part. Size, ID and IsDynamicID read that record on every call. InitializeEnvironment
 * copies the name strings and registers ResolveFrameReferences as a late-init step, which builds
 * the network reference and all the sets. Until that step runs, those properties return null. The
 * checksum model is never read from the record: it stays unknown, with no conflict, until outside
 * code calls SetCSModel and SetCSModelConflict.
 */
using System;
using System.Runtime.InteropServices;
using Vector.COMdbLib;
using DataManagement;
using InternalStorage;
using InternalStorage.LIN;

namespace NET
{
    /// <summary>
    /// Common part of the LIN frame objects (unconditional, sporadic and event-triggered frames):
    /// the ILINFrame members and the checksum model, which is resolved after all objects exist
    /// (LinBusBase.ResolveCSModel).
    /// </summary>
    internal class ChecksumModelSetter : VCOMdbLibObjectImpl, IDisposable
    {
        #region Constructors and Destructors

        /// <summary>
        /// Starts in the "not yet resolved" state that CSModel and IsCSModelConflict report until
        /// the setters are called.
        /// </summary>
        public ChecksumModelSetter()
        {
            m_CSModel = LinChecksumModel.kLIN_CHECKSUM_MODEL_UNKNOWN;
            m_bIsCSModelConflict = false;
        }

        #endregion

        #region Fields and Properties

        private LinChecksumModel m_CSModel;
        private bool m_bIsCSModelConflict;

        /// <summary>
        /// The three strings are filled in InitializeEnvironment. The remaining references stay
        /// null until ResolveFrameReferences runs, except the protected node sets, which subclasses
        /// may replace.
        /// </summary>
        private string m_Name;
        private string m_LongName;
        private string m_Comment;
        private IDBNetwork m_DBNetwork;
        private VMappedSignalSet m_MappedSignals;
        private VNodeTxFrameOrPDUSet m_NodeTxFrameOrPDUs;
        private VMappedSignalSet m_MultiplexorSignals;
        private VMappedSignalSet m_MultiplexedSignals;
        private VMappedSignalGroupSet m_MappedSignalGroups;
        private VAttributeValueSet m_AttributeValues;
        private VAttributeAccess m_Attributes;
        // the sporadic and event-triggered frames set them from their associated frames
        protected INodeSet m_TxNodes;
        protected INodeSet m_RxNodes;

        // the common part of the frame's record (every LIN frame record starts with it)
        private unsafe LINFrame* LINFrameRecord
        {
            // Reinterprets the base's pool object pointer, so it is only meaningful once the base
            // has been linked to the record.
            get { return (LINFrame*)m_pPoolObject; }
        }

        #endregion

        #region checksum model

        public virtual LinChecksumModel CSModel
        {
            get
            {
                return m_CSModel;
            }
        }

        public virtual bool IsCSModelConflict
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return m_bIsCSModelConflict;
            }
        }

        /// <summary>
        /// Stores the value as given, with no check; CSModel returns it unchanged.
        /// </summary>
        public void SetCSModel(LinChecksumModel csModel)
        {
            m_CSModel = csModel;
        }

        public void SetCSModelConflict([MarshalAs(UnmanagedType.U1)] bool bIsCSModelConflict)
        {
            m_bIsCSModelConflict = bIsCSModelConflict;
        }

        #endregion

        #region ILINFrame properties

        /// <summary>
        /// Not cached: Bytecount and GetFrameSize also read the record through this property.
        /// </summary>
        public virtual unsafe uint Size
        {
            get
            {
                return LINFrameRecord->Size;
            }
        }

        // Available: the file gives the size; default: it follows from the frame's kind or ID.
        public virtual unsafe IOptionalPropertyResult GetFrameSize(ref uint valueOut)
        {
            // valueOut is always written, whatever the result. For example, with IsSizeGiven 0 and
            // Size 8, the caller gets 8 together with the Default result.
            valueOut = Size;
            if (LINFrameRecord->IsSizeGiven == 0)
                return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_Default();
            return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_Available();
        }

        public virtual unsafe bool IsDynamicID
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                // Any nonzero byte in the record counts as true.
                return LINFrameRecord->IsDynamicID != 0;
            }
        }

        #endregion

        #region IFrameOrPDU properties

        public virtual string Name
        {
            get
            {
                return m_Name;
            }
        }

        public virtual string LongName
        {
            get
            {
                return m_LongName;
            }
        }

        public virtual string Comment
        {
            get
            {
                return m_Comment;
            }
        }

        public virtual unsafe uint ID
        {
            get
            {
                return LINFrameRecord->ID;
            }
        }

        public virtual IMappedSignalSet MappedSignals
        {
            get
            {
                return m_MappedSignals;
            }
        }

        public virtual IMappedSignalGroupSet MappedSignalGroups
        {
            get
            {
                return m_MappedSignalGroups;
            }
        }

        public virtual IDBNetwork DBNetwork
        {
            get
            {
                return m_DBNetwork;
            }
        }

        public virtual INodeSet TxNodes
        {
            get
            {
                return m_TxNodes;
            }
        }

        public virtual INodeSet RxNodes
        {
            get
            {
                return m_RxNodes;
            }
        }

        public virtual INodeTxFrameOrPDUSet NodeTxFrameOrPDUs
        {
            get
            {
                return m_NodeTxFrameOrPDUs;
            }
        }

        public virtual IMappedSignalSet MultiplexorSignals
        {
            get
            {
                return m_MultiplexorSignals;
            }
        }

        public virtual IMappedSignalSet MultiplexedSignals
        {
            get
            {
                return m_MultiplexedSignals;
            }
        }

        public virtual IAttributeAccess Attributes
        {
            get
            {
                // m_Attributes is passed by ref so Get can create and keep the access object on
                // first use. m_DBNetwork is dereferenced here, so this requires
                // ResolveFrameReferences to have run.
                return VAttributeAccess.Get(ref m_Attributes, COMdbLibObjectType.kObjMessage, m_AttributeValues, m_DBNetwork.Database, m_DatabaseEnvironmentNET);
            }
        }

        public virtual bool IsHelperMessageVectorIndependentSigMsg
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                // the helper message VECTOR__INDEPENDENT_SIG_MSG exists in CAN databases only
                return false;
            }
        }

        public virtual uint Bytecount
        {
            get
            {
                // Always equal to Size; the frame has no separate byte count.
                return Size;
            }
        }

        #endregion

        #region Initialization

        public new unsafe void InitializeEnvironment(IBusinessObjectLookupNET* boLookup, IDatabaseEnvironmentNET databaseEnvironmentNET)
        {
            // Only the strings are read now. Anything that points to other pool objects waits for
            // the late-init step, when their NET objects exist.
            base.InitializeEnvironment(boLookup, databaseEnvironmentNET);
            m_Name = GetStringFromCString(LINFrameRecord->Name);
            m_LongName = GetStringFromCString(LINFrameRecord->LongName);
            m_Comment = GetStringFromCString(LINFrameRecord->Comment);
            // Registers the resolver without running it; the environment calls it later with the
            // late-init infos.
            AddLateInitObject(new LateInitForwarder(ResolveFrameReferences));
        }

        // All NET objects exist: resolve the bus and fill the sets. LIN frames have no multiplexed signals.
        private unsafe void ResolveFrameReferences(ILateInitInfos lateInitInfos)
        {
            LINFrame* pLINFrame = LINFrameRecord;
            // GetPoolObject maps the bus handle to its NET object, and the cast requires that
            // object to implement IDBNetwork.
            m_DBNetwork = (IDBNetwork)GetPoolObject(pLINFrame->LINBus);
            m_MappedSignals = new VMappedSignalSet();
            FillSet(m_MappedSignals, &pLINFrame->MappedSignals);
            m_NodeTxFrameOrPDUs = new VNodeTxFrameOrPDUSet();
            FillSet(m_NodeTxFrameOrPDUs, &pLINFrame->NodeTxFrameOrPDUs);
            VNodeSet txNodes = new VNodeSet();
            FillSet(txNodes, &pLINFrame->TxNodes);
            m_TxNodes = txNodes;
            VNodeSet rxNodes = new VNodeSet();
            FillSet(rxNodes, &pLINFrame->RxNodes);
            m_RxNodes = rxNodes;
            // Created empty and marked complete at once, so callers get an empty set rather than
            // null.
            m_MultiplexorSignals = new VMappedSignalSet();
            m_MultiplexorSignals.ManualFillCompleted();
            m_MultiplexedSignals = new VMappedSignalSet();
            m_MultiplexedSignals.ManualFillCompleted();
            m_MappedSignalGroups = new VMappedSignalGroupSet();
            FillSet(m_MappedSignalGroups, &pLINFrame->MappedSignalGroups);
            m_AttributeValues = new VAttributeValueSet();
            // Built from the record's attribute value handle list, with the lookup and the owning
            // record passed in.
            m_AttributeValues.InitializeFromPoolObjectRepList(m_pBOLookup, m_pPoolObject, &pLINFrame->AttributeValues);
        }

        // A node set of the nodes that are keys of the dictionary (Module1.CollectTxNodes / MarkRxNodes).
        protected static INodeSet CreateNodeSet(System.Collections.Generic.IDictionary<INode, bool> nodes)
        {
            // Fill order matters: InitializeForManualFill, then AddElement per node, then
            // ManualFillCompleted. Only the keys are used and the bool values are ignored; an
            // empty dictionary yields an empty, completed set.
            VNodeSet nodeSet = new VNodeSet();
            nodeSet.InitializeForManualFill();
            foreach (INode node in nodes.Keys)
                nodeSet.AddElement(node);
            nodeSet.ManualFillCompleted();
            return nodeSet;
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Empty here. Dispose() calls it with true and then suppresses finalization, so subclasses
        /// that need cleanup override this method.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
