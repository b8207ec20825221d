using System;
using DataManagement;
using InternalStorage;

namespace NET
{
    /// <summary>
    /// Reads a pool record through raw pointers, which are null until InitializeDataLink and
    /// InitializeEnvironment have run.
    /// </summary>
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

                    // Dereferences the record pointer, so it is only valid after
                    // InitializeDataLink.
                    return m_pPoolObject->vKey;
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
            // The record is referenced, not copied; it must stay valid while this object reads
            // from it.
            m_pPoolObject = dataStruct;
        }

        public unsafe void InitializeEnvironment(IBusinessObjectLookupNET* boLookup, IDatabaseEnvironmentNET databaseEnvironmentNET)
        {
            m_pBOLookup = boLookup;
            // GetStringFromCString depends on this environment, so this call must come before any
            // string field is read.
            m_DatabaseEnvironmentNET = databaseEnvironmentNET;
        }

        public void SetDatabaseInvalid()
        {
            // Only raises the flag; nothing shown here clears it.
            m_bDatabaseInvalid = true;
        }

        //--- Helpers of InitializeEnvironment and of the late initialisation ---

        // A string field of the record (a CString: the pointer to its characters, 0 = empty) as a managed string, converted
        // with the database's encoding (machine default or ISO-8859-1, IDatabaseEnvironmentNET).
        protected unsafe string GetStringFromCString(int pszData)
        {
            if (pszData == 0)
                return m_DatabaseEnvironmentNET.GetEmptyString();
            // The CString header begins 16 bytes before the characters, and its nDataLength gives
            // the count passed to the string constructor.
            int length = ((ATL.CStringData*)(pszData - 16))->nDataLength;
            if (length == 0)
                return m_DatabaseEnvironmentNET.GetEmptyString();
            if (m_DatabaseEnvironmentNET.MustUseMachineDefaultEncodingForStringConversion())
                return new string((sbyte*)pszData, 0, length);
            return new string((sbyte*)pszData, 0, length, m_DatabaseEnvironmentNET.GetEncodingForStringConversion());
        }

        // The NET object of a handle (null for handle 0). The NET objects are created in handle order: in
        // InitializeEnvironment only those of lower handles exist, in the late initialisation all of them.
        protected unsafe Vector.COMdbLib.ICOMdbLibObject GetPoolObject(PoolObjectRep poolObjectRep)
        {
            return Module1.GetPoolObjectByHandle((VBusinessObjectLookupNET*)m_pBOLookup, poolObjectRep.handle);
        }

        // Registers the object's LateInitMediator: its DoLateInitialization runs once all NET objects of the database exist.
        protected unsafe void AddLateInitObject(IBusinessObjectLateInitNET lateInitObject)
        {
            Module1.AddLateInitObject((VBusinessObjectLookupNET*)m_pBOLookup, lateInitObject);
        }

        // Fills a set with the NET objects of a PoolObjectRepList of this object's record (full fill).
        protected unsafe void FillSet<T>(ObjectSetTemplate<T> set, PoolObjectRepList* list) where T : class, Vector.COMdbLib.ICOMdbLibObject
        {
            set.InitializeFromPoolObjectRepList(m_pBOLookup, m_pPoolObject, list);
        }

        protected IDatabaseEnvironmentNET m_DatabaseEnvironmentNET;


    }
}
