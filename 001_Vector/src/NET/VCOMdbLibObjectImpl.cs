using System;
using DataManagement;
using InternalStorage;

namespace NET
{
    class VCOMdbLibObjectImpl
    {
        protected unsafe IBusinessObjectLookupNET* m_pBOLookup;
        protected unsafe PoolObject* m_pPoolObject;
        protected bool m_bDatabaseInvalid;


        public virtual UInt32 UniqueKey
        {
            get
            {
                unsafe
                {

                    return (uint)m_pPoolObject->vKey;
                }
            }
        }

        public unsafe VCOMdbLibObjectImpl()
        {
            m_pBOLookup = null;
            m_pPoolObject = null;
            m_bDatabaseInvalid = false;
        }


        public unsafe void InitializeDataLink(PoolObject* dataStruct)
        {
            m_pPoolObject = dataStruct;
        }

        public unsafe void InitializeEnvironment(IBusinessObjectLookupNET* boLookup, IDatabaseEnvironmentNET databaseEnvironmentNET)
        {
            m_pBOLookup = boLookup;
            m_DatabaseEnvironmentNET = databaseEnvironmentNET;
        }

        public void SetDatabaseInvalid()
        {
            m_bDatabaseInvalid = true;
        }

        protected IDatabaseEnvironmentNET m_DatabaseEnvironmentNET;


    }
}
