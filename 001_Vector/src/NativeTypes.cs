// Native structs of the global namespace (decompiler names of C++ classes and STL/ATL template instances).
// All layouts are the 32-bit ones: pointers are int-sized, containers keep their MSVC shape
// (vector: +4 first, +8 last, +12 end; list/tree: +4 head node, +8 size). Structs that are only
// used through pointers stay empty; the ones whose layout the code reads get fields or a size.
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

// ---------------------------------------------------------------- pool records (written by the builders)
internal partial struct AbsolutelyScheduledTiming { }
internal partial struct Database { }
internal partial struct MappedGroupSignal { }
internal partial struct MappedSignal { }
internal partial struct MappedSignalGroup { }
internal partial struct MultiplexorValueRange { }
internal partial struct Signal { }
internal partial struct SignalGroup { }
internal partial struct SignalGroupPosMapping { }

// ---------------------------------------------------------------- builders (52 bytes: +8 pool, +12 record ByteVector, +32 handle, +36 record pointer)
[StructLayout(LayoutKind.Sequential, Size = 52)] [NativeCppClass] internal partial struct AbsolutelyScheduledTimingBuilder { }
[StructLayout(LayoutKind.Sequential, Size = 52)] [NativeCppClass] internal partial struct DatabaseStorage { }
[StructLayout(LayoutKind.Sequential, Size = 52)] [NativeCppClass] internal partial struct FIBEXSignalTypeAttributeBuilder { }
[StructLayout(LayoutKind.Sequential, Size = 52)] [NativeCppClass] internal partial struct FIBEXSignalTypeBuilder { }
[StructLayout(LayoutKind.Sequential, Size = 52)] [NativeCppClass] internal partial struct FlexRayControllerBuilder { }
[StructLayout(LayoutKind.Sequential, Size = 52)] [NativeCppClass] internal partial struct MappedFlexRayPduStorage { }
[StructLayout(LayoutKind.Sequential, Size = 52)] [NativeCppClass] internal partial struct MappedGroupSignalBuilder { }
[StructLayout(LayoutKind.Sequential, Size = 52)] [NativeCppClass] internal partial struct MappedSignalGroupBuilder { }
[StructLayout(LayoutKind.Sequential, Size = 52)] [NativeCppClass] internal partial struct MultiplexorValueRangeBuilder { }
[StructLayout(LayoutKind.Sequential, Size = 52)] [NativeCppClass] internal partial struct SignalBuilder { }
[StructLayout(LayoutKind.Sequential, Size = 52)] [NativeCppClass] internal partial struct ObjectBufferBuilder { }
[StructLayout(LayoutKind.Sequential, Size = 52)] [NativeCppClass] internal partial struct SignalGroupBuilder { }
[StructLayout(LayoutKind.Sequential, Size = 52)] [NativeCppClass] internal partial struct SignalTriggerBuilder { }
[StructLayout(LayoutKind.Sequential, Size = 52)] [NativeCppClass] internal partial struct SubFrameBuffer { }
[StructLayout(LayoutKind.Sequential, Size = 52)] [NativeCppClass] internal partial struct SystemTriggerBuilder { }
[StructLayout(LayoutKind.Sequential, Size = 52)] [NativeCppClass] internal partial struct TimestampBuffer { }
[StructLayout(LayoutKind.Sequential, Size = 52)] [NativeCppClass] internal partial struct XCPDAQConfigurationBuilder { }
[StructLayout(LayoutKind.Sequential, Size = 52)] [NativeCppClass] internal partial struct XCPFrameTypeExtensionBuilder { }
[StructLayout(LayoutKind.Sequential, Size = 52)] [NativeCppClass] internal partial struct XCPProtectedResourceBuilder { }

// ---------------------------------------------------------------- strings (ATL CString: one pointer to the characters, CStringData 16 bytes before them)
[StructLayout(LayoutKind.Sequential, Size = 4)] [NativeCppClass] internal partial struct ElementDescriptor { }
[StructLayout(LayoutKind.Sequential, Size = 4)] [NativeCppClass] internal partial struct CharBufferRef { }
[StructLayout(LayoutKind.Sequential, Size = 4)] [NativeCppClass] internal partial struct CharBufferView { }
[StructLayout(LayoutKind.Sequential, Size = 4)] [NativeCppClass] internal partial struct StringBuffer { }
/// <summary>{int, CString}: a network name found by the file scanner (8 bytes).</summary>
[StructLayout(LayoutKind.Sequential, Size = 8)] [NativeCppClass] internal partial struct StringRef { }
internal partial struct CCOMdbLibModule { }
internal partial struct StringAllocator { }
internal partial struct StringLessComparer { }

