using System;
using System.Runtime.InteropServices;
using System.Threading;
using Vector.COMdbLib;

namespace NET
{
    // Holder of a signal reference (LinSlaveNodeBase.m_ResponseErrorSignal), same template as LinBusHolder.
    internal class xx : IDisposable
    {
        private int m_bInitialized;
        private ISignal m_refIF;

        public xx()
        {
            m_bInitialized = 0;
        }


        public void Init(ISignal refIF)
        {
            ReferenceHolder.Init(ref m_refIF, ref m_bInitialized, refIF);
        }


        public ISignal Get()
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
