/*
 * Concrete LIN master node that adds the ILINMasterNode interface to the shared base. Its only
 * member of its own is a disposal override that forwards to the base.
 */
using Vector.Util;
using Vector.COMdbLib;
using DataManagement;
using InternalStorage;

namespace NET
{
    /// <summary>
    /// Implementation of the interface ILINMasterNode
    /// </summary>
    internal class VLINMasterNode : LINMasterNodeBase, ILINMasterNode
    {
        #region Constructors and Destructors
        public VLINMasterNode()
        {
        }


        #endregion
        #region Interface implementation

        #region VCOMdbLibObjectImpl and ObjNET overrides
     
        /// <summary>
        /// Forwards either path to the base with the flag unchanged; only the disposing path
        /// releases the bus holder there.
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