// ---------------------------------------------------------------- vectors (+4 first, +8 last, +12 end)
[StructLayout(LayoutKind.Sequential, Size = 16)] [NativeCppClass] internal partial struct ByteBuffer { }
[StructLayout(LayoutKind.Sequential, Size = 16)] [NativeCppClass] internal partial struct DatabasePtrVector { }
[StructLayout(LayoutKind.Sequential, Size = 16)] [NativeCppClass] internal partial struct VectorBase2 { }
[StructLayout(LayoutKind.Sequential, Size = 16)] [NativeCppClass] internal partial struct ElementList { }
[StructLayout(LayoutKind.Sequential, Size = 16)] [NativeCppClass] internal partial struct VectorBase { }
[StructLayout(LayoutKind.Sequential, Size = 16)] [NativeCppClass] internal partial struct NamedBuffer { }
[StructLayout(LayoutKind.Sequential, Size = 16)] [NativeCppClass] internal partial struct TextBuffer { }
[StructLayout(LayoutKind.Sequential, Size = 16)] [NativeCppClass] internal partial struct UIntVector { }
[StructLayout(LayoutKind.Sequential, Size = 16)] [NativeCppClass] internal partial struct ValueBuffer { }
internal partial struct BufferHolder { }
internal partial struct MemoryBlock { }
internal partial struct NativeRecord { }
internal partial struct ReferenceWrapper { }
internal partial struct UIntIterator { }
internal partial struct UintBufferView { }
/// <summary>vector&lt;IDatabase*&gt;::const_iterator (by value).</summary>
internal unsafe partial struct DatabasePtrConstIterator
{
    /// <summary>
    /// The element pointer is kept as a 32-bit int, following the header's rule that pointers are
    /// int-sized. Reading the element means treating this value as the address of an IDatabase*
    /// slot in the vector's storage. The iterator is held by value, so copying the struct copies
    /// the position. Stepping one element adds 4 bytes: with first at address F, the third
    /// element's slot is at F + 8.
    /// </summary>
    internal int _Ptr;
}
/// <summary>vector&lt;IDBNetwork*&gt;::const_iterator (by value).</summary>
internal unsafe partial struct NetworkPtrConstIterator
{
    /// <summary>
    /// This is the same by-value layout as the IDatabase* iterator, but the slots hold IDBNetwork*
    /// pointers. Each slot is still 4 bytes wide, so counting the elements between two positions is
    /// (b._Ptr − a._Ptr) / 4. For example, a gap of 12 is three networks. Only the int is stored,
    /// so nothing here ties the position to one vector.
    /// </summary>
    internal int _Ptr;
}

// ---------------------------------------------------------------- lists (+4 head node, +8 size; node: +0 next, +4 prev, +8 value)
[StructLayout(LayoutKind.Sequential, Size = 12)] [NativeCppClass] internal partial struct DatabasePtrList
{
    internal partial struct const_iterator { }
    internal partial struct iterator { }
}
[StructLayout(LayoutKind.Sequential, Size = 12)] [NativeCppClass] internal partial struct NodeBuffer { }
[StructLayout(LayoutKind.Sequential, Size = 12)] [NativeCppClass] internal partial struct NodeHeader
{
    internal partial struct NodeRef { }
}

