using System;
using System.Runtime.InteropServices;
using Vector.COMdbLib;
using DataManagement;
using InternalStorage;

namespace NET
{
    /// <summary>
    /// Implementation of the interface ILINEventTriggeredFrame
    /// </summary>
    internal class VLINEventTriggeredFrame : ChecksumModelSetter, ILINEventTriggeredFrame
    {
        #region Constructors and Destructors

        public unsafe VLINEventTriggeredFrame()
        {
            m_pLINEventTriggeredFrame = null;
        }

        #endregion

        #region Fields and Properties

        private unsafe InternalStorage.LIN.LINEventTriggeredFrame* m_pLINEventTriggeredFrame;

        #endregion

        #region get methods for the properties

        public virtual LINFrameType FrameType
        {
            get
            {
                return LINFrameType.EventTriggeredFrame;
            }
        }

        public virtual bool IsDiagnostic
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                // an event-triggered frame is never a diagnostic frame
                return false;
            }
        }

        public virtual ILINUnconditionalFrameSet AssociatedFrames
        {
            get
            {
                throw new NotImplementedException(); // issue 7: resolve the associated frame set of the event-triggered frame record
            }
        }

        public virtual ILINScheduleTable CollisionResolvingScheduleTable
        {
            get
            {
                throw new NotImplementedException(); // issue 7: resolve the collision resolving schedule table of the event-triggered frame record
            }
        }

        #endregion

        #region Methods

        public unsafe void InitializeDataLink(
            InternalStorage.LIN.LINEventTriggeredFrame* dataStruct
        )
        {
            base.InitializeDataLink((InternalStorage.PoolObject*)dataStruct);

            m_pLINEventTriggeredFrame = dataStruct;
        }

        #endregion

        #region Interface implementation

        #region VCOMdbLibObjectImpl and ObjNET overrides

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
