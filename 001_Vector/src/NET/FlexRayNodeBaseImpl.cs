/*
 * Exposes a FlexRay node record from unmanaged pool storage as a managed COMdbLib node, following
 * the same sequence as the cluster wrapper. InitializeDataLink stores the pointer, and
 * InitializeEnvironment reads the name, long name and comment and queues
 * InternalDoLateInitialization. That deferred step later resolves the owning cluster and builds
 * the sent and received signal and frame sets. The getters return cached fields only, so they give
 * null before that step; the sent and received frame or PDU sets are left to derived classes.
 */
using Vector.COMdbLib;

namespace NET
{
    internal abstract class FlexRayNodeBaseImpl : VCOMdbLibObjectImpl, System.IDisposable
    {
        /// <summary>
        /// Null from construction until InitializeDataLink. The name reads and the deferred step
        /// both dereference it, so InitializeDataLink must run before InitializeEnvironment.
        /// </summary>
        private unsafe InternalStorage.FlexRay.FlexRayNode* m_pFlexRayNodeImpl;

        private string m_Name;

        private string m_LongName;

        private string m_Comment;

        private Vector.COMdbLib.IDBNetwork m_DBNetwork;

        private Vector.COMdbLib.INodeTxFrameOrPDUSet m_NodeTxFrameOrPDUSet;

        private Vector.COMdbLib.ISignalSet m_TxSignalSet;

        private Vector.COMdbLib.ISignalSet m_RxSignalSet;

        private Vector.COMdbLib.INodeRxSignalSet m_NodeRxSignalSet;

        private Vector.COMdbLib.IEnvVarSet m_EnvVarSet;

        private Vector.COMdbLib.IEnvVarNodeSet m_EnvVarNodeSet;

        private Vector.COMdbLib.IAttributeAccess m_Attributes;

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

        public virtual IDBNetwork DBNetwork
        {
            get
            {
                return m_DBNetwork;
            }
        }

        /// <summary>
        /// Abstract here; derived classes decide how the sent frames or PDUs are built.
        /// </summary>
        public abstract IFrameOrPDUSet TxFrameOrPDUs
        {
            get;
        }

        /// <summary>
        /// Abstract likewise for the received frames or PDUs.
        /// </summary>
        public abstract IFrameOrPDUSet RxFrameOrPDUs
        {
            get;
        }

        public virtual INodeTxFrameOrPDUSet NodeTxFrameOrPDUs
        {
            get
            {
                return m_NodeTxFrameOrPDUSet;
            }
        }

        public virtual ISignalSet TxSignals
        {
            get
            {
                return m_TxSignalSet;
            }
        }

        public virtual ISignalSet RxSignals
        {
            get
            {
                return m_RxSignalSet;
            }
        }

        public virtual INodeRxSignalSet NodeRxSignals
        {
            get
            {
                return m_NodeRxSignalSet;
            }
        }

        public virtual IEnvVarSet EnvVars
        {
            get
            {
                return m_EnvVarSet;
            }
        }

        public virtual IEnvVarNodeSet EnvVarNodes
        {
            get
            {
                return m_EnvVarNodeSet;
            }
        }

        public virtual IAttributeAccess Attributes
        {
            get
            {
                return m_Attributes;
            }
        }

        public unsafe void InitializeDataLink(InternalStorage.FlexRay.FlexRayNode* dataStruct)
        {
            // The base class keeps the same record as a generic pool object; this field keeps the
            // FlexRay node layout for the reads below.
            base.InitializeDataLink((InternalStorage.PoolObject*)dataStruct);
            m_pFlexRayNodeImpl = dataStruct;
        }

        public new unsafe void InitializeEnvironment(DataManagement.IBusinessObjectLookupNET* boLookup, DataManagement.IDatabaseEnvironmentNET databaseEnvironmentNET)
        {
            // The base call comes first so that the lookup and environment exist before the record
            // is read.
            base.InitializeEnvironment(boLookup, databaseEnvironmentNET);
            m_Name = GetStringFromCString(m_pFlexRayNodeImpl->Name);
            m_LongName = GetStringFromCString(m_pFlexRayNodeImpl->LongName);
            m_Comment = GetStringFromCString(m_pFlexRayNodeImpl->Comment);
            // Only queues the deferred step; no references are resolved during this call.
            AddLateInitObject(new LateInitForwarder(InternalDoLateInitialization));
        }

        // All NET objects exist: resolve the references and fill the sets.
        protected virtual unsafe void InternalDoLateInitialization(ILateInitInfos lateInitInfos)
        {
            // The record's FlexRayCluster reference becomes the DBNetwork. The cast throws
            // InvalidCastException if the resolved object is not an IDBNetwork.
            m_DBNetwork = (IDBNetwork)GetPoolObject(m_pFlexRayNodeImpl->FlexRayCluster);
            VNodeTxFrameOrPDUSet nodeTxFrameOrPDUSet = new VNodeTxFrameOrPDUSet();
            FillSet(nodeTxFrameOrPDUSet, &m_pFlexRayNodeImpl->NodeTxFrameOrPDUs);
            m_NodeTxFrameOrPDUSet = nodeTxFrameOrPDUSet;
            VSignalSet txSignalSet = new VSignalSet();
            FillSet(txSignalSet, &m_pFlexRayNodeImpl->TxSignals);
            m_TxSignalSet = txSignalSet;
            VSignalSet rxSignalSet = new VSignalSet();
            FillSet(rxSignalSet, &m_pFlexRayNodeImpl->RxSignals);
            m_RxSignalSet = rxSignalSet;
            VNodeRxSignalSet nodeRxSignalSet = new VNodeRxSignalSet();
            FillSet(nodeRxSignalSet, &m_pFlexRayNodeImpl->NodeRxSignals);
            m_NodeRxSignalSet = nodeRxSignalSet;
            // Both environment variable sets are created empty; nothing is read from the record
            // for them.
            m_EnvVarSet = new VEnvVarSet();
            m_EnvVarNodeSet = new VEnvVarNodeSet();
            VAttributeAccess attributes = null;
            // Reaches the database through the cluster just resolved, cast to IFlexRayCluster, so
            // the DBNetwork line must stay above this one. A null network gives a
            // NullReferenceException here, and a network that is not an IFlexRayCluster gives an
            // InvalidCastException. The object type is kObjNode, and the attribute values start
            // empty.
            m_Attributes = VAttributeAccess.Get(ref attributes, COMdbLibObjectType.kObjNode, new VAttributeValueSet(), ((IFlexRayCluster)m_DBNetwork).Database, m_DatabaseEnvironmentNET);
        }

        protected unsafe FlexRayNodeBaseImpl()
        {
            m_pFlexRayNodeImpl = (InternalStorage.FlexRay.FlexRayNode*)0;
        }

        /// <summary>
        /// Empty here; it is virtual so derived classes can add their own cleanup.
        /// </summary>
        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
    }
}
