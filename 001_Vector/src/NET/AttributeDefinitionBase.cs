/*
 * Wraps one attribute definition held in a native pool structure and exposes it as a managed
 * object. Set-up runs in three steps. InitializeDataLink stores the structure pointer, and
 * InitializeEnvironment copies the name, comment and default text into managed strings and
 * registers for late initialization. InternalDoLateInitialization, reached through the nested
 * mediator, then resolves the owning database and builds the textual encodings. Numeric properties
 * read through the pointer on every call, so the structure must stay valid while this object is
 * used; the string properties return the copies.
 */
using InternalStorage;
using System.Runtime.CompilerServices;
using Vector.COMdbLib;

namespace NET
{
    /*
    ********************************
    AttributeDefinitionBase class
    ********************************
    */
    internal class AttributeDefinitionBase : VCOMdbLibObjectImpl, System.IDisposable
    {
        /* public: */ 
        public virtual string Name
        {
            get{return m_Name;}
        }
        public virtual string Comment
        {
            get{return m_Comment;}
        }
        /// <summary>
        /// Reads straight through the pointer, as do the other numeric properties; none of them may
        /// be used before InitializeDataLink, while the pointer is still null.
        /// </summary>
        public unsafe virtual COMdbLibObjectType ObjectType
        {
            get{return m_pAttributeDefinition->ObjectType;}
        }
        public unsafe virtual COMdbLibDataType DataType
        {
            get{return m_pAttributeDefinition->DataType;}
        }
        public unsafe virtual double Min
        {
            get{return m_pAttributeDefinition->Min;}
        }
        public unsafe virtual double Max
        {
            get{return m_pAttributeDefinition->Max;}
        }
        public unsafe virtual double DefaultNumber
        {
            get{return m_pAttributeDefinition->DefaultNumber;}
        }
        public virtual string DefaultString
        {
            get{return m_DefaultString;}
        }
        /// <summary>
        /// Null until late initialization has resolved the database.
        /// </summary>
        public virtual IDatabase Database
        {
            get{return m_Database.Get();}
        }
        /// <summary>
        /// Null until late initialization has built the encodings.
        /// </summary>
        public virtual ITextualEncodingAccess TextualEncodingAccess
        {
            get{return m_TextualEncodingAccess;}
        }
        public void Dispose()
        {
            this.Dispose(true);
            System.GC.SuppressFinalize(this);
        }
        /* protected: */
        protected virtual void Dispose(bool fullDispose)
        {
            // Only a full dispose releases the database handle; no other member is disposed here.
            if (fullDispose)
            {
                if (m_Database != null)
                    m_Database.Dispose();
            }
        }
        /* public: */
        public unsafe AttributeDefinitionBase()
        {
            m_pAttributeDefinition = null;
            m_Database = new DatabaseHandle();
            m_LateInitMediator = new LateInitMediator(this);
        }
        public unsafe void InitializeDataLink(InternalStorage.Common.AttributeDefinition* dataStruct)
        {
            // The base receives the same address viewed as a PoolObject pointer.
            base.InitializeDataLink(((PoolObject*)dataStruct));
            m_pAttributeDefinition = dataStruct;
        }
        public new unsafe void InitializeEnvironment(DataManagement.IBusinessObjectLookupNET* boLookup, DataManagement.IDatabaseEnvironmentNET databaseEnvironmentNET)
        {
            // Base environment set-up runs first. The strings copied next come from the structure
            // set by InitializeDataLink, which must therefore already have run.
            base.InitializeEnvironment(boLookup, databaseEnvironmentNET);
            m_Name = GetStringFromCString(m_pAttributeDefinition->Name);
            m_Comment = GetStringFromCString(m_pAttributeDefinition->Comment);
            m_DefaultString = GetStringFromCString(m_pAttributeDefinition->DefaultString);
            // Registration defers resolving the database and the encodings until late
            // initialization, when all managed objects exist.
            AddLateInitObject(m_LateInitMediator);
        }
        // All NET objects exist: the database and the enum values.
        public unsafe void InternalDoLateInitialization(ILateInitInfos lateInitInfos)
        {
            // GetPoolObject maps the structure's database reference to its managed object; the
            // cast throws InvalidCastException if that object is not an IDatabase.
            m_Database.Init((IDatabase)GetPoolObject(m_pAttributeDefinition->Database));
            // The encodings are built from the list embedded in this definition's structure,
            // passed by address, together with this object's pool record.
            VTextualEncodingAccess textualEncodingAccess = VTextualEncodingAccess.CreateFromPoolObjectRepList(m_pBOLookup, m_pPoolObject, &m_pAttributeDefinition->TextualEncodings, m_DatabaseEnvironmentNET);
            // Both the set and the access are kept; TextualEncodingAccess exposes the access.
            m_TextualEncodingSet = textualEncodingAccess.TextualEncodings;
            m_TextualEncodingAccess = textualEncodingAccess;
        }

        private unsafe InternalStorage.Common.AttributeDefinition* m_pAttributeDefinition;
        private readonly DatabaseHandle m_Database;
        private string m_Name;
        private string m_Comment;
        private string m_DefaultString;
        private ITextualEncodingSet m_TextualEncodingSet;
        private ITextualEncodingAccess m_TextualEncodingAccess;
        private LateInitMediator m_LateInitMediator;

        /// <summary>
        /// Forwards the late-init callback to the owning definition, so the definition itself does
        /// not implement the callback interface.
        /// </summary>
        private class LateInitMediator : DataManagement.IBusinessObjectLateInitNET
        {
            AttributeDefinitionBase m_ObjImpl;
            public virtual void DoLateInitialization(ILateInitInfos lateInitInfos)
            {
                m_ObjImpl.InternalDoLateInitialization(lateInitInfos);
            }

            public LateInitMediator(AttributeDefinitionBase objImpl)
            {
                m_ObjImpl = objImpl;
            }
        }
    }
}
