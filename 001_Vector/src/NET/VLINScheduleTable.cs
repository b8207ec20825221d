/*
 * Concrete ILINScheduleTable type that inherits all data loading from LINScheduleTableBase and
 * overrides only the dispose hook.
 */
using System;
using System.Runtime.InteropServices;
using Vector.COMdbLib;
using InternalStorage;
using DataManagement;

namespace NET
{  
    internal class VLINScheduleTable : LINScheduleTableBase, ILINScheduleTable
    {
        #region Constructor/Destructor

        public VLINScheduleTable()
            : base()
        { }

        #endregion
        #region IDisposable
        
        /// <summary>
        /// Forwards the disposing flag unchanged to the base inside a finally block, so the base
        /// always runs. With true it releases the bus holder; with false it does nothing.
        /// </summary>
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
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
            {        
                try
                {
    
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }
        #endregion
    }  
}
