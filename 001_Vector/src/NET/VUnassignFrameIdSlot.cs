/*
 * Supplies the unassign frame id slot on top of UnassignFrameIdSlotBase. It returns itself as the
 * interface reference and leaves all cleanup to the base, as it declares no fields.
 */
using Vector.Util;
using Vector.COMdbLib;
using DataManagement;
using InternalStorage;

namespace NET
{
    /// <summary>
    /// Implementation of the interface IUnassignFrameIdSlot
    /// </summary>
    internal class VUnassignFrameIdSlot : UnassignFrameIdSlotBase, IUnassignFrameIdSlot
    {
        #region Constructors and Destructors
        public VUnassignFrameIdSlot()
        {
        }


        #endregion
        #region Interface implementation
    
        #region VCOMdbLibObjectImpl and ObjNET overrides

        /// <summary>
        /// The base gets this very instance, so the interface reference and the implementation
        /// object are the same.
        /// </summary>
        protected override IUnassignFrameIdSlot ObtainIUnassignFrameIdSlotRef()
        {
            return (this);
        }


        /// <summary>
        /// Both branches call base.Dispose inside a finally with the flag they received, so the
        /// base cleanup always runs with the caller's flag.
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
