// Native ATL classes (32-bit layouts).
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ATL
{
    /// <summary>CAtlModule: +0 vtable, +4 cbSize, +8 lock count, +12 term function list, +16 CComCriticalSection.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 44)] [NativeCppClass] internal partial struct CAtlModule { }
    /// <summary>CComCriticalSection: the CRITICAL_SECTION.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 24)] [NativeCppClass] internal partial struct CComCriticalSection { }
    /// <summary>CComSafeDeleteCriticalSection: the CRITICAL_SECTION and +24 the "initialized" flag.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 28)] [NativeCppClass] internal partial struct CComAutoDeleteCriticalSection { }
    /// <summary>CString: the pointer to its characters; the CStringData header lies 16 bytes before them.</summary>
    [StructLayout(LayoutKind.Sequential)]
    internal partial struct CStringHandle
    {
        internal int m_pszData;
    }
    /// <summary>The header of a CString's character buffer (the characters follow it).</summary>
    [StructLayout(LayoutKind.Sequential)]
    internal partial struct CStringData
    {
        internal int pStringMgr;
        internal int nDataLength;
        internal int nAllocLength;
        internal int nRefs;
    }
    /// <summary>CW2A: +0 the converted string, +4 the fixed buffer of 4096 bytes.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 4100)] [NativeCppClass] internal partial struct ConvertedString { }
}
