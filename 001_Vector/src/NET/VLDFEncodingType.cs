/*
 * The concrete LDF encoding type object, which adds the ILDFEncodingType interface to
 * LdfEncodingTypeBase and forwards disposal to it.
 */
namespace NET
{
    using System.Runtime.InteropServices;
    using Vector.COMdbLib;
    using InternalStorage;
    using DataManagement;

    internal class VLDFEncodingType : LdfEncodingTypeBase, ILDFEncodingType
    {
        public VLDFEncodingType()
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
                    // Both branches pass the disposing flag through to the base unchanged, so the
                    // bus holder is released only on an explicit Dispose.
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
