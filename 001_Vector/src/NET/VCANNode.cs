/*
 * Exposes one CAN node from the native storage pool as a managed ICANNode, with the same
 * three-step setup as the frame wrapper: the record pointer is stored, the name strings are copied
 * and the mediator registered, then the late-init callback resolves the bus and builds the frame,
 * signal, environment-variable and attribute sets. The bus doubles as the node's DBNetwork, so
 * both properties return the same object. The sets and the bus stay null until late initialization
 * runs.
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
    VCANNode class
    ********************************
    */
    // A CAN node (ICANNode) on its CANNode record (factory 18).
    internal class VCANNode : VCOMdbLibObjectImpl, ICANNode, IDisposable
    {
        #region Fields

        /// <summary>
        /// Null until InitializeDataLink; InitializeEnvironment and late initialization both read
        /// through it, so the data link must be set first.
        /// </summary>
        private unsafe InternalStorage.CAN.CANNode* m_pCANNode;

        private string m_Name;
        private string m_LongName;
        private string m_Comment;

        /// <summary>
        /// One field serves both DBNetwork and CANBus, stored with the narrower ICANBus type.
        /// </summary>
        private ICANBus m_CANBus;
        private VFrameOrPDUSet m_TxFrameOrPDUs;
        private VFrameOrPDUSet m_RxFrameOrPDUs;
        private VCANFrameSet m_TxCANFrames;
        private VCANFrameSet m_RxCANFrames;
        private VNodeTxFrameOrPDUSet m_NodeTxFrameOrPDUs;
        private VSignalSet m_TxSignals;
        private VSignalSet m_RxSignals;
        private VNodeRxSignalSet m_NodeRxSignals;
        private VEnvVarSet m_EnvVars;
        private VEnvVarNodeSet m_EnvVarNodes;
        private VAttributeValueSet m_AttributeValues;
        private VAttributeAccess m_Attributes;

        private LateInitMediator m_LateInitMediator;

        #endregion
        #region Constructor

        public unsafe VCANNode()
        {
            m_pCANNode = null;
            m_LateInitMediator = new LateInitMediator(this);
        }

        #endregion
        #region INode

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

        public virtual IDBNetwork DBNetwork
        {
            get { return m_CANBus; }
        }

        public virtual IFrameOrPDUSet TxFrameOrPDUs
        {
            get { return m_TxFrameOrPDUs; }
        }

        public virtual IFrameOrPDUSet RxFrameOrPDUs
        {
            get { return m_RxFrameOrPDUs; }
        }

        public virtual INodeTxFrameOrPDUSet NodeTxFrameOrPDUs
        {
            get { return m_NodeTxFrameOrPDUs; }
        }

        public virtual ISignalSet TxSignals
        {
            get { return m_TxSignals; }
        }

        public virtual ISignalSet RxSignals
        {
            get { return m_RxSignals; }
        }

        public virtual INodeRxSignalSet NodeRxSignals
        {
            get { return m_NodeRxSignals; }
        }

        public virtual IEnvVarSet EnvVars
        {
            get { return m_EnvVars; }
        }

        public virtual IEnvVarNodeSet EnvVarNodes
        {
            get { return m_EnvVarNodes; }
        }

        public virtual IAttributeAccess Attributes
        {
            // Reads m_CANBus.Database, so it throws before late initialization has set the bus;
            // the cached access field is passed by reference for Get to fill.
            get { return VAttributeAccess.Get(ref m_Attributes, COMdbLibObjectType.kObjNode, m_AttributeValues, m_CANBus.Database, m_DatabaseEnvironmentNET); }
        }

        #endregion
        #region ICANNode

        public virtual ICANFrameSet TxCANFrames
        {
            get { return m_TxCANFrames; }
        }

        public virtual ICANFrameSet RxCANFrames
        {
            get { return m_RxCANFrames; }
        }

        public virtual ICANBus CANBus
        {
            get { return m_CANBus; }
        }

        #endregion
        #region Initialization

        public unsafe void InitializeDataLink(InternalStorage.CAN.CANNode* dataStruct)
        {
            base.InitializeDataLink((PoolObject*)dataStruct);
            // The CAN-specific reads use this typed pointer, kept beside the base class's generic
            // one.
            m_pCANNode = dataStruct;
        }

        public new unsafe void InitializeEnvironment(IBusinessObjectLookupNET* boLookup, IDatabaseEnvironmentNET databaseEnvironmentNET)
        {
            base.InitializeEnvironment(boLookup, databaseEnvironmentNET);
            // Copied once into managed strings, so these properties do not read the native record
            // again.
            m_Name = GetStringFromCString(m_pCANNode->Name);
            m_LongName = GetStringFromCString(m_pCANNode->LongName);
            m_Comment = GetStringFromCString(m_pCANNode->Comment);
            AddLateInitObject(m_LateInitMediator);
        }

        // All NET objects exist: resolve the references and fill the sets.
        public unsafe void InternalDoLateInitialization(ILateInitInfos lateInitInfos)
        {
            // The cast throws InvalidCastException if the node's network record resolves to an
            // object that is not an ICANBus.
            m_CANBus = (ICANBus)GetPoolObject(m_pCANNode->DBNetwork);
            m_TxFrameOrPDUs = new VFrameOrPDUSet();
            FillSet(m_TxFrameOrPDUs, &m_pCANNode->TxFrames);
            m_RxFrameOrPDUs = new VFrameOrPDUSet();
            FillSet(m_RxFrameOrPDUs, &m_pCANNode->RxFrames);
            m_TxCANFrames = new VCANFrameSet();
            // TxCANFrames and TxFrameOrPDUs read the same native Tx list, as do the two Rx sets,
            // so each pair holds the same frames under different interfaces.
            FillSet(m_TxCANFrames, &m_pCANNode->TxFrames);
            m_RxCANFrames = new VCANFrameSet();
            FillSet(m_RxCANFrames, &m_pCANNode->RxFrames);
            m_NodeTxFrameOrPDUs = new VNodeTxFrameOrPDUSet();
            FillSet(m_NodeTxFrameOrPDUs, &m_pCANNode->NodeTxFrameOrPDUs);
            m_TxSignals = new VSignalSet();
            FillSet(m_TxSignals, &m_pCANNode->TxSignals);
            m_RxSignals = new VSignalSet();
            FillSet(m_RxSignals, &m_pCANNode->RxSignals);
            m_NodeRxSignals = new VNodeRxSignalSet();
            FillSet(m_NodeRxSignals, &m_pCANNode->NodeRxSignals);
            m_EnvVars = new VEnvVarSet();
            // Environment variables and attribute values load from rep lists with the lookup and
            // this node's pool entry; the other sets use FillSet.
            m_EnvVars.InitializeFromPoolObjectRepList(m_pBOLookup, m_pPoolObject, &m_pCANNode->EnvVars);
            m_EnvVarNodes = new VEnvVarNodeSet();
            FillSet(m_EnvVarNodes, &m_pCANNode->EnvVarNodes);
            m_AttributeValues = new VAttributeValueSet();
            m_AttributeValues.InitializeFromPoolObjectRepList(m_pBOLookup, m_pPoolObject, &m_pCANNode->AttributeValues);
        }

        #endregion
        #region IDisposable

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            // The Dispose(bool) hook has no body here, so only finalization is suppressed.
            GC.SuppressFinalize(this);
        }

        #endregion
        #region Inner classes

        private class LateInitMediator : IBusinessObjectLateInitNET
        {
            VCANNode m_ObjImpl;
            public virtual void DoLateInitialization(ILateInitInfos lateInitInfos)
            {
                // Lets the pool's late-init call reach the node's internal method.
                m_ObjImpl.InternalDoLateInitialization(lateInitInfos);
            }

            public LateInitMediator(VCANNode objImpl)
            {
                m_ObjImpl = objImpl;
            }
        }

        #endregion
    }
}
