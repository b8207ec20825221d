/*
 * The concrete LIN bus object, which adds the ILINBus interface to LinBusBase and forwards
 * disposal to it.
 */
namespace NET
{
    using System.Runtime.InteropServices;
    using DataManagement;
    using InternalStorage;
    using InternalStorage.LIN;
    using Vector.COMdbLib;


    internal class VLINBus : LinBusBase, ILINBus
    {
        public VLINBus()
        {
        }


        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                }
                finally
                {
                    // The flag is passed through unchanged, so the master node holder is released
                    // only on an explicit Dispose.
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
    }
}
