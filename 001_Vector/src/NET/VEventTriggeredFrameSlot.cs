/*
 * Concrete event-triggered-frame slot that pairs the shared base with the IEventTriggeredFrameSlot
 * interface. It supplies itself as the interface view that late initialization uses for data
 * bytes, and passes disposal to the base.
 */
using Vector.Util;
using Vector.COMdbLib;
using DataManagement;
using InternalStorage;

namespace NET
{
    /// <summary>
    /// Implementation of the interface IEventTriggeredFrameSlot
    /// </summary>
    internal class VEventTriggeredFrameSlot : EventTriggeredFrameSlotBase, IEventTriggeredFrameSlot
    {
        #region Constructors and Destructors
        public VEventTriggeredFrameSlot()
        {
        }


        #endregion
        #region Interface implementation

        #region VCOMdbLibObjectImpl and ObjNET overrides

        /// <summary>
        /// Returning this means the data bytes are generated from this slot's own event-triggered
        /// frame, resolved just before.
        /// </summary>
        protected override IEventTriggeredFrameSlot ObtainIEventTriggeredFrameSlotRef()
        {
            return (this);
        }


        /// <summary>
        /// Both paths only forward to the base with the flag unchanged; the empty try blocks hold
        /// no clean-up.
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
