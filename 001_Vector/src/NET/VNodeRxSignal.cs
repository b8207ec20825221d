/*
 * Wraps a native record linking a receiving node to a mapped signal and exposes both ends plus the
 * relation's attributes. Setup runs in three steps: the constructor, then InitializeDataLink
 * (which stores the record pointer), then InitializeEnvironment (which queues a late-init
 * callback). InternalDoLateInitialization later turns the record's pool references into the NET
 * objects. Node, MappedSignal and Attributes return null or fail until that late step has run.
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
    VNodeRxSignal class
    ********************************
    */
    // A node receiving a mapped signal (INodeRxSignal) on its NodeRxSignal record (factory 6).
    internal class VNodeRxSignal : VCOMdbLibObjectImpl, INodeRxSignal, IDisposable
    {
        #region Fields

        /// <summary>
        /// Native record holding the node and signal references and the attribute list; null until
        /// InitializeDataLink.
        /// </summary>
        private unsafe InternalStorage.Common.NodeRxSignal* m_pNodeRxSignal;

        private INode m_Node;
        private IMappedSignal m_MappedSignal;
        private VAttributeValueSet m_AttributeValues;
        private VAttributeAccess m_Attributes;

        /// <summary>
        /// Created in the constructor so that InitializeEnvironment always has an object to
        /// register for late initialization.
        /// </summary>
        private LateInitMediator m_LateInitMediator;

        #endregion
        #region Constructor

        public unsafe VNodeRxSignal()
        {
            m_pNodeRxSignal = null;
            m_LateInitMediator = new LateInitMediator(this);
        }

        #endregion
        #region INodeRxSignal

        public virtual INode Node
        {
            get { return m_Node; }
        }

        public virtual IMappedSignal MappedSignal
        {
            get { return m_MappedSignal; }
        }

        public virtual IAttributeAccess Attributes
        {
            // Uses m_Node.DBNetwork.Database, so it throws if called before late initialization
            // has set m_Node.
            get { return VAttributeAccess.Get(ref m_Attributes, COMdbLibObjectType.kRelNodeRxSig, m_AttributeValues, m_Node.DBNetwork.Database, m_DatabaseEnvironmentNET); }
        }

        #endregion
        #region Initialization

        public unsafe void InitializeDataLink(InternalStorage.Common.NodeRxSignal* dataStruct)
        {
            base.InitializeDataLink((PoolObject*)dataStruct);
            m_pNodeRxSignal = dataStruct;
        }

        public new unsafe void InitializeEnvironment(IBusinessObjectLookupNET* boLookup, IDatabaseEnvironmentNET databaseEnvironmentNET)
        {
            base.InitializeEnvironment(boLookup, databaseEnvironmentNET);
            // Registers the mediator rather than this object, since only the mediator implements
            // IBusinessObjectLateInitNET.
            AddLateInitObject(m_LateInitMediator);
        }

        // All NET objects exist: resolve the references.
        public unsafe void InternalDoLateInitialization(ILateInitInfos lateInitInfos)
        {
            // GetPoolObject maps each native reference to its NET object; the casts fail if the
            // referenced record is of another kind.
            m_Node = (INode)GetPoolObject(m_pNodeRxSignal->Node);
            m_MappedSignal = (IMappedSignal)GetPoolObject(m_pNodeRxSignal->MappedSignal);
            m_AttributeValues = new VAttributeValueSet();
            // The attribute list is built from the record's own list, with the lookup and this
            // object's pool object passed as its owner context.
            m_AttributeValues.InitializeFromPoolObjectRepList(m_pBOLookup, m_pPoolObject, &m_pNodeRxSignal->AttributeValues);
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
        /// Bridges the late-init callback interface to the owner's InternalDoLateInitialization and
        /// keeps a reference back to that owner.
        /// </summary>
        private class LateInitMediator : IBusinessObjectLateInitNET
        {
            VNodeRxSignal m_ObjImpl;
            public virtual void DoLateInitialization(ILateInitInfos lateInitInfos)
            {
                m_ObjImpl.InternalDoLateInitialization(lateInitInfos);
            }

            public LateInitMediator(VNodeRxSignal objImpl)
            {
                m_ObjImpl = objImpl;
            }
        }

        #endregion
    }
}
