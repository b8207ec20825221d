/*
 * Concrete free-format slot that pairs the shared base with the IFreeFormatSlot interface. It
 * supplies itself as the interface view for data-byte generation and forwards disposal to the
 * base.
 */
using Vector.Util;
using Vector.COMdbLib;
using DataManagement;
using InternalStorage;

namespace NET
{
    /// <summary>
    /// Implementation of the interface IFreeFormatSlot
    /// </summary>
    internal class VFreeFormatSlot : FreeFormatSlotBase, IFreeFormatSlot
    {
        #region Constructors and Destructors
        public VFreeFormatSlot()
        {
        }


        #endregion
        #region Interface implementation

        #region VCOMdbLibObjectImpl and ObjNET overrides

        /// <summary>
        /// Returns the object itself, so FillDataBytes reads this slot's own Data0 to Data7 values.
        /// </summary>
        protected override IFreeFormatSlot ObtainIFreeFormatSlotRef()
        {
            return (this);
        }


        /// <summary>
        /// Forwards both disposal paths to the base with the same flag; nothing is released here
        /// directly.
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
