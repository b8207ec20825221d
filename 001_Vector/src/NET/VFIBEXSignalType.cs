/*
 * The concrete FIBEX signal type object, which adds the IFIBEXSignalType interface to
 * FibexSignalTypeBase along with an empty disposal pattern.
 */
namespace NET
{
    using System;
    using System.Runtime.InteropServices;
    using InternalStorage;
    using Vector.COMdbLib;
    using InternalStorage.FlexRay;

    
    internal class VFIBEXSignalType : FibexSignalTypeBase, IFIBEXSignalType, IDisposable
    {
        public VFIBEXSignalType()
        {
        }


        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
        }


        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
