/*
 * Concrete assign-NAD slot that joins the shared slot base to the IAssignNADSlot interface. It
 * gives the base its interface view, which is the object itself, and forwards disposal to the
 * base.
 */
using Vector.Util;
using Vector.COMdbLib;
using DataManagement;
using InternalStorage;

namespace NET
{
    /// <summary>
    /// Implementation of the interface IAssignNADSlot
    /// </summary>
    internal class VAssignNADSlot : AssignNadSlotBase, IAssignNADSlot
    {
        #region Constructors and Destructors
        public VAssignNADSlot()
        {
        }


        #endregion
        #region Interface implementation

        #region VCOMdbLibObjectImpl and ObjNET overrides
     
        /// <summary>
        /// Returning this means FillDataBytes reads this slot's own NAD, ID and node values during
        /// late initialization.
        /// </summary>
        protected override IAssignNADSlot ObtainIAssignNADSlotRef()
        {
            return (this);
        }


        /// <summary>
        /// Both paths only forward to the base with the same flag; the empty try blocks hold no
        /// extra clean-up.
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
