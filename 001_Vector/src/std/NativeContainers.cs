// Native STL template instances of namespace std (decompiler names), 32-bit MSVC layouts:
//   vector: +4 first, +8 last, +12 end of storage
//   list:   +4 head node, +8 size; node +0 next, +4 prev, +8 value
//   tree (map/set): +4 head node, +8 size; node +0 left, +4 parent, +8 right, +12 value, then the color and
//                   isnil bytes (the head node is the nil node of the tree)
// Iterators are one node or element pointer. Structs only used through pointers stay empty.
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace std
{
    // ------------------------------------------------------------ vectors
    /// <summary>vector&lt;unsigned char&gt;: the record storage of every builder (builder +12).</summary>
    [StructLayout(LayoutKind.Sequential)]
    internal partial struct ByteVector
    {
        /// <summary>
        /// Takes the first 4 bytes, where the native vector keeps its allocator. It keeps _Myfirst
        /// at offset 4 under sequential layout, so removing it or changing its size would move
        /// every pointer away from the native layout.
        /// </summary>
        internal int _Alval;
        /// <summary>
        /// Address of the first byte, held as a 32-bit int. The number of bytes in use is _Mylast -
        /// _Myfirst and the capacity is _Myend - _Myfirst. For example, first 4096, last 4112 and
        /// end 4128 give 16 bytes in use out of 32.
        /// </summary>
        internal int _Myfirst;
        /// <summary>
        /// One past the last byte in use, which is the vector's end(). Appending within capacity
        /// moves only this pointer. _Myfirst &lt;= _Mylast &lt;= _Myend holds, and an empty vector
        /// has _Mylast equal to _Myfirst.
        /// </summary>
        internal int _Mylast;
        /// <summary>
        /// One past the reserved storage. When _Mylast reaches it, the next append reallocates and
        /// all three pointers change, so addresses read earlier, such as a ByteConstIterator's
        /// _Ptr, no longer point into the vector.
        /// </summary>
        internal int _Myend;
    }
    [StructLayout(LayoutKind.Sequential, Size = 16)] [NativeCppClass] internal partial struct SignalBuilderPtrVector { }
    [StructLayout(LayoutKind.Sequential, Size = 16)] [NativeCppClass] internal partial struct ByteVectorStorage { }
    [StructLayout(LayoutKind.Sequential, Size = 16)] [NativeCppClass] internal partial struct DatabasePtrVector { }
    [StructLayout(LayoutKind.Sequential, Size = 16)] [NativeCppClass] internal partial struct NetworkPtrVector { }
    /// <summary>vector of 28-byte records (NativeValue).</summary>
    [StructLayout(LayoutKind.Sequential, Size = 16)] [NativeCppClass] internal partial struct RecordVector { }
    [StructLayout(LayoutKind.Sequential, Size = 16)] [NativeCppClass] internal partial struct UintVector { }
    /// <summary>+4 a UintVector.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 20)] [NativeCppClass] internal partial struct UintVectorHolder { }
    /// <summary>vector&lt;ICOMdbLibObject*&gt;.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 16)] [NativeCppClass] internal partial struct ObjectPointerVector { }
    internal partial struct ObjectPointerIterator { }
    internal partial struct afp { }
    internal partial struct ByteAllocator { }
    internal partial struct RecordAllocator { }
    internal partial struct ByteVectorConstructor { }
    internal partial struct RecordVectorConstructor { }
    internal partial struct NativeHandle { }

    /// <summary>vector&lt;unsigned char&gt;::const_iterator (by value).</summary>
    internal partial struct WideRange
    {
        /// <summary>
        /// The element address as a 32-bit int, which makes the struct exactly as large as the
        /// native iterator it is passed as. Stepping one byte element adds 1 to this value, and the
        /// end of the range is the vector's _Mylast.
        /// </summary>
        internal int _Ptr;
    }
    /// <summary>vector&lt;unsigned char&gt;::const_iterator (by value).</summary>
    internal partial struct ByteConstIterator
    {
        /// <summary>
        /// Address of the current byte. Reading it gives the element, and adding 1 moves to the
        /// next one. It is valid only until the owning ByteVector reallocates, and at end() it
        /// equals _Mylast.
        /// </summary>
        internal int _Ptr;
    }
    /// <summary>vector&lt;PoolObjectRep&gt;::const_iterator (by value).</summary>
    internal partial struct PoolRangeIterator
    {
        /// <summary>
        /// Address of the current element as a 32-bit int, which keeps the by-value struct at the 4
        /// bytes of the native iterator. One step moves it on by the size of one element of that
        /// vector.
        /// </summary>
        internal int _Ptr;
    }
    /// <summary>vector&lt;unsigned int&gt;::const_iterator (by value).</summary>
    internal partial struct UIntConstIterator
    {
        /// <summary>
        /// Address of the current unsigned int. One step adds 4, so starting from _Myfirst at 4096
        /// the third element is at 4104.
        /// </summary>
        internal int _Ptr;
    }
    internal partial struct _Nonscalar_ptr_iterator_tag { }
    internal partial struct forward_iterator_tag { }

    // ------------------------------------------------------------ lists
    [StructLayout(LayoutKind.Sequential, Size = 12)] [NativeCppClass] internal partial struct BufferStorage { }
    /// <summary>list of 32-bit values.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 12)] [NativeCppClass]
    internal partial struct HandleList
    {
        /// <summary>list iterator: the node to insert before (by value).</summary>
        internal partial struct InsertPosition
        {
            /// <summary>
            /// Address of a list node as a 32-bit int. The new element is linked in front of this
            /// node, through the node's prev pointer at +4. Passing the list's head node inserts at
            /// the end, because the head node is end() of the list.
            /// </summary>
            internal int _Ptr;
        }
        /// <summary>list const_iterator of the source range (by value).</summary>
        internal partial struct SourceIterator
        {
            /// <summary>
            /// Address of the current source node. Following node +0 steps forward, and node +8
            /// holds the value that is copied. The range stops at its end node, so a range that
            /// ends at the list's head node copies up to and including the last element.
            /// </summary>
            internal int _Ptr;
        }
    }
    /// <summary>pair&lt;PduBuilder*, HandleList&gt;: +0 key, +4 the list.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 16)] [NativeCppClass] internal partial struct HandleListEntry { }
    internal partial struct ListNodeAllocator { }
    internal partial struct ValueBlockNodeAllocator { }

    // ------------------------------------------------------------ trees (isnil byte offset of the node in brackets)
    [StructLayout(LayoutKind.Sequential, Size = 12)] [NativeCppClass] internal partial struct FrameMap      /* FrameTree [21] */ { internal partial struct const_iterator { } internal partial struct iterator { } }
    [StructLayout(LayoutKind.Sequential, Size = 12)] [NativeCppClass] internal partial struct FlatMapStore    /* RlTree [21] */ { internal partial struct const_iterator { } internal partial struct iterator { } }
    [StructLayout(LayoutKind.Sequential, Size = 12)] [NativeCppClass] internal partial struct NodeIdentStore     /* hp [49] */ { internal partial struct const_iterator { } internal partial struct iterator { } }
    [StructLayout(LayoutKind.Sequential, Size = 12)] [NativeCppClass] internal partial struct ValueBlockMap       /* ValueBlockTree [29] */ { internal partial struct const_iterator { } internal partial struct iterator { } }
    [StructLayout(LayoutKind.Sequential, Size = 12)] [NativeCppClass] internal partial struct StringMap      /* StringTree [21] */ { internal partial struct const_iterator { } internal partial struct iterator { } }
    [StructLayout(LayoutKind.Sequential, Size = 12)] [NativeCppClass] internal partial struct PduBuilderMap      /* PduBuilderTree [29] */ { internal partial struct const_iterator { } internal partial struct iterator { } }
    [StructLayout(LayoutKind.Sequential, Size = 12)] [NativeCppClass] internal partial struct PfSequence      /* QzTree [21] */ { internal partial struct const_iterator { } internal partial struct iterator { } }
    [StructLayout(LayoutKind.Sequential, Size = 12)] [NativeCppClass] internal partial struct IntKeyMap      /* IntTree [21] */ { internal partial struct const_iterator { } internal partial struct iterator { } }
    [StructLayout(LayoutKind.Sequential, Size = 12)] [NativeCppClass] internal partial struct PhSequence      /* RdTree [21] */ { internal partial struct const_iterator { } internal partial struct iterator { } }
    [StructLayout(LayoutKind.Sequential, Size = 12)] [NativeCppClass] internal partial struct PjSequence      /* RoTree [21] */ { internal partial struct const_iterator { } internal partial struct iterator { } }
    [StructLayout(LayoutKind.Sequential, Size = 12)] [NativeCppClass] internal partial struct PkSequence      /* RvTree [21] */ { internal partial struct const_iterator { } internal partial struct iterator { } }
    [StructLayout(LayoutKind.Sequential, Size = 12)] [NativeCppClass] internal partial struct PlSequence      /* RcTree [17] */ { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] [NativeCppClass] internal partial struct UintVectorMap   /* mw [33] */ { internal partial struct const_iterator { } internal partial struct iterator { } }
    [StructLayout(LayoutKind.Sequential, Size = 12)] [NativeCppClass] internal partial struct SignalTree      /* SignalIndexTree [21] */ { internal partial struct const_iterator { } internal partial struct iterator { } }
    [StructLayout(LayoutKind.Sequential, Size = 12)] [NativeCppClass] internal partial struct TreeContainer   /* io [49] */ { internal partial struct const_iterator { } internal partial struct iterator { } }
    [StructLayout(LayoutKind.Sequential, Size = 12)] [NativeCppClass] internal partial struct TreeStore       /* th [33] */ { internal partial struct const_iterator { } internal partial struct iterator { } }
    internal partial struct FileIdentTree { internal partial struct _Node { } }
    internal partial struct FrameTree { internal partial struct _Node { } }
    internal partial struct IntTree { internal partial struct _Node { } }
    internal partial struct ValueBlockTree { internal partial struct _Node { } }
    internal partial struct PduBuilderTree { internal partial struct _Node { } }
    internal partial struct NodeIdentTree { internal partial struct _Node { } }
    internal partial struct QzTree { internal partial struct _Node { } }
    internal partial struct RaTree { internal partial struct _Node { } }
    internal partial struct RcTree { internal partial struct _Node { } }
    internal partial struct RdTree { internal partial struct _Node { } }
    internal partial struct RlTree { internal partial struct _Node { } }
    internal partial struct RoTree { internal partial struct _Node { } }
    internal partial struct RvTree { internal partial struct _Node { } }
    internal partial struct SignalIndexTree { internal partial struct _Node { } }
    internal partial struct StringTree { internal partial struct _Node { } }
    internal partial struct hp { internal partial struct _Node { } }
    internal partial struct io { internal partial struct _Node { } }
    internal partial struct mo { internal partial struct _Node { } }
    internal partial struct mp { internal partial struct _Node { } }
    internal partial struct mw { internal partial struct _Node { } }
    internal partial struct th { internal partial struct _Node { } }
    internal partial struct NativeRefCounterMap { }
    internal partial struct MpAllocator { }
    internal partial struct PduBuilderAllocator { }
    internal partial struct NodeAllocator { }
    internal partial struct QzAllocator { }
    internal partial struct RaAllocator { }
    internal partial struct IntAllocator { }
    internal partial struct RcAllocator { }
    internal partial struct TreeNodeAllocator { }
    internal partial struct ValueAllocator { }

    // ------------------------------------------------------------ node values and element views (pointer-only)
    internal partial struct IdentityHolder { }
    internal partial struct IntHolder { }
    internal partial struct IntRef { }
    internal partial struct LxValue { }
    internal partial struct LyValue { }
    internal partial struct MzValue { }
    internal partial struct NeValue { }
    internal partial struct NodeIdentHolder { }
    internal partial struct PairSlot { }
    internal partial struct QhValue { }
    internal partial struct QoString { }
    internal partial struct ValueBlock { }
    internal partial struct ValueHolder { }
    internal partial struct ValueSlot { }
    internal partial struct ic { }
}
