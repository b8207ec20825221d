/*
 * Exposes a FlexRay cluster record kept in unmanaged pool storage as a managed COMdbLib network
 * object. Setup runs in a fixed order. InitializeDataLink stores the record pointer, and
 * InitializeEnvironment copies the name, long name and comment and queues
 * InternalDoLateInitialization. That deferred step resolves the database and builds the signal,
 * node and mapped signal sets. Every getter here only returns a cached field, so the set, database
 * and attribute properties return null until the deferred step has run; derived classes supply the
 * frame or PDU set.
 */
using Vector.COMdbLib;

namespace NET
{
    internal abstract class FlexRayClusterBaseImpl : VCOMdbLibObjectImpl, System.IDisposable
    {
        /// <summary>
        /// Typed view of the record that is also handed to the base class. It is null from
        /// construction until InitializeDataLink, and both later setup steps dereference it, so
        /// InitializeDataLink must be called first.
        /// </summary>
        private unsafe InternalStorage.FlexRay.FlexRayCluster* m_pFlexRayClusterImpl;

        private string m_Name;

        private string m_LongName;

        private string m_Comment;

        private Vector.COMdbLib.ISignalSet m_SignalSet;

        private Vector.COMdbLib.INodeSet m_NodeSet;

        private Vector.COMdbLib.ISignalGroupSet m_SignalGroupSet;

        private Vector.COMdbLib.IMappedSignalSet m_MappedSignalSet;

        private Vector.COMdbLib.IDatabase m_Database;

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

        public virtual ISignalSet Signals
        {
            get
            {
                return m_SignalSet;
            }
        }

        /// <summary>
        /// Left to the derived class; nothing in this class builds a frame or PDU set.
        /// </summary>
        public abstract IFrameOrPDUSet FrameOrPDUs
        {
            get;
        }

        public virtual INodeSet Nodes
        {
            get
            {
                return m_NodeSet;
            }
        }

        public virtual ISignalGroupSet SignalGroups
        {
            get
            {
                return m_SignalGroupSet;
            }
        }

        public virtual IDatabase Database
        {
            get
            {
                return m_Database;
            }
        }

        public virtual IAttributeAccess Attributes
        {
            get
            {
                return m_Attributes;
            }
        }

        public virtual IMappedSignalSet MappedSignals
        {
            get
            {
                return m_MappedSignalSet;
            }
        }

        public unsafe void InitializeDataLink(InternalStorage.FlexRay.FlexRayCluster* dataStruct)
        {
            // The base class keeps the record as a generic pool object, while this class keeps the
            // FlexRay layout so it can read the cluster fields below.
            base.InitializeDataLink((InternalStorage.PoolObject*)dataStruct);
            m_pFlexRayClusterImpl = dataStruct;
        }

        public new unsafe void InitializeEnvironment(DataManagement.IBusinessObjectLookupNET* boLookup, DataManagement.IDatabaseEnvironmentNET databaseEnvironmentNET)
        {
            // The base call runs first so that the lookup and environment are in place before the
            // record is read and the callback is queued.
            base.InitializeEnvironment(boLookup, databaseEnvironmentNET);
            m_Name = GetStringFromCString(m_pFlexRayClusterImpl->Name);
            m_LongName = GetStringFromCString(m_pFlexRayClusterImpl->LongName);
            m_Comment = GetStringFromCString(m_pFlexRayClusterImpl->Comment);
            // InternalDoLateInitialization is not called here, only queued, so the references and
            // sets are resolved in a later pass.
            AddLateInitObject(new LateInitForwarder(InternalDoLateInitialization));
        }

        // All NET objects exist: resolve the references and fill the sets.
        protected virtual unsafe void InternalDoLateInitialization(ILateInitInfos lateInitInfos)
        {
            m_Database = (IDatabase)GetPoolObject(m_pFlexRayClusterImpl->Database);
            VSignalSet signalSet = new VSignalSet();
            FillSet(signalSet, &m_pFlexRayClusterImpl->Signals);
            m_SignalSet = signalSet;
            VNodeSet nodeSet = new VNodeSet();
            FillSet(nodeSet, &m_pFlexRayClusterImpl->Nodes);
            m_NodeSet = nodeSet;
            VMappedSignalSet mappedSignalSet = new VMappedSignalSet();
            FillSet(mappedSignalSet, &m_pFlexRayClusterImpl->MappedSignals);
            m_MappedSignalSet = mappedSignalSet;
            // Created empty: nothing from the record is added to the signal group set.
            m_SignalGroupSet = new VSignalGroupSet();
            VAttributeAccess attributes = null;
            // Reads m_Database, so the database line above must stay first. The attribute values
            // start as a new empty set, and the object type passed is kObjNetwork.
            m_Attributes = VAttributeAccess.Get(ref attributes, COMdbLibObjectType.kObjNetwork, new VAttributeValueSet(), m_Database, m_DatabaseEnvironmentNET);
        }

        protected unsafe FlexRayClusterBaseImpl()
        {
            // The pointer starts null; InitializeDataLink sets it.
            m_pFlexRayClusterImpl = (InternalStorage.FlexRay.FlexRayCluster*)0;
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
