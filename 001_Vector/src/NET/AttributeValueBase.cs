/*
 * Wraps one stored attribute value held in a native pool structure. Set-up follows the same three
 * steps as the definitions: the pointer is linked, the string value is copied once during
 * environment set-up, and late initialization resolves the value's definition through the nested
 * mediator. NumberValue reads through the pointer on each call, while AttributeDefinition and
 * ValueType depend on late initialization having run.
 */
using Vector.COMdbLib;
using InternalStorage;

namespace NET
{
    /*
    ********************************
    AttributeValueBase class
    ********************************
    */
    internal class AttributeValueBase : VCOMdbLibObjectImpl, System.IDisposable
    {
        /* public: */ 
        public virtual string StringValue
        {
            get{return m_StringValue;}
        }
        public unsafe virtual double NumberValue
        {
            get{return m_pAttributeValue->NumberValue;}
        }
        /// <summary>
        /// Goes through AttributeDefinition, which is null until late initialization, so this needs
        /// late initialization to have run.
        /// </summary>
        public virtual COMdbLibDataType ValueType
        {
            get{return AttributeDefinition.DataType;}
        }
        public virtual IAttributeDefinition AttributeDefinition
        {
            get{return m_AttributeDefinition.Get();}
        }
        public void Dispose()
        {
            this.Dispose(true);
            System.GC.SuppressFinalize(this);
        }
        /* protected: */
        protected virtual void Dispose(bool fullDispose)
        {
            // Only a full dispose releases the definition handle.
            if (fullDispose)
            {
                if (m_AttributeDefinition != null)
                    m_AttributeDefinition.Dispose();
            }
        }
        /* public: */
        public unsafe AttributeValueBase()
        {
            m_pAttributeValue = null;
            m_AttributeDefinition = new AttributeDefinitionHandle();
            m_LateInitMediator = new LateInitMediator(this);
        }
        public unsafe void InitializeDataLink(InternalStorage.Common.AttributeValue* dataStruct)
        {
            base.InitializeDataLink(((PoolObject*)dataStruct));
            m_pAttributeValue = dataStruct;
        }
        public new unsafe void InitializeEnvironment(DataManagement.IBusinessObjectLookupNET* boLookup, DataManagement.IDatabaseEnvironmentNET databaseEnvironmentNET)
        {
            base.InitializeEnvironment(boLookup, databaseEnvironmentNET);
            // Requires InitializeDataLink first, because the text is read from the linked
            // structure.
            m_StringValue = GetStringFromCString(m_pAttributeValue->StringValue);
            AddLateInitObject(m_LateInitMediator);
        }
        // All NET objects exist: the definition.
        public unsafe void InternalDoLateInitialization(ILateInitInfos lateInitInfos)
        {
            // The cast throws InvalidCastException if the pool object found is not an
            // IAttributeDefinition.
            m_AttributeDefinition.Init((IAttributeDefinition)GetPoolObject(m_pAttributeValue->AttributeDefinition));
        }

        private unsafe InternalStorage.Common.AttributeValue* m_pAttributeValue;
        private readonly AttributeDefinitionHandle m_AttributeDefinition;
        private string m_StringValue;
        private LateInitMediator m_LateInitMediator;

        /// <summary>
        /// Forwards the late-init callback to the owning value.
        /// </summary>
        private class LateInitMediator : DataManagement.IBusinessObjectLateInitNET
        {
            AttributeValueBase m_ObjImpl;
            public virtual void DoLateInitialization(ILateInitInfos lateInitInfos)
            {
                m_ObjImpl.InternalDoLateInitialization(lateInitInfos);
            }

            public LateInitMediator(AttributeValueBase objImpl)
            {
                m_ObjImpl = objImpl;
            }
        }
    }
}
