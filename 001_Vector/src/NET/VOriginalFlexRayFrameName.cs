/*
 * Pairs the original-name record wrapper with its interface and IDisposable. Disposing releases
 * nothing and only tells the garbage collector that finalization is unnecessary.
 */
using System;
using System.Runtime.InteropServices;
using Vector.COMdbLib;

namespace NET
{
    class VOriginalFlexRayFrameName
        : OriginalFlexRayFrameNameBase
        , IOriginalFlexRayFrameName
        , IDisposable
    {
        public VOriginalFlexRayFrameName()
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
