/*
 * Holds a reference to a database that is supplied after construction, with a flag telling whether
 * Init has run.
 */
using InternalStorage;
using System.Runtime.CompilerServices;
using Vector.COMdbLib;
using System;

namespace NET
{
    /*
    ********************************
    DatabaseHandle class
    ********************************
    */
    internal class DatabaseHandle : IDisposable
    {
        public DatabaseHandle()
        {
            m_bInitialized = 0;
        }
        /// <summary>
        /// Returns 1 after Init and 0 before; the flag is copied into a local through
        /// Interlocked.Exchange.
        /// </summary>
        public int IsInitialized()
        {
            int ret = 0;
            System.Threading.Interlocked.Exchange(ref ret, m_bInitialized);
            return ret;
        }
        public void Init(IDatabase refIF)
        {
            m_refIF = refIF;
            // The flag is raised only after the reference is stored, so Get returns the new
            // database once the flag reads 1.
            System.Threading.Interlocked.Exchange(ref m_bInitialized, 1);
        }
        public IDatabase Get()
        {
            return m_refIF;
        }
        /* protected: */
        protected virtual void Dispose(bool fullDispose)
        {
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private int m_bInitialized;
        private IDatabase m_refIF;
    }
}
