using System;
using System.Runtime.InteropServices;
using Vector.COMdbLib;
using DataManagement;
using InternalStorage;

namespace NET
{
    /// <summary>
    /// Common part of the LIN frame objects (unconditional, sporadic and event-triggered frames):
    /// the ILINFrame members and the checksum model, which is resolved after all objects exist
    /// (LinBusBase.ResolveCSModel).
    /// </summary>
    internal class ChecksumModelSetter : VCOMdbLibObjectImpl, IDisposable
    {
        #region Constructors and Destructors

        public ChecksumModelSetter()
        {
            m_CSModel = LinChecksumModel.kLIN_CHECKSUM_MODEL_UNKNOWN;
            m_bIsCSModelConflict = false;
        }

        #endregion

        #region Fields and Properties

        private LinChecksumModel m_CSModel;
        private bool m_bIsCSModelConflict;

        #endregion

        #region checksum model

        public virtual LinChecksumModel CSModel
        {
            get
            {
                return m_CSModel;
            }
        }

        public virtual bool IsCSModelConflict
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return m_bIsCSModelConflict;
            }
        }

        public void SetCSModel(LinChecksumModel csModel)
        {
            m_CSModel = csModel;
        }

        public void SetCSModelConflict([MarshalAs(UnmanagedType.U1)] bool bIsCSModelConflict)
        {
            m_bIsCSModelConflict = bIsCSModelConflict;
        }

        #endregion

        #region ILINFrame properties

        public virtual uint Size
        {
            get
            {
                throw new NotImplementedException(); // issue 7: frame size of the LIN frame record
            }
        }

        public virtual IOptionalPropertyResult GetFrameSize(ref uint valueOut)
        {
            throw new NotImplementedException(); // issue 7: optional frame size of the LIN frame record
        }

        public virtual bool IsDynamicID
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                throw new NotImplementedException(); // issue 7: dynamic-ID flag of the LIN frame record
            }
        }

        #endregion

        #region IFrameOrPDU properties

        public virtual string Name
        {
            get
            {
                throw new NotImplementedException(); // issue 7: name string of the LIN frame record
            }
        }

        public virtual string LongName
        {
            get
            {
                throw new NotImplementedException(); // issue 7: long name string of the LIN frame record
            }
        }

        public virtual string Comment
        {
            get
            {
                throw new NotImplementedException(); // issue 7: comment string of the LIN frame record
            }
        }

        public virtual uint ID
        {
            get
            {
                throw new NotImplementedException(); // issue 7: frame identifier of the LIN frame record
            }
        }

        public virtual IMappedSignalSet MappedSignals
        {
            get
            {
                throw new NotImplementedException(); // issue 7: resolve the mapped signal set of the LIN frame record
            }
        }

        public virtual IMappedSignalGroupSet MappedSignalGroups
        {
            get
            {
                throw new NotImplementedException(); // issue 7: resolve the mapped signal group set of the LIN frame record
            }
        }

        public virtual IDBNetwork DBNetwork
        {
            get
            {
                throw new NotImplementedException(); // issue 7: resolve the LIN bus reference of the LIN frame record
            }
        }

        public virtual INodeSet TxNodes
        {
            get
            {
                throw new NotImplementedException(); // issue 7: resolve the Tx node set of the LIN frame record
            }
        }

        public virtual INodeSet RxNodes
        {
            get
            {
                throw new NotImplementedException(); // issue 7: resolve the Rx node set of the LIN frame record
            }
        }

        public virtual INodeTxFrameOrPDUSet NodeTxFrameOrPDUs
        {
            get
            {
                throw new NotImplementedException(); // issue 7: resolve the node Tx frame set of the LIN frame record
            }
        }

        public virtual IMappedSignalSet MultiplexorSignals
        {
            get
            {
                throw new NotImplementedException(); // issue 7: resolve the multiplexor signal set of the LIN frame record
            }
        }

        public virtual IMappedSignalSet MultiplexedSignals
        {
            get
            {
                throw new NotImplementedException(); // issue 7: resolve the multiplexed signal set of the LIN frame record
            }
        }

        public virtual IAttributeAccess Attributes
        {
            get
            {
                throw new NotImplementedException(); // issue 7: attribute access of the LIN frame record
            }
        }

        public virtual bool IsHelperMessageVectorIndependentSigMsg
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                // the helper message VECTOR__INDEPENDENT_SIG_MSG exists in CAN databases only
                return false;
            }
        }

        public virtual uint Bytecount
        {
            get
            {
                return Size;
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