// ---------------------------------------------------------------- trees (+4 head node, +8 size; node: +0 left, +4 parent, +8 right, +12 value, then color and isnil)
[StructLayout(LayoutKind.Sequential, Size = 12)] [NativeCppClass] internal partial struct FileIdentContainer
{
    internal partial struct const_iterator { }
    internal partial struct iterator { }
}
[StructLayout(LayoutKind.Sequential, Size = 12)] [NativeCppClass] internal partial struct NodeIdentContainer
{
    internal partial struct const_iterator { }
    internal partial struct iterator { }
}
[StructLayout(LayoutKind.Sequential, Size = 12)] [NativeCppClass] internal partial struct HeldFileIdentContainer
{
    internal partial struct const_iterator { }
    internal partial struct iterator { }
}
[StructLayout(LayoutKind.Sequential, Size = 12)] [NativeCppClass] internal partial struct IntMap
{
    internal partial struct const_iterator { }
    internal partial struct iterator { }
}
[StructLayout(LayoutKind.Sequential, Size = 12)] [NativeCppClass] internal partial struct MapBase
{
    internal partial struct const_iterator { }
    internal partial struct iterator { }
}
[StructLayout(LayoutKind.Sequential, Size = 12)] [NativeCppClass] internal partial struct FileIdentEntryContainer
{
    internal partial struct const_iterator { }
    internal partial struct iterator { }
}
[StructLayout(LayoutKind.Sequential, Size = 12)] [NativeCppClass] internal partial struct TreeHead { }
internal partial struct QpTree { internal partial struct _Node { } }
internal partial struct QrTree { internal partial struct _Node { } }
internal partial struct QsTree { internal partial struct _Node { } }
internal partial struct QtTree { internal partial struct _Node { } }
internal partial struct QuTree { internal partial struct _Node { } }
internal partial struct QwTree { internal partial struct _Node { } }
internal partial struct NetworkInfoTree { internal partial struct _Node { } }
internal partial struct IntMapTree { internal partial struct _Node { } }
internal partial struct MapBaseTree { internal partial struct _Node { } }
internal partial struct FileIdentEntryTree { internal partial struct _Node { } }
internal partial struct hd { internal partial struct _Node { } }
internal partial struct HeldFileIdentTree { internal partial struct _Node { } }
internal partial struct FileIdentEntry { }
internal partial struct IntLessComparer { }
internal partial struct PduBuilderLessComparer { }

// ---------------------------------------------------------------- allocators, comparators and other template helpers (pointer-only)
internal partial struct FileIdentNodeAllocator { }
internal partial struct NodeIdentNodeAllocator { }
internal partial struct FrameAllocator { }
internal partial struct QpAllocator { }
internal partial struct QrAllocator { }
internal partial struct QsAllocator { }
internal partial struct QtAllocator { }
internal partial struct QuAllocator { }
internal partial struct QwAllocator { }
internal partial struct RdAllocator { }
internal partial struct RlAllocator { }
internal partial struct RoAllocator { }
internal partial struct RvAllocator { }
internal partial struct SignalIndexAllocator { }
internal partial struct IntMapEntry { }
internal partial struct MapBaseEntry { }
internal partial struct UIntLessComparer { }
internal partial struct ew { }
internal partial struct IntMapNodeAllocator { }
internal partial struct MapBaseNodeAllocator { }
internal partial struct FileIdentEntryNodeAllocator { }
internal partial struct hf { }
internal partial struct hg { }
internal partial struct hh { }
internal partial struct hk { }
internal partial struct hl { }
internal partial struct hq { }
internal partial struct HeldFileIdentNodeAllocator { }
internal partial struct hu { }
internal partial struct hv { }
internal partial struct ii { }
internal partial struct type_info { }
internal partial struct VDatabaseEnvironmentCOM { }

