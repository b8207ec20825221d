/*
 * Wraps one LIN frame reference that is filled in late. Get returns null until Init stores the
 * frame, and IsInitialized reports 0 before Init and 1 after. Dispose releases nothing.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace NET
{
    internal class LINFrameReference : System.IDisposable
    {

        #region Member Variables

        /// <summary>
        /// An int rather than a bool, so that Init can set it with Interlocked.Exchange.
        /// </summary>
        private int m_bInitialized;

        // LINFrame referenced by this object
        private Vector.COMdbLib.ILINFrame m_refIF;

        #endregion // Member Variables

        #region Constructor

        //-------------------------------------
        /// <summary>
        /// Default Constructor
        /// </summary>
        public LINFrameReference()
        {
            m_bInitialized = 0;
        }

        #endregion // Constructors

        #region Methods
        //-------------------------------------
        /// <summary>
        /// Init_ILINFrame
        /// </summary>
        public void Init(Vector.COMdbLib.ILINFrame refIF)
        {
            // The reference is stored before the flag is raised, and the fence of
            // Interlocked.Exchange keeps a reader that sees 1 from getting a stale null. A second
            // Init simply replaces the frame.
            m_refIF = refIF;
            Interlocked.Exchange(ref m_bInitialized, 1);
        }

        //-------------------------------------
        /// <summary>
        /// Get_ILINFrame
        /// </summary>
        public Vector.COMdbLib.ILINFrame Get()
        {
            return m_refIF;
        }

        //-------------------------------------
        /// <summary>
        /// IsInitialized_ILINFrame
        /// </summary>
        public int IsInitialized()
        {
            int result = 0;
            // Exchange writes the flag's current value into the local, which is then returned; the
            // flag itself is left unchanged.
            Interlocked.Exchange(ref result, m_bInitialized);
            return result;
        }

        #endregion // Methods


        #region IDisposable Members
        #region Auto Generated Code

        /// <summary>
        /// Dispose
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing)
        {
            if (!bDisposing)
            {
                return;
            }
        }

        //-------------------------------------
        /// <summary>
        /// IDispose
        /// </summary>
        public void Dispose()
        {
            // call generated dispose
            Dispose(true);

            // suppress finalisation
            GC.SuppressFinalize(this);
        }
        #endregion
        #endregion

    }
}
