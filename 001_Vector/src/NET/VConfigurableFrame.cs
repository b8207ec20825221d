/*
 * Concrete configurable-frame object that adds the IConfigurableFrame interface to the shared
 * base. It adds no members of its own beyond a disposal override.
 */
using Vector.Util;
using Vector.COMdbLib;
using DataManagement;
using InternalStorage;

namespace NET
{
    /// <summary>
    /// Implementation of the interface IConfigurableFrame
    /// </summary>
    internal class VConfigurableFrame : ConfigurableFrameBase, IConfigurableFrame
    {
        #region Constructors and Destructors
        public VConfigurableFrame()
        {
        }


        #endregion
        #region Interface implementation

        #region VCOMdbLibObjectImpl and ObjNET overrides
     
        /// <summary>
        /// Passes the flag to the base's Dispose(bool). There, only a disposing call releases the
        /// frame reference, so the false path has no effect.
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
