/*
 * Wraps one native EnvVarNode record as an IEnvVarNode, linking an environment variable to a node.
 * Setup runs in a fixed order: InitializeDataLink stores the record pointer, InitializeEnvironment
 * registers a LateInitMediator, and the mediator later calls InternalDoLateInitialization. That
 * last step turns the record's references into the NET env var and node objects and fills the
 * attribute value set. Until it runs, EnvVar, Node and Attributes have nothing to return.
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
    VEnvVarNode class
    ********************************
    */
    // A node's access to an environment variable (IEnvVarNode; DBC: the access nodes of EV_) on its EnvVarNode record
    // (factory 4).
    internal class VEnvVarNode : VCOMdbLibObjectImpl, IEnvVarNode, IDisposable
    {
        #region Fields

        /// <summary>
        /// Native record; null until InitializeDataLink. Late initialization dereferences it, so
        /// the data link has to come first.
        /// </summary>
        private unsafe InternalStorage.Common.EnvVarNode* m_pEnvVarNode;

        private IEnvVar m_EnvVar;
        private INode m_Node;
        private VAttributeValueSet m_AttributeValues;
        private VAttributeAccess m_Attributes;

        private LateInitMediator m_LateInitMediator;

        #endregion
        #region Constructor

        public unsafe VEnvVarNode()
        {
            m_pEnvVarNode = null;
            // Created here so that InitializeEnvironment can register it; it forwards the
            // late-init callback back to this object.
            m_LateInitMediator = new LateInitMediator(this);
        }

        #endregion
        #region IEnvVarNode

        public virtual IEnvVar EnvVar
        {
            get { return m_EnvVar; }
        }

        public virtual INode Node
        {
            get { return m_Node; }
        }

        public virtual IAttributeAccess Attributes
        {
            // Needs late initialization done: before it, m_EnvVar is null and reading its Database
            // throws NullReferenceException. m_Attributes is passed by ref, so the helper can
            // assign the field.
            get { return VAttributeAccess.Get(ref m_Attributes, COMdbLibObjectType.kRelNodeEnvVar, m_AttributeValues, m_EnvVar.Database, m_DatabaseEnvironmentNET); }
        }

        #endregion
        #region Initialization

        public unsafe void InitializeDataLink(InternalStorage.Common.EnvVarNode* dataStruct)
        {
            base.InitializeDataLink((PoolObject*)dataStruct);
            m_pEnvVarNode = dataStruct;
        }

        public new unsafe void InitializeEnvironment(IBusinessObjectLookupNET* boLookup, IDatabaseEnvironmentNET databaseEnvironmentNET)
        {
            base.InitializeEnvironment(boLookup, databaseEnvironmentNET);
            AddLateInitObject(m_LateInitMediator);
        }

        // All NET objects exist: resolve the references and fill the sets.
        public unsafe void InternalDoLateInitialization(ILateInitInfos lateInitInfos)
        {
            m_EnvVar = (IEnvVar)GetPoolObject(m_pEnvVarNode->EnvVar);
            m_Node = (INode)GetPoolObject(m_pEnvVarNode->Node);
            m_AttributeValues = new VAttributeValueSet();
            m_AttributeValues.InitializeFromPoolObjectRepList(m_pBOLookup, m_pPoolObject, &m_pEnvVarNode->AttributeValues);
        }

        #endregion
        #region IDisposable

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            // Tells the runtime to skip this object's finalizer after an explicit Dispose.
            GC.SuppressFinalize(this);
        }

        #endregion
        #region Inner classes

        /// <summary>
        /// Adapts this object to IBusinessObjectLateInitNET, which VEnvVarNode doesn't implement
        /// itself, by holding a back-reference and forwarding DoLateInitialization to it.
        /// </summary>
        private class LateInitMediator : IBusinessObjectLateInitNET
        {
            VEnvVarNode m_ObjImpl;
            public virtual void DoLateInitialization(ILateInitInfos lateInitInfos)
            {
                m_ObjImpl.InternalDoLateInitialization(lateInitInfos);
            }

            public LateInitMediator(VEnvVarNode objImpl)
            {
                m_ObjImpl = objImpl;
            }
        }

        #endregion
    }
}
