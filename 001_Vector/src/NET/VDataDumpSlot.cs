/*
 * Concrete data-dump slot that pairs the shared base with the IDataDumpSlot interface. It provides
 * itself as the interface view for data-byte generation and forwards disposal to the base.
 */
using Vector.Util;
using Vector.COMdbLib;
using DataManagement;
using InternalStorage;

namespace NET
{
    /// <summary>
    /// Implementation of the interface IDataDumpSlot
    /// </summary>
    internal class VDataDumpSlot : DataDumpSlotBase, IDataDumpSlot
    {
        #region Constructors and Destructors
        public VDataDumpSlot()
        {
        }


        #endregion
        #region Interface implementation
    
        #region VCOMdbLibObjectImpl and ObjNET overrides

        /// <summary>
        /// Returning this lets FillDataBytes read this slot's D1 to D5 and slave node during late
        /// initialization.
        /// </summary>
        protected override IDataDumpSlot ObtainIDataDumpSlotRef()
        {
            return (this);
        }


        /// <summary>
        /// Both branches forward to the base with the same flag; the empty try blocks add nothing.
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
