/*
 * Concrete diagnostic-frame slot that pairs the shared base with the IDiagnosticFrameSlot
 * interface. It provides itself as the interface view that data-byte generation reads, and
 * forwards disposal unchanged to the base.
 */
using Vector.Util;
using Vector.COMdbLib;
using DataManagement;
using InternalStorage;

namespace NET
{
    /// <summary>
    /// Implementation of the interface IDiagnosticFrameSlot
    /// </summary>
    internal class VDiagnosticFrameSlot : DiagnosticFrameSlotBase, IDiagnosticFrameSlot
    {
        #region Constructors and Destructors
        public VDiagnosticFrameSlot()
        {
        }


        #endregion
        #region Interface implementation

        #region VCOMdbLibObjectImpl and ObjNET overrides

        /// <summary>
        /// Returns the object itself, so FillDataBytes reads this slot's already resolved
        /// diagnostic frame.
        /// </summary>
        protected override IDiagnosticFrameSlot ObtainIDiagnosticFrameSlotRef()
        {
            return (this);
        }


        /// <summary>
        /// Forwards the disposing and non-disposing paths to the base with the same flag; no
        /// resources of its own are released.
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
