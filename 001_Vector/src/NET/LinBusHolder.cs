/*
 * Holds one LIN bus reference together with an int flag. Init passes both by ref to
 * ReferenceHolder.Init, and Get returns the reference, which is null until it has been set.
 */
namespace NET
{
    using System;
    using System.Security;
    using System.Runtime.InteropServices;
    using System.Threading;
    
    using Vector.COMdbLib;
    using InternalStorage;
    using DataManagement;

    internal class LinBusHolder : IDisposable
    {
        private int m_bInitialized;
        private ILINBus m_refIF;

        public LinBusHolder()
        {
            m_bInitialized = 0;
        }


        public void Init(ILINBus refIF)
        {
            ReferenceHolder.Init(ref m_refIF, ref m_bInitialized, refIF);
        }


        public ILINBus Get()
        {
            return m_refIF;
        }


        public int IsInitialized()
        {
            int returnValue = 0;
            // The flag is copied into a local through Interlocked.Exchange, and that copy is
            // returned.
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
