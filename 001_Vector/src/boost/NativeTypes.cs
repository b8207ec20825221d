// Native boost classes (32-bit layouts).
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace boost
{
    /// <summary>{+0 pointer, +4 count}.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)] [NativeCppClass] internal partial struct IndexIterator { }
    internal partial struct ScopedHandle { }
    internal partial struct afk { }
    internal partial struct aft { }
}

namespace boost.detail
{
    /// <summary>sp_counted_impl_p: +0 vtable, +4 use count, +8 weak count, +12 the owned pointer.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 16)] [NativeCppClass] internal partial struct afq { }
    internal partial struct afx { }
    internal partial struct DbManagerCountedImpl { }
    /// <summary>shared_count: the sp_counted_base pointer.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 4)] [NativeCppClass] internal partial struct shared_count { }
    internal partial struct sp_any_pointer { }
}

namespace boost.foreach_detail_
{
    internal partial struct auto_any_base { }
}
