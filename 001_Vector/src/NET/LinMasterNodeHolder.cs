namespace NET
{
    using System;
    using System.Runtime.InteropServices;
    using System.Threading;

    using Vector.COMdbLib;

    /// <summary>
    /// Holds the reference of a LIN bus to its master node (LinBusBase.m_MasterNode).
    /// </summary>
    internal class LinMasterNodeBase : IDisposable
    {
        private int m_bInitialized;
        private ILINMasterNode m_refIF;

        public LinMasterNodeBase()
        {
            m_bInitialized = 0;
        }


        public void Init(ILINMasterNode refIF)
        {
            ReferenceHolder.Init(ref m_refIF, ref m_bInitialized, refIF);
        }


        public ILINMasterNode Get()
        {
            return m_refIF;
        }


        public int IsInitialized()
        {
            int returnValue = 0;
            Interlocked.Exchange(ref returnValue, m_bInitialized);
            return returnValue;
        }


        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
        }


        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
