/*
 * Concrete conditional-change-NAD slot that adds the IConditionalChangeNADSlot interface on top of
 * the shared base. It supplies itself as the interface view and passes disposal straight to the
 * base.
 */
using Vector.Util;
using Vector.COMdbLib;
using DataManagement;
using InternalStorage;

namespace NET
{
    /// <summary>
    /// Implementation of the interface IConditionalChangeNADSlot
    /// </summary>
    internal class VConditionalChangeNADSlot : ConditionalChangeNadSlotBase, IConditionalChangeNADSlot
    {
        #region Constructors and Destructors
        public VConditionalChangeNADSlot()
        {
        }


        #endregion
        #region Interface implementation

        #region VCOMdbLibObjectImpl and ObjNET overrides

        /// <summary>
        /// Returns the object itself, so the data bytes are generated from this slot's own NAD, ID,
        /// byte index, mask, invert and new NAD values.
        /// </summary>
        protected override IConditionalChangeNADSlot ObtainIConditionalChangeNADSlotRef()
        {
            return (this);
        }


        /// <summary>
        /// Forwards either disposal path to the base with the flag unchanged; no clean-up of its
        /// own happens here.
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
