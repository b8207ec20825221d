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
            get;
        }
        public unsafe virtual double NumberValue
        {
            get{return m_pAttributeValue->NumberValue;}
        }
        public virtual COMdbLibDataType ValueType
        {
            get{return AttributeDefinition.DataType;}
        }
        public virtual IAttributeDefinition AttributeDefinition
        {
            get;
        }
        public void Dispose()
        {
            this.Dispose(true);
            System.GC.SuppressFinalize(this);
        }
        /* protected: */
        protected virtual void Dispose(bool fullDispose)
        {
            if (fullDispose)
            {
                if (m_AttributeDefinition != null)
                    m_AttributeDefinition.Dispose();
            }
        }
        /* public: */
        public unsafe void InitializeDataLink(InternalStorage.Common.AttributeValue* dataStruct)
        {
            base.InitializeDataLink(((PoolObject*)dataStruct));
            m_pAttributeValue = dataStruct;
        }

        private unsafe InternalStorage.Common.AttributeValue* m_pAttributeValue;
        private readonly AttributeDefinitionHandle m_AttributeDefinition;
        private string m_StringValue;
    }
}
