// Native classes of the COM bridge (32-bit layouts).
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ComBridge
{
    /// <summary>{+0 IDatabaseSet*, +4 count}.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)] [NativeCppClass] internal partial struct DatabaseSetLink { }
    internal partial struct IAssertCallback { }
    internal partial struct ICOMdbLibObject { }
    internal partial struct IDBNetwork { }
    internal partial struct IDatabase { }
    internal partial struct IDatabaseSet { }
    internal partial struct IXPathQueryHelper { }
    /// <summary>+0 the critical section from the pool, +4 IAssertCallback*.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)] [NativeCppClass] internal partial struct VInternalDBManager { }
    /// <summary>+0 vtable, +4 GCHandle of the managed NET.XPathQueryHelper.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)] [NativeCppClass] internal partial struct XPathQueryHelper { }
}
