/*
 * Wraps a native record linking a sending node to a frame or PDU and exposes both ends plus the
 * relation's attributes. Setup runs in order: the constructor, InitializeDataLink to store the
 * record pointer, then InitializeEnvironment to queue the late-init mediator. The later
 * InternalDoLateInitialization resolves the pool references into NET objects. Until then Node and
 * FrameOrPDU are null and Attributes throws.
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
    VNodeTxFrameOrPDU class
    ********************************
    */
    // A node sending a frame or PDU (INodeTxFrameOrPDU) on its NodeTxFrameOrPDU record (factory 5).
    internal class VNodeTxFrameOrPDU : VCOMdbLibObjectImpl, INodeTxFrameOrPDU, IDisposable
    {
        #region Fields

        /// <summary>
        /// Native record holding the node and frame references and the attribute list; null until
        /// InitializeDataLink.
        /// </summary>
        private unsafe InternalStorage.Common.NodeTxFrameOrPDU* m_pNodeTxFrameOrPDU;

        private INode m_Node;
        private IFrameOrPDU m_FrameOrPDU;
        private VAttributeValueSet m_AttributeValues;
        private VAttributeAccess m_Attributes;

        /// <summary>
        /// Built in the constructor so InitializeEnvironment can register it without a null check.
        /// </summary>
        private LateInitMediator m_LateInitMediator;

        #endregion
        #region Constructor

        public unsafe VNodeTxFrameOrPDU()
        {
            m_pNodeTxFrameOrPDU = null;
            m_LateInitMediator = new LateInitMediator(this);
        }

        #endregion
        #region INodeTxFrameOrPDU

        public virtual INode Node
        {
            get { return m_Node; }
        }

        public virtual IFrameOrPDU FrameOrPDU
        {
            get { return m_FrameOrPDU; }
        }

        public virtual IAttributeAccess Attributes
        {
            // Needs late initialization first, since it dereferences m_Node to reach the database.
            get { return VAttributeAccess.Get(ref m_Attributes, COMdbLibObjectType.kRelNodeTxMsg, m_AttributeValues, m_Node.DBNetwork.Database, m_DatabaseEnvironmentNET); }
        }

        #endregion
        #region Initialization

        public unsafe void InitializeDataLink(InternalStorage.Common.NodeTxFrameOrPDU* dataStruct)
        {
            // The base takes the record as its pool object before the typed pointer is kept for
            // late initialization.
            base.InitializeDataLink((PoolObject*)dataStruct);
            m_pNodeTxFrameOrPDU = dataStruct;
        }

        public new unsafe void InitializeEnvironment(IBusinessObjectLookupNET* boLookup, IDatabaseEnvironmentNET databaseEnvironmentNET)
        {
            base.InitializeEnvironment(boLookup, databaseEnvironmentNET);
            // Only registration happens here; the references are resolved later, once all NET
            // objects exist.
            AddLateInitObject(m_LateInitMediator);
        }

        // All NET objects exist: resolve the references.
        public unsafe void InternalDoLateInitialization(ILateInitInfos lateInitInfos)
        {
            // Each native reference is mapped through GetPoolObject; a reference to a record of
            // another kind fails the cast.
            m_Node = (INode)GetPoolObject(m_pNodeTxFrameOrPDU->Node);
            m_FrameOrPDU = (IFrameOrPDU)GetPoolObject(m_pNodeTxFrameOrPDU->FrameOrPDU);
            m_AttributeValues = new VAttributeValueSet();
            // The attribute set is filled from the record's list, with this relation's pool object
            // as owner.
            m_AttributeValues.InitializeFromPoolObjectRepList(m_pBOLookup, m_pPoolObject, &m_pNodeTxFrameOrPDU->AttributeValues);
        }

        #endregion
        #region IDisposable

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
        #region Inner classes

        /// <summary>
        /// Passes the late-init callback to the owning object, which does not itself implement the
        /// callback interface.
        /// </summary>
        private class LateInitMediator : IBusinessObjectLateInitNET
        {
            VNodeTxFrameOrPDU m_ObjImpl;
            public virtual void DoLateInitialization(ILateInitInfos lateInitInfos)
            {
                m_ObjImpl.InternalDoLateInitialization(lateInitInfos);
            }

            public LateInitMediator(VNodeTxFrameOrPDU objImpl)
            {
                m_ObjImpl = objImpl;
            }
        }

        #endregion
    }
}
