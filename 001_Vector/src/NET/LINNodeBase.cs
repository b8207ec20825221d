using System;
using System.Runtime.InteropServices;
using Vector.COMdbLib;
using DataManagement;
using InternalStorage;

namespace NET
{
    /// <summary>
    /// Common part of the LIN master and slave node objects (the INode members).
    /// </summary>
    internal abstract class LINNodeBase : VCOMdbLibObjectImpl, IDisposable
    {
        #region Constructors and Destructors

        public LINNodeBase()
        {
            m_Name = null;
        }

        #endregion

        #region Fields and Properties

        protected string m_Name;

        #endregion

        #region INode properties

        public virtual string Name
        {
            get
            {
                return m_Name;
            }
        }

        public virtual string LongName
        {
            get
            {
                throw new NotImplementedException(); // issue 7: long name string of the LIN node record
            }
        }

        public virtual string Comment
        {
            get
            {
                throw new NotImplementedException(); // issue 7: comment string of the LIN node record
            }
        }

        public virtual IDBNetwork DBNetwork
        {
            get
            {
                throw new NotImplementedException(); // issue 7: resolve the LIN bus reference of the node record
            }
        }

        public abstract IFrameOrPDUSet TxFrameOrPDUs
        {
            get;
        }

        public abstract IFrameOrPDUSet RxFrameOrPDUs
        {
            get;
        }

        public virtual INodeTxFrameOrPDUSet NodeTxFrameOrPDUs
        {
            get
            {
                throw new NotImplementedException(); // issue 7: resolve the node Tx frame set of the LIN node record
            }
        }

        public virtual ISignalSet TxSignals
        {
            get
            {
                throw new NotImplementedException(); // issue 7: resolve the Tx signal set of the LIN node record
            }
        }

        public virtual ISignalSet RxSignals
        {
            get
            {
                throw new NotImplementedException(); // issue 7: resolve the Rx signal set of the LIN node record
            }
        }

        public virtual INodeRxSignalSet NodeRxSignals
        {
            get
            {
                throw new NotImplementedException(); // issue 7: resolve the node Rx signal set of the LIN node record
            }
        }

        public virtual IEnvVarSet EnvVars
        {
            get
            {
                throw new NotImplementedException(); // issue 7: resolve the environment variable set of the LIN node record
            }
        }

        public virtual IEnvVarNodeSet EnvVarNodes
        {
            get
            {
                throw new NotImplementedException(); // issue 7: resolve the environment variable node set of the LIN node record
            }
        }

        public virtual IAttributeAccess Attributes
        {
            get
            {
                throw new NotImplementedException(); // issue 7: attribute access of the LIN node record
            }
        }

        #endregion

        #region IDisposable Members

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
