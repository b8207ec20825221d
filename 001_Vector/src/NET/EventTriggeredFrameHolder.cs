/*
 * Holds one event-triggered LIN frame interface reference for an owning object. The owner sets the
 * reference once through Init, which gives both the reference field and an integer initialized
 * flag to ReferenceHolder.Init. Get returns the reference as stored, which is null before Init.
 */
using System;
using System.Threading;
using Vector.Util;
using Vector.COMdbLib;
using DataManagement;
using InternalStorage;

namespace NET
{
    internal class EventTriggeredFrameHolder : System.IDisposable
    {
        #region Constructors and Destructors
        
        public EventTriggeredFrameHolder()
        {
            m_bInitialized = 0;
        }

        #endregion

        #region Fields and Properties

        /// <summary>
        /// Integer flag rather than bool so it can be passed by ref to ReferenceHolder.Init and
        /// Interlocked; it is 0 after construction.
        /// </summary>
        private int m_bInitialized;
        private Vector.COMdbLib.ILINEventTriggeredFrame m_refIF;
        #endregion

        #region Methods

        #region CAN-private methods

        #endregion

        public void Init(Vector.COMdbLib.ILINEventTriggeredFrame refIF)
        {
            ReferenceHolder.Init(ref m_refIF, ref m_bInitialized, refIF);
        }

        public Vector.COMdbLib.ILINEventTriggeredFrame Get()
        {
            return m_refIF;
        }

        /// <summary>
        /// Copies the current flag into a local through Interlocked.Exchange and returns it, so the
        /// result is 0 until the flag has been changed.
        /// </summary>
        public int IsInitialized()
        {
            int result = 0;
            Interlocked.Exchange(ref result, m_bInitialized);
            return (result);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
