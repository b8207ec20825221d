/*
 * Exposes a native FIBEX signal type record as a managed object with its method string, its type
 * string and its attribute set. The calls must come in order. InitializeDataLink stores the record
 * pointer. InitializeEnvironment copies the two strings out of the record and registers
 * InternalDoLateInitialization for late initialization. That late step builds the attribute set,
 * so Attributes is null until it has run.
 */
namespace NET
{
    using System;
    using System.Runtime.InteropServices;
    using InternalStorage;
    using InternalStorage.FlexRay;
    using Vector.COMdbLib;

    internal class FibexSignalTypeBase : VCOMdbLibObjectImpl
    {
        private unsafe FIBEXSignalType* m_pFIBEXSignalType;
        private IFIBEXSignalTypeAttributeSet m_FIBEXSignalTypeAttributeSet;
        private string m_Method;
        private string m_Type;


        public virtual IFIBEXSignalTypeAttributeSet Attributes => m_FIBEXSignalTypeAttributeSet;


        public virtual string Method
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            get
            {
                return m_Method;
            }
        }


        public virtual string Type
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            get
            {
                return m_Type;
            }
        }


        public unsafe void InitializeDataLink(FIBEXSignalType* dataStruct)
        {
            base.InitializeDataLink((PoolObject*)dataStruct);
            m_pFIBEXSignalType = dataStruct;
        }

        public new unsafe void InitializeEnvironment(DataManagement.IBusinessObjectLookupNET* boLookup, DataManagement.IDatabaseEnvironmentNET databaseEnvironmentNET)
        {
            base.InitializeEnvironment(boLookup, databaseEnvironmentNET);
            m_Method = GetStringFromCString(m_pFIBEXSignalType->Method);
            m_Type = GetStringFromCString(m_pFIBEXSignalType->Type);
            AddLateInitObject(new LateInitForwarder(InternalDoLateInitialization));
        }

        // All NET objects exist: the attributes.
        public unsafe void InternalDoLateInitialization(ILateInitInfos lateInitInfos)
        {
            VFIBEXSignalTypeAttributeSet attributeSet = new VFIBEXSignalTypeAttributeSet();
            // The attribute list is embedded in the record, so its address is taken with &. The
            // set is assigned to the field only after it has been filled.
            attributeSet.InitializeFromPoolObjectRepList(m_pBOLookup, m_pPoolObject, &m_pFIBEXSignalType->Attributes);
            m_FIBEXSignalTypeAttributeSet = attributeSet;
        }


        public unsafe FibexSignalTypeBase()
        {
            m_pFIBEXSignalType = null;
        }
    }
}
