/*
 * Exposes a FlexRay PDU record from unmanaged pool storage as a managed COMdbLib frame-or-PDU
 * object. As in the cluster and node wrappers, InitializeDataLink stores the pointer, and
 * InitializeEnvironment reads the three text fields and queues InternalDoLateInitialization. That
 * deferred step resolves the owning cluster and the XCP extension, then builds the signal, node,
 * frame and timing sets. Most getters return those cached fields and give null before the deferred
 * step, while ServiceType and ChannelMask read the record on every call. ID and Bytecount come
 * from derived classes.
 */
using Vector.COMdbLib;

namespace NET
{
    internal abstract class FlexRayPduBaseImpl : VCOMdbLibObjectImpl, System.IDisposable
    {
        /// <summary>
        /// Null from construction until InitializeDataLink. The name reads, the deferred step and
        /// the ServiceType and ChannelMask getters all dereference it, so none of them may run
        /// before InitializeDataLink.
        /// </summary>
        private unsafe InternalStorage.FlexRay.FlexRayPDU* m_pFlexRayPduImpl;

        private string m_Name;

        private string m_LongName;

        private string m_Comment;

        private Vector.COMdbLib.IMappedSignalSet m_MappedSignalSet;

        private Vector.COMdbLib.IMappedSignalGroupSet m_MappedSignalGroupSet;

        private Vector.COMdbLib.IFlexRayCluster m_FlexRayCluster;

        private Vector.COMdbLib.INodeSet m_TxNodeSet;

        private Vector.COMdbLib.INodeSet m_RxNodeSet;

        private Vector.COMdbLib.INodeTxFrameOrPDUSet m_NodeTxFrameOrPDUSet;

        private Vector.COMdbLib.IMappedSignalSet m_MultiplexorSignalSet;

        private Vector.COMdbLib.IMappedSignalSet m_MultiplexedSignalSet;

        private Vector.COMdbLib.IAttributeAccess m_Attributes;

        private Vector.COMdbLib.IEventControlledTimingSet m_EventControlledTimingSet;

        private Vector.COMdbLib.IRequestControlledTimingSet m_RequestControlledTimingSet;

        private Vector.COMdbLib.ICyclicTimingSet m_CyclicTimingSet;

        private Vector.COMdbLib.IFlexRayNodeSet m_TxFlexRayNodeSet;

        private Vector.COMdbLib.IFlexRayNodeSet m_RxFlexRayNodeSet;

        private Vector.COMdbLib.IXCPFrameExtension m_XCPFrameExtension;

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

        /// <summary>
        /// Supplied by derived classes.
        /// </summary>
        public abstract uint ID
        {
            get;
        }

        public virtual IMappedSignalSet MappedSignals
        {
            get
            {
                return m_MappedSignalSet;
            }
        }

        public virtual IMappedSignalGroupSet MappedSignalGroups
        {
            get
            {
                return m_MappedSignalGroupSet;
            }
        }

        /// <summary>
        /// Returns the same field as FlexRayCluster below, exposed through the generic network
        /// interface.
        /// </summary>
        public virtual IDBNetwork DBNetwork
        {
            get
            {
                return m_FlexRayCluster;
            }
        }

        public virtual INodeSet TxNodes
        {
            get
            {
                return m_TxNodeSet;
            }
        }

        public virtual INodeSet RxNodes
        {
            get
            {
                return m_RxNodeSet;
            }
        }

        public virtual INodeTxFrameOrPDUSet NodeTxFrameOrPDUs
        {
            get
            {
                return m_NodeTxFrameOrPDUSet;
            }
        }

        public virtual IMappedSignalSet MultiplexorSignals
        {
            get
            {
                return m_MultiplexorSignalSet;
            }
        }

        public virtual IMappedSignalSet MultiplexedSignals
        {
            get
            {
                return m_MultiplexedSignalSet;
            }
        }

        public virtual IAttributeAccess Attributes
        {
            get
            {
                return m_Attributes;
            }
        }

