/*
 * Puts a LIN unconditional frame over its native record. InitializeDataLink hands the record to
 * the base as a PoolObject pointer and also keeps the typed pointer. The frame type is fixed. A
 * frame counts as diagnostic only when the ID it inherits equals one of the two reserved
 * identifiers. Disposal only passes on to the base.
 */
using System.Runtime.InteropServices;
using Vector.COMdbLib;
using DataManagement;
using InternalStorage;

namespace NET
{
    /// <summary>
    /// Implementation of the interface ILINUnconditionalFrame
    /// </summary>
    internal class VLINUnconditionalFrame : ChecksumModelSetter, ILINUnconditionalFrame
    {
        #region Constructors and Destructors

        public unsafe VLINUnconditionalFrame()
        {
            m_pLINUnconditionalFrame = null;
        }

        #endregion

        #region Fields and Properties

        private unsafe InternalStorage.LIN.LINUnconditionalFrame* m_pLINUnconditionalFrame;

        // frame identifiers reserved for the diagnostic frames MasterReq and SlaveResp
        private const uint kMasterRequestFrameID = 0x3C;
        private const uint kSlaveResponseFrameID = 0x3D;

        #endregion

        #region get methods for the properties

        public virtual LINFrameType FrameType
        {
            get
            {
                return LINFrameType.UnconditionalFrame;
            }
        }

        public virtual bool IsDiagnostic
        {
            // U1 marshals the bool as a single byte for COM callers.
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                // ID is read once and compared twice. For example, 0x3C (60) and 0x3D (61) give
                // true, while 0x3B or 0x3E give false.
                uint id = ID;
                return (id == kMasterRequestFrameID) || (id == kSlaveResponseFrameID);
            }
        }

        #endregion

        #region Methods

        public unsafe void InitializeDataLink(
            InternalStorage.LIN.LINUnconditionalFrame* dataStruct
        )
        {
            // The base must get the record first, as its common PoolObject view, so the members
            // inherited from the base can read it.
            base.InitializeDataLink((InternalStorage.PoolObject*)dataStruct);

            m_pLINUnconditionalFrame = dataStruct;
        }

        #endregion

        #region Interface implementation

        #region VCOMdbLibObjectImpl and ObjNET overrides

        /// <summary>
        /// Both branches only pass the flag on to the base. The try blocks are empty, so the class
        /// has nothing of its own to free, and finally runs base.Dispose in either case.
        /// </summary>
        protected override void Dispose(bool fDisposing)
        {
            if (fDisposing)
            {
                try
                {

                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
                try
                {

                }
                finally
                {
                    base.Dispose(false);
                }
        }

        #endregion

        #endregion
    }
}
