/*
 * Supplies the unconditional frame slot on top of UnconditionalFrameSlotBase, adding only a
 * Dispose that forwards to the base; it overrides no reference getter.
 */
using Vector.Util;
using Vector.COMdbLib;
using DataManagement;
using InternalStorage;

namespace NET
{
    /// <summary>
    /// Implementation of the interface IUnconditionalFrameSlot
    /// </summary>
    internal class VUnconditionalFrameSlot : UnconditionalFrameSlotBase, IUnconditionalFrameSlot
    {
        #region Constructors and Destructors
        public VUnconditionalFrameSlot()
        {
        }


        #endregion
        #region Interface implementation
    
        #region VCOMdbLibObjectImpl and ObjNET overrides

        /// <summary>
        /// In either branch base.Dispose runs inside a finally with the same flag it got, so the
        /// base cleanup is always reached.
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