// ---------------------------------------------------------------- pairs, smart pointers, handles
/// <summary>{first, second}: two 32-bit values.</summary>
[StructLayout(LayoutKind.Sequential, Size = 8)] [NativeCppClass] internal partial struct IteratorPair { }
[StructLayout(LayoutKind.Sequential, Size = 8)] [NativeCppClass] internal partial struct SignalConversionPair { }
[StructLayout(LayoutKind.Sequential, Size = 8)] [NativeCppClass] internal partial struct SignalRuntimePair { }
/// <summary>boost::shared_ptr: +0 pointee, +4 shared count (sp_counted_impl_p: +4 use count, +8 weak count, +12 pointee).</summary>
[StructLayout(LayoutKind.Sequential, Size = 8)] [NativeCppClass] internal partial struct NetworkInfoSharedPtr { }
[StructLayout(LayoutKind.Sequential, Size = 4)] [NativeCppClass] internal partial struct dv { }
[StructLayout(LayoutKind.Sequential, Size = 4)] [NativeCppClass] internal partial struct DatabaseSetPointer { }
internal partial struct ej { }
/// <summary>A GCHandle kept as int.</summary>
[StructLayout(LayoutKind.Sequential, Size = 4)] [NativeCppClass] internal partial struct DocumentHandle { }
[StructLayout(LayoutKind.Sequential, Size = 4)] [NativeCppClass] internal partial struct GCHandleHolder { }
[StructLayout(LayoutKind.Sequential, Size = 4)] [NativeCppClass] internal partial struct GcHandleHolder { }
[StructLayout(LayoutKind.Sequential, Size = 4)] [NativeCppClass] internal partial struct GcHandleHolder2 { }
[StructLayout(LayoutKind.Sequential, Size = 4)] [NativeCppClass] internal partial struct GcHandleRef { }
[StructLayout(LayoutKind.Sequential, Size = 4)] [NativeCppClass] internal partial struct HandleBox { }
[StructLayout(LayoutKind.Sequential, Size = 4)] [NativeCppClass] internal partial struct ReaderHandle { }
[StructLayout(LayoutKind.Sequential, Size = 4)] [NativeCppClass] internal partial struct ScheduleHandle { }
[StructLayout(LayoutKind.Sequential, Size = 4)] [NativeCppClass] internal partial struct SignalHandle { }
[StructLayout(LayoutKind.Sequential, Size = 4)] [NativeCppClass] internal partial struct afh { }
[StructLayout(LayoutKind.Sequential, Size = 4)] [NativeCppClass] internal partial struct afi { }
[StructLayout(LayoutKind.Sequential, Size = 4)] [NativeCppClass] internal partial struct afl { }
[StructLayout(LayoutKind.Sequential, Size = 4)] [NativeCppClass] internal partial struct ErrorMessageHandle { }
internal partial struct afv { }
internal partial struct afw { }
/// <summary>{+0, +4, +8} file information, reset to zero.</summary>
[StructLayout(LayoutKind.Sequential, Size = 12)] [NativeCppClass] internal partial struct VFileInfo { }

// ---------------------------------------------------------------- Windows
/// <summary>A lock holder: +0 the critical section it holds.</summary>
[StructLayout(LayoutKind.Sequential, Size = 4)] [NativeCppClass] internal partial struct LockObject { }
/// <summary>CRITICAL_SECTION (32-bit layout, 24 bytes).</summary>
[StructLayout(LayoutKind.Sequential)]
internal partial struct _RTL_CRITICAL_SECTION
{
    /// <summary>
    /// Under LayoutKind.Sequential, these six int fields sit at offsets 0, 4, 8, 12, 16 and 20. Six
    /// fields of 4 bytes each give the 24 bytes that native code expects, so the order and types
    /// must stay exactly as written. DebugInfo is the first of them and holds the Windows
    /// debug-info pointer as an int.
    /// </summary>
    internal int DebugInfo;
    /// <summary>
    /// LockCount is maintained by the Windows critical-section functions to track contention. Its
    /// encoding is internal to Windows, so code should take and release the lock through those
    /// functions rather than read or write this field.
    /// </summary>
    internal int LockCount;
    /// <summary>
    /// RecursionCount counts how many times the owning thread has entered without leaving. Each
    /// enter by the owner increments it and each leave decrements it. The lock is only released for
    /// other threads once the count is back to zero, so enters and leaves must be balanced.
    /// </summary>
    internal int RecursionCount;
    /// <summary>
    /// OwningThread identifies the thread that currently holds the lock. It is declared as int to
    /// fit the 32-bit layout, where the native field is pointer-sized.
    /// </summary>
    internal int OwningThread;
    /// <summary>
    /// LockSemaphore is the handle of the kernel object that threads wait on when the lock is
    /// contended. It is kept as an int because handles are 4 bytes in the 32-bit layout.
    /// </summary>
    internal int LockSemaphore;
    /// <summary>
    /// SpinCount is how often a waiting thread spins before it blocks on LockSemaphore. It is the
    /// last of the six 4-byte fields, ending at offset 24.
    /// </summary>
    internal int SpinCount;
}

// ---------------------------------------------------------------- enums
internal enum COMdbLibInterface
{
}
/// <summary>The C runtime's native start-up state.</summary>
internal enum __enative_startup_state
{
    /// <summary>
    /// This is the first and only member, so C# gives it the value 0. A zeroed field or
    /// default(__enative_startup_state) therefore reads as __uninitialized.
    /// </summary>
    __uninitialized
}
