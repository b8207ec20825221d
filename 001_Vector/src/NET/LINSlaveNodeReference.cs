using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace NET
{
    /// <summary>
    /// Holds a slave node resolved during late initialization. Get returns null until Init runs,
    /// and Dispose releases nothing.
    /// </summary>
    internal class LINSlaveNodeReference : System.IDisposable
    {

        #region Member Variables

        // Flag to indicate that the object has already been initialized           
        private int m_bInitialized;

        // Pointer to the object referenced by this feature object
        private Vector.COMdbLib.ILINSlaveNode m_refIF;


        #endregion // Member Variables

        #region Constructor

        //-------------------------------------
        /// <summary>
        /// Default constructor
        /// </summary>
        public LINSlaveNodeReference()
        {
            // flag that this object is yet to be initialized
            m_bInitialized = 0;
        }

        #endregion // Constructors


        #region Methods

        //-------------------------------------
        /// <summary>
        /// Init_ILINSlaveNode
        /// </summary>
        public void Init(Vector.COMdbLib.ILINSlaveNode refIF)
        {
            ReferenceHolder.Init(ref m_refIF, ref m_bInitialized, refIF);
        }

        //-------------------------------------
        /// <summary>
        /// Get_ILINSlaveNode
        /// </summary>
        public Vector.COMdbLib.ILINSlaveNode Get()
        {
            return m_refIF;
        }

        //-------------------------------------
        /// <summary>
        /// IsInitialized_ILINSlaveNodeBase
        /// </summary>
        public int IsInitialized()
        {
            // Returns 1 once Init has set the flag and 0 before.
            int result = 0;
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
            if ( !bDisposing )
            {
                return;
            }            
        }

        //-------------------------------------
        /// <summary>
        /// Dispose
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
