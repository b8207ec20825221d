/*
 * Supplies the sporadic frame slot on top of SporadicFrameSlotBase. It hands itself out as the
 * interface reference and leaves all cleanup to the base, since it declares no fields.
 */
using Vector.Util;
using Vector.COMdbLib;
using DataManagement;
using InternalStorage;

namespace NET
{
    /// <summary>
    /// Implementation of the interface ISporadicFrameSlot
    /// </summary>
    internal class VSporadicFrameSlot : SporadicFrameSlotBase, ISporadicFrameSlot
    {
        #region Constructors and Destructors
        public VSporadicFrameSlot()
        {
        }


        #endregion
        #region Interface implementation
    
        #region VCOMdbLibObjectImpl and ObjNET overrides

        /// <summary>
        /// The base gets this same instance, so the interface reference and the implementation are
        /// one object.
        /// </summary>
        protected override ISporadicFrameSlot ObtainISporadicFrameSlotRef()
        {
            return (this);
        }


        /// <summary>
        /// Each branch passes its own flag to base.Dispose inside a finally, so the base cleanup
        /// always runs with the caller's flag.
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
