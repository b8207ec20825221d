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


        public unsafe FibexSignalTypeBase()
        {
            m_pFIBEXSignalType = null;
        }
    }
}
