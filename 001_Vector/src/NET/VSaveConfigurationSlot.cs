/*
 * Configuration slot used when saving; it implements ISaveConfigurationSlot on top of
 * SaveConfigurationSlotBase. It supplies the interface reference the base asks for and overrides
 * Dispose so that the base cleanup runs for both explicit disposal and finalisation.
 */
using Vector.Util;
using Vector.COMdbLib;
using DataManagement;
using InternalStorage;

namespace NET
{
    /// <summary>
    /// Implementation of the interface ISaveConfigurationSlot
    /// </summary>
    internal class VSaveConfigurationSlot : SaveConfigurationSlotBase, ISaveConfigurationSlot
    {
        #region Constructors and Destructors
        public VSaveConfigurationSlot()
        {
        }


        #endregion
        #region Interface implementation
    
        #region VCOMdbLibObjectImpl and ObjNET overrides

        protected override ISaveConfigurationSlot ObtainISaveConfigurationSlotRef()
        {
            // The base obtains the interface view of this object through this override.
            return (this);
        }


        /// <summary>
        /// Both branches pass their flag on to the base inside finally, so base cleanup runs even
        /// if local cleanup added to the try blocks throws.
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