        /// <summary>
        /// Always false for this PDU type; no record field is consulted.
        /// </summary>
        public virtual bool IsHelperMessageVectorIndependentSigMsg
        {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Supplied by derived classes.
        /// </summary>
        public abstract uint Bytecount
        {
            get;
        }

        public virtual IFlexRayCluster FlexRayCluster
        {
            get
            {
                return m_FlexRayCluster;
            }
        }

        public virtual IEventControlledTimingSet EventControlledTimings
        {
            get
            {
                return m_EventControlledTimingSet;
            }
        }

        public virtual IRequestControlledTimingSet RequestControlledTimings
        {
            get
            {
                return m_RequestControlledTimingSet;
            }
        }

        public virtual ICyclicTimingSet CyclicTimings
        {
            get
            {
                return m_CyclicTimingSet;
            }
        }

        public virtual FlexRayServiceType ServiceType
        {
            get
            {
                // Dereferences the record at each call rather than caching, so the result follows
                // the record's current value.
                unsafe { return m_pFlexRayPduImpl->ServiceType; }
            }
        }

        public virtual FlexRayChannel ChannelMask
        {
            get
            {
                // Also read from the record at each call, like ServiceType.
                unsafe { return m_pFlexRayPduImpl->ChannelMask; }
            }
        }

        public virtual IFlexRayNodeSet TxFlexRayNodes
        {
            get
            {
                return m_TxFlexRayNodeSet;
            }
        }

        public virtual IFlexRayNodeSet RxFlexRayNodes
        {
            get
            {
                return m_RxFlexRayNodeSet;
            }
        }

        public virtual IXCPFrameExtension XCPFrameExtension
        {
            get
            {
                return m_XCPFrameExtension;
            }
        }

        public unsafe void InitializeDataLink(InternalStorage.FlexRay.FlexRayPDU* dataStruct)
        {
            // The base class keeps the record as a generic pool object; this field keeps the PDU
            // layout that the getters and the deferred step read.
            base.InitializeDataLink((InternalStorage.PoolObject*)dataStruct);
            m_pFlexRayPduImpl = dataStruct;
        }

        public new unsafe void InitializeEnvironment(DataManagement.IBusinessObjectLookupNET* boLookup, DataManagement.IDatabaseEnvironmentNET databaseEnvironmentNET)
        {
            // The base call comes first so the lookup and environment exist before the record is
            // read.
            base.InitializeEnvironment(boLookup, databaseEnvironmentNET);
            m_Name = GetStringFromCString(m_pFlexRayPduImpl->Name);
            m_LongName = GetStringFromCString(m_pFlexRayPduImpl->LongName);
            m_Comment = GetStringFromCString(m_pFlexRayPduImpl->Comment);
            // Only queues the deferred step; the cluster, the extension and the sets stay null
            // until it runs.
            AddLateInitObject(new LateInitForwarder(InternalDoLateInitialization));
        }

        // All NET objects exist: resolve the references and fill the sets (FIBEX has no multiplexing: those sets stay empty).
        protected virtual unsafe void InternalDoLateInitialization(ILateInitInfos lateInitInfos)
        {
            // Each cast throws InvalidCastException when the resolved object has another type.
            // m_FlexRayCluster must be set here because the attribute access further down reads
            // its Database.
            m_FlexRayCluster = (IFlexRayCluster)GetPoolObject(m_pFlexRayPduImpl->FlexRayCluster);
            m_XCPFrameExtension = (IXCPFrameExtension)GetPoolObject(m_pFlexRayPduImpl->XCPFrameExtension);
            VMappedSignalSet mappedSignalSet = new VMappedSignalSet();
            FillSet(mappedSignalSet, &m_pFlexRayPduImpl->MappedSignals);
            m_MappedSignalSet = mappedSignalSet;
            // The record's TxNodes and RxNodes lists are each read twice: once into these generic
            // node sets and again into the FlexRay node sets below, so each pair of properties is
            // filled from the same list.
            VNodeSet txNodeSet = new VNodeSet();
            FillSet(txNodeSet, &m_pFlexRayPduImpl->TxNodes);
            m_TxNodeSet = txNodeSet;
            VNodeSet rxNodeSet = new VNodeSet();
            FillSet(rxNodeSet, &m_pFlexRayPduImpl->RxNodes);
            m_RxNodeSet = rxNodeSet;
            VFlexRayNodeSet txFlexRayNodeSet = new VFlexRayNodeSet();
            // Same record list as txNodeSet above, collected in the FlexRay node set type.
            FillSet(txFlexRayNodeSet, &m_pFlexRayPduImpl->TxNodes);
            m_TxFlexRayNodeSet = txFlexRayNodeSet;
            VFlexRayNodeSet rxFlexRayNodeSet = new VFlexRayNodeSet();
            // Same record list as rxNodeSet above.
            FillSet(rxFlexRayNodeSet, &m_pFlexRayPduImpl->RxNodes);
            m_RxFlexRayNodeSet = rxFlexRayNodeSet;
            VNodeTxFrameOrPDUSet nodeTxFrameOrPDUSet = new VNodeTxFrameOrPDUSet();
            FillSet(nodeTxFrameOrPDUSet, &m_pFlexRayPduImpl->NodeTxFrameOrPDUs);
            m_NodeTxFrameOrPDUSet = nodeTxFrameOrPDUSet;
            m_MultiplexorSignalSet = new VMappedSignalSet();
            m_MultiplexedSignalSet = new VMappedSignalSet();
            VMappedSignalGroupSet mappedSignalGroupSet = new VMappedSignalGroupSet();
            // Unlike the two multiplex sets, the signal group set is filled from the record.
            FillSet(mappedSignalGroupSet, &m_pFlexRayPduImpl->MappedSignalGroups);
            m_MappedSignalGroupSet = mappedSignalGroupSet;
            VAttributeAccess attributes = null;
            // Reads Database from the cluster resolved at the top of this method, so that lookup
            // must stay first. A null cluster throws NullReferenceException here. The object type
            // is kObjMessage, and the attribute values start empty.
            m_Attributes = VAttributeAccess.Get(ref attributes, COMdbLibObjectType.kObjMessage, new VAttributeValueSet(), m_FlexRayCluster.Database, m_DatabaseEnvironmentNET);
            VEventControlledTimingSet eventControlledTimingSet = new VEventControlledTimingSet();
            // Timing sets are filled through InitializeFromPoolObjectRepList rather than FillSet.
            // Besides the list, it takes the lookup and this object's own pool record, and it
            // marks the set initialised after filling.
            eventControlledTimingSet.InitializeFromPoolObjectRepList(m_pBOLookup, m_pPoolObject, &m_pFlexRayPduImpl->EventControlledTimings);
            m_EventControlledTimingSet = eventControlledTimingSet;
            VRequestControlledTimingSet requestControlledTimingSet = new VRequestControlledTimingSet();
            // Same call shape as the event-controlled timings, using the request-controlled list
            // of the record.
            requestControlledTimingSet.InitializeFromPoolObjectRepList(m_pBOLookup, m_pPoolObject, &m_pFlexRayPduImpl->RequestControlledTimings);
            m_RequestControlledTimingSet = requestControlledTimingSet;
            VCyclicTimingSet cyclicTimingSet = new VCyclicTimingSet();
            // Same call shape again, using the cyclic list.
            cyclicTimingSet.InitializeFromPoolObjectRepList(m_pBOLookup, m_pPoolObject, &m_pFlexRayPduImpl->CyclicTimings);
            m_CyclicTimingSet = cyclicTimingSet;
        }

        protected unsafe FlexRayPduBaseImpl()
        {
            // The pointer starts null; InitializeDataLink sets it.
            m_pFlexRayPduImpl = (InternalStorage.FlexRay.FlexRayPDU*)0;
        }

        /// <summary>
        /// Empty here; it is virtual so derived classes can add their own cleanup.
        /// </summary>
        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
        }

        public void Dispose()
        {
            // Runs the virtual cleanup with disposing true, then suppresses finalisation for this
            // object.
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
    }
}
