/*
 * Exposes one CAN frame from the native storage pool as a managed ICANFrame, reading scalar values
 * such as ID, DLC and Bytecount straight from the native record on each call. Setup runs in a
 * fixed order: InitializeDataLink stores the record pointer, InitializeEnvironment copies the
 * name, long name and comment into strings and registers the nested mediator, and the pool later
 * calls the mediator so InternalDoLateInitialization can resolve the network and build the node,
 * signal and attribute sets once every managed object exists. Until that last step the set and
 * network properties return null.
 */
using System;
using System.Runtime.InteropServices;
using Vector.COMdbLib;
using InternalStorage;
using DataManagement;

namespace NET
{
    /*
    ********************************
    VCANFrame class
    ********************************
    */
    // A CAN frame (ICANFrame) on its CANFrame record (factory 17). ID as in the DBC file: bit 31 set for an extended id.
    internal class VCANFrame : VCOMdbLibObjectImpl, ICANFrame, IDisposable
    {
        #region Fields

        /// <summary>
        /// Native record behind every pass-through property; it is null from construction until
        /// InitializeDataLink, so ID, DLC and the other direct reads must not run before that call.
        /// </summary>
        private unsafe InternalStorage.CAN.CANFrame* m_pCANFrame;

        private string m_Name;
        private string m_LongName;
        private string m_Comment;

        private IDBNetwork m_DBNetwork;
        private VMappedSignalSet m_MappedSignals;
        private VNodeSet m_TxNodes;
        private VNodeSet m_RxNodes;
        private VCANNodeSet m_TxCANNodes;
        private VCANNodeSet m_RxCANNodes;
        private VNodeTxFrameOrPDUSet m_NodeTxFrameOrPDUs;
        private VMappedSignalGroupSet m_MappedSignalGroups;
        private VMappedSignalSet m_MultiplexorSignals;
        private VMappedSignalSet m_MultiplexedSignals;
        private VAttributeValueSet m_AttributeValues;
        private VAttributeAccess m_Attributes;

        /// <summary>
        /// Created in the constructor and handed to AddLateInitObject, so the pool can call back
        /// into InternalDoLateInitialization without the frame itself implementing the late-init
        /// interface.
        /// </summary>
        private LateInitMediator m_LateInitMediator;

        #endregion
        #region Constructor

        public unsafe VCANFrame()
        {
            m_pCANFrame = null;
            m_LateInitMediator = new LateInitMediator(this);
        }

        #endregion
        #region IFrameOrPDU

        public virtual string Name
        {
            get { return m_Name; }
        }

        public virtual string LongName
        {
            get { return m_LongName; }
        }

        public virtual string Comment
        {
            get { return m_Comment; }
        }

        public unsafe virtual uint ID
        {
            get { return m_pCANFrame->ID; }
        }

        public virtual IMappedSignalSet MappedSignals
        {
            get { return m_MappedSignals; }
        }

        public virtual IMappedSignalGroupSet MappedSignalGroups
        {
            get { return m_MappedSignalGroups; }
        }

        public virtual IDBNetwork DBNetwork
        {
            get { return m_DBNetwork; }
        }

        public virtual INodeSet TxNodes
        {
            get { return m_TxNodes; }
        }

        public virtual INodeSet RxNodes
        {
            get { return m_RxNodes; }
        }

        public virtual INodeTxFrameOrPDUSet NodeTxFrameOrPDUs
        {
            get { return m_NodeTxFrameOrPDUs; }
        }

        public virtual IMappedSignalSet MultiplexorSignals
        {
            get { return m_MultiplexorSignals; }
        }

        public virtual IMappedSignalSet MultiplexedSignals
        {
            get { return m_MultiplexedSignals; }
        }

        public virtual IAttributeAccess Attributes
        {
            // Reads m_DBNetwork.Database, so it needs late initialization to have run; the cached
            // access field is passed by reference so Get can fill it and later calls can reuse it.
            get { return VAttributeAccess.Get(ref m_Attributes, COMdbLibObjectType.kObjMessage, m_AttributeValues, m_DBNetwork.Database, m_DatabaseEnvironmentNET); }
        }

        public unsafe virtual bool IsHelperMessageVectorIndependentSigMsg
        {
            // Any non-zero native value reads as true, and the attribute marshals the result as a
            // one-byte bool.
            [return: MarshalAs(UnmanagedType.U1)]
            get { return m_pCANFrame->IsHelperMessageVectorIndependentSigMsg != 0; }
        }

        public unsafe virtual uint Bytecount
        {
            get { return m_pCANFrame->Bytecount; }
        }

