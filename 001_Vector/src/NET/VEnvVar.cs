/*
 * Exposes one environment variable from the native pool as a managed IEnvVar: type, length, range,
 * start value and access type are read from the record on each call, while name, comment and unit
 * are copied once during InitializeEnvironment. Late initialization, reached through the nested
 * mediator, resolves the owning database and builds the textual encodings, node sets and attribute
 * values. Until then those properties return null and HasTextualEncodings throws.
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
    VEnvVar class
    ********************************
    */
    // An environment variable of the database (IEnvVar; DBC: EV_, ENVVAR_DATA_) on its EnvVar record (factory 2).
    internal class VEnvVar : VCOMdbLibObjectImpl, IEnvVar, IDisposable
    {
        #region Fields

        /// <summary>
        /// Null until InitializeDataLink; every pass-through property dereferences it.
        /// </summary>
        private unsafe InternalStorage.Common.EnvVar* m_pEnvVar;

        private string m_Name;
        private string m_Comment;
        private string m_Unit;

        private IDatabase m_Database;
        private VTextualEncodingAccess m_TextualEncodingAccess;
        private VNodeSet m_Nodes;
        private VEnvVarNodeSet m_EnvVarNodes;
        private VAttributeValueSet m_AttributeValues;
        private VAttributeAccess m_Attributes;

        private LateInitMediator m_LateInitMediator;

        #endregion
        #region Constructor

        public unsafe VEnvVar()
        {
            m_pEnvVar = null;
            m_LateInitMediator = new LateInitMediator(this);
        }

        #endregion
        #region IEnvVar

        public virtual string Name
        {
            get { return m_Name; }
        }

        public virtual string Comment
        {
            get { return m_Comment; }
        }

        public virtual string Unit
        {
            get { return m_Unit; }
        }

        public unsafe virtual EnvVarDataType DataType
        {
            get { return m_pEnvVar->DataType; }
        }

        public unsafe virtual uint DataLength
        {
            get { return m_pEnvVar->DataLength; }
        }

        public unsafe virtual double Min
        {
            get { return m_pEnvVar->Min; }
        }

        public unsafe virtual double Max
        {
            get { return m_pEnvVar->Max; }
        }

        public unsafe virtual double StartValue
        {
            get { return m_pEnvVar->StartValue; }
        }

        public unsafe virtual EnvVarAccessType AccessType
        {
            get { return m_pEnvVar->AccessType; }
        }

        public virtual IDatabase Database
        {
            get { return m_Database; }
        }

        public virtual ITextualEncodingAccess TextualEncodingAccess
        {
            get { return m_TextualEncodingAccess; }
        }

        public virtual INodeSet Nodes
        {
            get { return m_Nodes; }
        }

        public virtual IEnvVarNodeSet EnvVarNodes
        {
            get { return m_EnvVarNodes; }
        }

        public virtual IAttributeAccess Attributes
        {
            // Unlike the frame and node wrappers, the database comes straight from m_Database, set
            // in late initialization; the cached field goes by reference for Get to fill.
            get { return VAttributeAccess.Get(ref m_Attributes, COMdbLibObjectType.kObjEnvVar, m_AttributeValues, m_Database, m_DatabaseEnvironmentNET); }
        }

        public virtual bool HasTextualEncodings
        {
            // True when at least one textual encoding exists; it dereferences
            // m_TextualEncodingAccess, so late initialization must have run.
            [return: MarshalAs(UnmanagedType.U1)]
            get { return m_TextualEncodingAccess.TextualEncodings.Count != 0; }
        }

        #endregion
        #region Initialization

        public unsafe void InitializeDataLink(InternalStorage.Common.EnvVar* dataStruct)
        {
            base.InitializeDataLink((PoolObject*)dataStruct);
            m_pEnvVar = dataStruct;
        }

        public new unsafe void InitializeEnvironment(IBusinessObjectLookupNET* boLookup, IDatabaseEnvironmentNET databaseEnvironmentNET)
        {
            base.InitializeEnvironment(boLookup, databaseEnvironmentNET);
            m_Name = GetStringFromCString(m_pEnvVar->Name);
            m_Comment = GetStringFromCString(m_pEnvVar->Comment);
            // InitializeDataLink must run first, or these reads dereference null.
            m_Unit = GetStringFromCString(m_pEnvVar->Unit);
            AddLateInitObject(m_LateInitMediator);
        }

        // All NET objects exist: resolve the references and fill the sets.
        public unsafe void InternalDoLateInitialization(ILateInitInfos lateInitInfos)
        {
            // Throws InvalidCastException if the referenced record does not resolve to an
            // IDatabase.
            m_Database = (IDatabase)GetPoolObject(m_pEnvVar->Database);
            // Encodings are built through a factory that also takes the database environment,
            // unlike the sets that follow.
            m_TextualEncodingAccess = VTextualEncodingAccess.CreateFromPoolObjectRepList(m_pBOLookup, m_pPoolObject, &m_pEnvVar->TextualEncodings, m_DatabaseEnvironmentNET);
            m_Nodes = new VNodeSet();
            FillSet(m_Nodes, &m_pEnvVar->Nodes);
            m_EnvVarNodes = new VEnvVarNodeSet();
            FillSet(m_EnvVarNodes, &m_pEnvVar->EnvVarNodes);
            m_AttributeValues = new VAttributeValueSet();
            // Attributes reads this set, so it is null until this line runs.
            m_AttributeValues.InitializeFromPoolObjectRepList(m_pBOLookup, m_pPoolObject, &m_pEnvVar->AttributeValues);
        }

        #endregion
        #region IDisposable

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            // With an empty Dispose(bool), only finalization is suppressed.
            GC.SuppressFinalize(this);
        }

        #endregion
        #region Inner classes

        private class LateInitMediator : IBusinessObjectLateInitNET
        {
            VEnvVar m_ObjImpl;
            public virtual void DoLateInitialization(ILateInitInfos lateInitInfos)
            {
                m_ObjImpl.InternalDoLateInitialization(lateInitInfos);
            }

            public LateInitMediator(VEnvVar objImpl)
            {
                m_ObjImpl = objImpl;
            }
        }

        #endregion
    }
}
