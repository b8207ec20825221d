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
            get;
        }
        public virtual string Comment
        {
            get;
        }
        public unsafe virtual COMdbLibObjectType ObjectType
        {
            get{return (COMdbLibObjectType)(m_pAttributeDefinition->ObjectType);}
        }
        public unsafe virtual COMdbLibDataType DataType
        {
            get{return (COMdbLibDataType)(m_pAttributeDefinition->DataType);}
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
            get;
        }
        public virtual IDatabase Database
        {
            get;
        }
        public virtual ITextualEncodingAccess TextualEncodingAccess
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
                if (m_Database != null)
                    m_Database.Dispose();
            }
        }
        /* public: */
        public unsafe void InitializeDataLink(InternalStorage.Common.AttributeDefinition* dataStruct)
        {
            base.InitializeDataLink(((PoolObject*)dataStruct));
            m_pAttributeDefinition = dataStruct;
        }

        private unsafe InternalStorage.Common.AttributeDefinition* m_pAttributeDefinition;
        private readonly DatabaseHandle m_Database;
        private string m_Name;
        private string m_Comment;
        private string m_DefaultString;
        private ITextualEncodingSet m_TextualEncodingSet;
        private ITextualEncodingAccess m_TextualEncodingAccess;
    }
}