        #endregion
        #region ICANFrame

        public unsafe virtual ushort DLC
        {
            get { return m_pCANFrame->DLC; }
        }

        public virtual ICANNodeSet TxCANNodes
        {
            get { return m_TxCANNodes; }
        }

        public virtual ICANNodeSet RxCANNodes
        {
            get { return m_RxCANNodes; }
        }

        #endregion
        #region Initialization

        public unsafe void InitializeDataLink(InternalStorage.CAN.CANFrame* dataStruct)
        {
            base.InitializeDataLink((PoolObject*)dataStruct);
            // The base class gets the same address as a generic pool object; the typed pointer
            // kept here lets the properties read CAN-specific fields without casting.
            m_pCANFrame = dataStruct;
        }

        public new unsafe void InitializeEnvironment(IBusinessObjectLookupNET* boLookup, IDatabaseEnvironmentNET databaseEnvironmentNET)
        {
            base.InitializeEnvironment(boLookup, databaseEnvironmentNET);
            // The strings are copied once here, so Name, LongName and Comment return the same
            // values on every read; InitializeDataLink must come first or these reads dereference
            // null.
            m_Name = GetStringFromCString(m_pCANFrame->Name);
            m_LongName = GetStringFromCString(m_pCANFrame->LongName);
            m_Comment = GetStringFromCString(m_pCANFrame->Comment);
            AddLateInitObject(m_LateInitMediator);
        }

        // All NET objects exist: resolve the references and fill the sets.
        public unsafe void InternalDoLateInitialization(ILateInitInfos lateInitInfos)
        {
            m_DBNetwork = (IDBNetwork)GetPoolObject(m_pCANFrame->DBNetwork);
            m_MappedSignals = new VMappedSignalSet();
            FillSet(m_MappedSignals, &m_pCANFrame->MappedSignals);
            m_TxNodes = new VNodeSet();
            FillSet(m_TxNodes, &m_pCANFrame->TxNodes);
            m_RxNodes = new VNodeSet();
            FillSet(m_RxNodes, &m_pCANFrame->RxNodes);
            m_TxCANNodes = new VCANNodeSet();
            // The Tx and TxCAN sets are filled from the same native node list, giving two typed
            // views of the same nodes; the Rx pair does the same.
            FillSet(m_TxCANNodes, &m_pCANFrame->TxNodes);
            m_RxCANNodes = new VCANNodeSet();
            FillSet(m_RxCANNodes, &m_pCANFrame->RxNodes);
            m_NodeTxFrameOrPDUs = new VNodeTxFrameOrPDUSet();
            FillSet(m_NodeTxFrameOrPDUs, &m_pCANFrame->NodeTxFrameOrPDUs);
            m_MappedSignalGroups = new VMappedSignalGroupSet();
            FillSet(m_MappedSignalGroups, &m_pCANFrame->MappedSignalGroups);
            // The mapped signals' records tell which are multiplexors and which are multiplexed.
            m_MultiplexorSignals = (VMappedSignalSet)m_MappedSignals.InternalGetObjectsWhere(mappedSignal => mappedSignal.IsMultiplexor);
            // Both filters read m_MappedSignals, so they must run after it is filled; a signal can
            // land in neither subset or, with both flags set, in both.
            m_MultiplexedSignals = (VMappedSignalSet)m_MappedSignals.InternalGetObjectsWhere(mappedSignal => mappedSignal.IsMultiplexed);
            m_AttributeValues = new VAttributeValueSet();
            // Attribute values are loaded from a rep list with the lookup and this frame's pool
            // entry rather than through FillSet; the Attributes property depends on this set.
            m_AttributeValues.InitializeFromPoolObjectRepList(m_pBOLookup, m_pPoolObject, &m_pCANFrame->AttributeValues);
        }

        #endregion
        #region IDisposable

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            // Dispose(bool) has no body in this class, so disposing only suppresses finalization;
            // a subclass overriding it receives disposing as true here.
            GC.SuppressFinalize(this);
        }

        #endregion
        #region Inner classes

        private class LateInitMediator : IBusinessObjectLateInitNET
        {
            VCANFrame m_ObjImpl;
            public virtual void DoLateInitialization(ILateInitInfos lateInitInfos)
            {
                // Forwards the pool's late-init callback unchanged to the owning frame.
                m_ObjImpl.InternalDoLateInitialization(lateInitInfos);
            }

            public LateInitMediator(VCANFrame objImpl)
            {
                m_ObjImpl = objImpl;
            }
        }

        #endregion
    }
}
