/*
 * Gives code that keeps pointers in 32-bit ints its native storage: an arena maps memory below 2
 * GiB with mmap and hands out zeroed blocks by size class, and operator new and delete sit on top
 * of it. The vector, list and tree helpers read container objects as int arrays at fixed offsets
 * and take every buffer and node from new, so all their addresses fit in an int. The CString
 * helpers keep a 16-byte CStringData header in front of the characters, count references with
 * interlocked calls and share one nil string. The ATL module teardown and the critical section
 * pool keep process-wide state behind monitor locks. Only blocks from Allocate may go to Free or
 * Reallocate, and a list or tree needs its head node before it is cleared or tidied.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;
using ATL;
using std;

// COMdbLib's own native plumbing: operator new/delete on the low-memory arena, the vector/list/tree
// functions of its STL instances, ATL CString data handling and the critical section pool.
// All layouts are the 32-bit ones (pointers kept in int).
internal unsafe partial class Module1
{
    // =====================================================================================================
    // Native memory (DESIGN.md "Native memory"): every native allocation comes from one arena below 2 GiB,
    // so that a pointer survives the round trip through an int.
    // =====================================================================================================

    /// <summary>The low-memory arena: chunks mapped below 0x80000000, carved into size classes with free lists.</summary>
    internal static class LowMemoryArena
    {
        /// <summary>
        /// Protection and flag bits passed to the libc mmap call, with their Linux values.
        /// </summary>
        private const int PROT_READ = 0x1;
        private const int PROT_WRITE = 0x2;
        private const int MAP_PRIVATE = 0x02;
        private const int MAP_ANONYMOUS = 0x20;
        private const int MAP_32BIT = 0x40;
        private const int MAP_NORESERVE = 0x4000;
        private const int MAP_FIXED_NOREPLACE = 0x100000;
        private const long ChunkSize = 0x10000000;     // 256 MiB, reserved only (MAP_NORESERVE)
        /// <summary>
        /// First address tried on the non-x64 path; later tries move up by the chunk length each
        /// time.
        /// </summary>
        private const long FirstHint = 0x10000000;
        private const long Limit = 0x80000000;         // everything must stay below 2 GiB
        /// <summary>
        /// Every block capacity is a multiple of 16 and chunks start page-aligned, so block starts
        /// are 16-aligned and the pointer handed out, 8 bytes in, is 8-byte aligned.
        /// </summary>
        private const int HeaderSize = 8;               // +0 size class, +4 requested size (next free block while free)
        private const int SmallClassCount = 64;         // classes 1..64: 16..1024 bytes in steps of 16
        /// <summary>
        /// Largest request accepted; it stays positive when stored in the header's int at +4, and
        /// size plus header cannot overflow.
        /// </summary>
        private const uint MaxRequest = 0x7FFFFF00u;

        [DllImport("libc.so.6", SetLastError = true)]
        private static extern IntPtr mmap(IntPtr addr, UIntPtr length, int prot, int flags, int fd, IntPtr offset);

        [DllImport("libc.so.6", SetLastError = true)]
        private static extern int munmap(IntPtr addr, UIntPtr length);

        private static readonly object s_Lock = new object();
        /// <summary>
        /// Heads of the per-class free lists, as int addresses indexed by size class, 0 when empty.
        /// The largest request maps to class 85, inside the 96 entries. A free block keeps the next
        /// block's address in its header word at +4.
        /// </summary>
        private static readonly int[] s_FreeLists = new int[SmallClassCount + 32];
        /// <summary>
        /// Bump region of the current chunk. Mapping a new chunk replaces both values, and the
        /// unused tail of the old chunk is not revisited.
        /// </summary>
        private static long s_Next;
        private static long s_End;
        /// <summary>
        /// Only read on the non-x64 path of MapChunk.
        /// </summary>
        private static long s_NextHint = FirstHint;

        /// <summary>
        /// Small totals round up to 16 bytes, larger ones to a power of two. For example, size 100
        /// gives total 108 and class (108+15)&gt;&gt;4 = 7 (112 bytes). Size 1016 gives total 1024
        /// and class 64. Size 1017 gives total 1025, shift 11 (2048 ≥ 1025) and class 65.
        /// </summary>
        private static int GetSizeClass(uint size)
        {
            long total = (long)size + HeaderSize;
            if (total <= SmallClassCount * 16)
            {
                return (int)((total + 15) >> 4);
            }
            int shift = 11;
            while ((1L << shift) < total)
            {
                shift++;
            }
            return SmallClassCount + shift - 10;
        }

        /// <summary>
        /// Inverse of GetSizeClass: class 7 gives 112 bytes, class 65 gives 1 &lt;&lt; 11 = 2048,
        /// class 66 gives 4096.
        /// </summary>
        private static long GetClassCapacity(int sizeClass)
        {
            if (sizeClass <= SmallClassCount)
            {
                return (long)sizeClass << 4;
            }
            return 1L << (sizeClass - SmallClassCount + 10);
        }

        /// <summary>Maps one more chunk of at least <paramref name="length"/> bytes below 2 GiB.</summary>
        private static bool MapChunk(long length)
        {
            // ChunkSize is a power of two, so masking rounds up to a multiple of 256 MiB. A
            // 2048-byte request maps a whole 0x10000000-byte chunk.
            length = (length + ChunkSize - 1) & ~(ChunkSize - 1);
            int flags = MAP_PRIVATE | MAP_ANONYMOUS | MAP_NORESERVE;
            IntPtr failed = new IntPtr(-1);
            // On x64, MAP_32BIT lets the kernel pick a low address. The end is still checked
            // against the 2 GiB limit, and a mapping that crosses it is undone.
            if (RuntimeInformation.ProcessArchitecture == Architecture.X64)
            {
                IntPtr block = mmap(IntPtr.Zero, (UIntPtr)(ulong)length, PROT_READ | PROT_WRITE, flags | MAP_32BIT, -1, IntPtr.Zero);
                if (block == failed)
                {
                    return false;
                }
                if ((long)block + length > Limit)
                {
                    munmap(block, (UIntPtr)(ulong)length);
                    return false;
                }
                s_Next = (long)block;
                s_End = (long)block + length;
                return true;
            }
            // Elsewhere, fixed hints are probed with MAP_FIXED_NOREPLACE, which fails instead of
            // replacing an existing mapping. The hint advances before each attempt, so a failed
            // address is never tried again, and the loop stops once the next chunk would cross 2
            // GiB.
            while (s_NextHint + length <= Limit)
            {
                long hint = s_NextHint;
                s_NextHint += length;
                IntPtr block = mmap(new IntPtr(hint), (UIntPtr)(ulong)length, PROT_READ | PROT_WRITE, flags | MAP_FIXED_NOREPLACE, -1, IntPtr.Zero);
                if (block == failed)
                {
                    continue;
                }
                // A mapping at another address is still accepted if it lies wholly below the
                // limit. Address 0 is rejected because callers read 0 as null.
                if ((long)block == 0 || (long)block + length > Limit)
                {
                    munmap(block, (UIntPtr)(ulong)length);
                    continue;
                }
                s_Next = (long)block;
                s_End = (long)block + length;
                return true;
            }
            return false;
        }

        /// <summary>Allocates <paramref name="size"/> zeroed bytes (8-byte aligned); null if the arena is exhausted.</summary>
        internal static void* Allocate(uint size)
        {
            // Oversized requests return null without taking the lock or mapping anything.
            if (size > MaxRequest)
            {
                return null;
            }
            int sizeClass = GetSizeClass(size);
            long capacity = GetClassCapacity(sizeClass);
            long block;
            lock (s_Lock)
            {
                // A freed block of the same class is reused first. It is popped by following the
                // link in its +4 word, and its payload is zeroed again, because fresh anonymous
                // mappings are already zero but reused blocks are not.
                block = s_FreeLists[sizeClass];
                if (block != 0)
                {
                    s_FreeLists[sizeClass] = *(int*)(block + 4);
                    ZeroBytes((byte*)block + HeaderSize, capacity - HeaderSize);
                }
                else
                {
                    // When the bump region is too short, MapChunk maps a new chunk of at least
                    // this class's capacity; if that fails, null is returned under the lock with
                    // nothing changed.
                    if (s_Next + capacity > s_End && !MapChunk(capacity))
                    {
                        return null;
                    }
                    // After either branch the header is rewritten: +0 gets the class that Free and
                    // Reallocate read back, and +4 gets the requested size, which overwrites any
                    // free-list link.
                    block = s_Next;
                    s_Next += capacity;
                }
                *(int*)block = sizeClass;
                *(int*)(block + 4) = (int)size;
            }
            // Callers see only the payload after the 8-byte header.
            return (byte*)block + HeaderSize;
        }

        /// <summary>Returns a block to its size class; null is ignored.</summary>
        internal static void Free(void* memory)
        {
            if (memory == null)
            {
                return;
            }
            // The header sits 8 bytes before the pointer Allocate returned.
            byte* block = (byte*)memory - HeaderSize;
            lock (s_Lock)
            {
                // The block goes to the front of its class list and is not zeroed or unmapped. Its
                // requested-size word becomes the link, and the next Allocate of that class reuses
                // it first.
                int sizeClass = *(int*)block;
                *(int*)(block + 4) = s_FreeLists[sizeClass];
                s_FreeLists[sizeClass] = (int)block;
            }
        }

        /// <summary>Changes the size of a block, keeping its contents; bytes beyond the old size are zero.</summary>
        internal static void* Reallocate(void* memory, uint size)
        {
            // A null block behaves like a fresh allocation.
            if (memory == null)
            {
                return Allocate(size);
            }
            byte* block = (byte*)memory - HeaderSize;
            uint oldSize = (uint)(*(int*)(block + 4));
            // The block stays in place while size plus header fits its class capacity, for
            // shrinking as well as growing. A 100-byte block (class 7, 112 bytes) can grow to 104
            // in place; 105 needs 113 bytes and moves.
            if (size <= MaxRequest && (long)size + HeaderSize <= GetClassCapacity(*(int*)block))
            {
                if (size > oldSize)
                {
                    // Bytes past the old size are cleared because an in-place shrink leaves old
                    // data there. For example, shrinking 100 to 50 and then growing to 80 must not
                    // bring back bytes 50..79.
                    ZeroBytes((byte*)memory + oldSize, size - oldSize);
                }
                *(int*)(block + 4) = (int)size;
                return memory;
            }
            // Moving allocates first, copies the smaller of the two sizes, then frees the old
            // block. If allocation fails, null is returned and the old block stays valid.
            void* newMemory = Allocate(size);
            if (newMemory == null)
            {
                return null;
            }
            Buffer.MemoryCopy(memory, newMemory, size, oldSize < size ? oldSize : size);
            Free(memory);
            return newMemory;
        }

        /// <summary>
        /// Clears eight bytes at a time, then the 0..7 bytes left.
        /// </summary>
        private static void ZeroBytes(byte* start, long count)
        {
            while (count >= 8)
            {
                *(long*)start = 0;
                start += 8;
                count -= 8;
            }
            while (count > 0)
            {
                *start = 0;
                start++;
                count--;
            }
        }
    }

    /// <summary>operator new: arena memory (zeroed); throws on exhaustion like std::bad_alloc.</summary>
    internal static void* @new(uint count)
    {
        // Turns the arena's null into OutOfMemoryException, so callers of new never get null and
        // always get zeroed memory.
        void* memory = LowMemoryArena.Allocate(count);
        if (memory == null)
        {
            throw new OutOfMemoryException("bad allocation");
        }
        return memory;
    }

    /// <summary>operator delete.</summary>
    internal static void delete(void* memory)
    {
        LowMemoryArena.Free(memory);
    }

    /// <summary>operator delete for a pointer kept in an integer.</summary>
    internal static void delete(long memory)
    {
        // Same as the pointer overload, for an address held in an integer.
        LowMemoryArena.Free((void*)memory);
    }

    // =====================================================================================================
    // vector
    // =====================================================================================================

    /// <summary>vector::_Xlen of vector&lt;NativeValue&gt;.</summary>
    internal static void ThrowVectorTooLong()
    {
        // Both length errors throw the same exception with the same message.
        throw new ArgumentOutOfRangeException("_Count", "vector<T> too long");
    }

    /// <summary>vector::_Xlen of vector&lt;unsigned int&gt;.</summary>
    internal static void ThrowUintVectorTooLong()
    {
        throw new ArgumentOutOfRangeException("_Count", "vector<T> too long");
    }

    /// <summary>vector::reserve for elements of <paramref name="elementSize"/> bytes (trivially copyable).</summary>
    private static void ReserveVector(int* vector, uint count, uint elementSize)
    {
        // The vector is read as ints: [1] first, [2] last and [3] end, all byte addresses, with
        // [0] left alone. The guard keeps count times elementSize within int.MaxValue; for 4-byte
        // elements, counts above 536870911 throw.
        if ((uint)int.MaxValue / elementSize < count)
        {
            ThrowVectorTooLong();
        }
        int first = vector[1];
        // A vector with no storage (first 0) counts as capacity 0, and a count at or below the
        // capacity changes nothing.
        uint capacity = first == 0 ? 0u : (uint)(vector[3] - first) / elementSize;
        if (capacity < count)
        {
            uint used = first == 0 ? 0u : (uint)(vector[2] - first);
            // Exactly count elements are allocated before the old storage is freed, so the used
            // bytes can be copied across.
            int storage = (int)@new(count * elementSize);
            if (used > 0)
            {
                memmove_s((void*)storage, count * elementSize, (void*)first, used);
            }
            if (first != 0)
            {
                delete((void*)first);
            }
            // last keeps its byte distance from first, and end marks the new capacity.
            vector[1] = storage;
            vector[2] = storage + (int)used;
            vector[3] = storage + (int)(count * elementSize);
        }
    }

    /// <summary>vector::resize(_Newsize, _Val): grows by half (or to the new size) and fills the new elements with the value.</summary>
    private static void ResizeVector(int* vector, uint newSize, uint elementSize, int value)
    {
        int first = vector[1];
        // Sizes are element counts; byte distances are divided by elementSize.
        uint size = first == 0 ? 0u : (uint)(vector[2] - first) / elementSize;
        if (size < newSize)
        {
            uint capacity = first == 0 ? 0u : (uint)(vector[3] - first) / elementSize;
            uint maxSize = (uint)int.MaxValue / elementSize;
            // newSize is above size here, so this throws exactly when newSize is above maxSize.
            if (maxSize - size < newSize - size)
            {
                ThrowVectorTooLong();
            }
            if (capacity < newSize)
            {
                // Capacity grows by half, or straight to newSize if that is larger. Capacity 10
                // with newSize 11 reserves 15, and with newSize 40 reserves 40. If growing by half
                // would pass maxSize, newCapacity starts at 0 and newSize is used.
                uint newCapacity = (maxSize - capacity / 2 < capacity) ? 0u : capacity + capacity / 2;
                if (newCapacity < newSize)
                {
                    newCapacity = newSize;
                }
                ReserveVector(vector, newCapacity, elementSize);
            }
            // last is read again after reserving because the storage may have moved. The new
            // elements run from the old last to end.
            byte* last = (byte*)vector[2];
            byte* end = last + (newSize - size) * elementSize;
            // One-byte elements get the low byte of value. Any other size is filled one 4-byte
            // word at a time; the callers here pass 1 or 4.
            if (elementSize == 1)
            {
                for (byte* element = last; element < end; element++)
                {
                    *element = (byte)value;
                }
            }
            else
            {
                for (byte* element = last; element < end; element += 4)
                {
                    *(int*)element = value;
                }
            }
            vector[2] = (int)end;
        }
        else if (newSize < size)
        {
            // Shrinking only moves last. Storage and capacity are kept, and nothing is destroyed
            // because the elements are trivially destructible.
            vector[2] = vector[1] + (int)(newSize * elementSize);
        }
    }

    /// <summary>vector&lt;unsigned char&gt;::reserve of a builder's record storage.</summary>
    internal static void ReserveByteVector(ByteVector* _This, uint _Count)
    {
        // Each of these wrappers passes its vector to the int layout of ReserveVector or
        // ResizeVector, with 1-byte elements.
        ReserveVector((int*)_This, _Count, 1u);
    }

    /// <summary>vector&lt;unsigned char&gt;::resize of a builder's record storage.</summary>
    internal static void ResizeByteVector(ByteVector* _This, uint _Newsize, byte _Val)
    {
        ResizeVector((int*)_This, _Newsize, 1u, _Val);
    }

    /// <summary>vector&lt;unsigned char&gt;::reserve (XCP timestamp and sub-frame builders).</summary>
    internal static void ReserveBytes(ByteVector* _This, uint _Count)
    {
        ReserveVector((int*)_This, _Count, 1u);
    }

    /// <summary>vector&lt;unsigned char&gt;::resize (XCP timestamp and sub-frame builders).</summary>
    internal static void ResizeBytes(ByteVector* _This, uint _Newsize, byte _Val)
    {
        ResizeVector((int*)_This, _Newsize, 1u, _Val);
    }

    /// <summary>vector&lt;unsigned char&gt;::reserve (the other builder instance).</summary>
    internal static void ReserveRecordBuffer(ByteVector* _This, uint _Count)
    {
        ReserveVector((int*)_This, _Count, 1u);
    }

    /// <summary>vector&lt;unsigned char&gt;::resize (the other builder instance).</summary>
    internal static void ResizeRecordBuffer(ByteVector* _This, uint _Newsize, byte _Val)
    {
        ResizeVector((int*)_This, _Newsize, 1u, _Val);
    }

    /// <summary>vector&lt;ICOMdbLibObject*&gt;::resize.</summary>
    internal static void ResizeObjectVector(ObjectPointerVector* _This, uint _Newsize, int _Val)
    {
        // Pointer elements are 4-byte ints, and every new slot gets the pointer value _Val.
        ResizeVector((int*)_This, _Newsize, 4u, _Val);
    }

    /// <summary>allocator&lt;NativeValue&gt;::allocate: storage for <paramref name="_Count"/> 28-byte records.</summary>
    internal static NativeValue* AllocateNativeValues(RecordAllocator* _This, uint _Count)
    {
        // 153391689 * 28 = 4294967292 is the largest record count whose byte size fits in a uint.
        // Counts whose byte size passes the arena's limit still fail, through the
        // OutOfMemoryException of new.
        if (153391689u < _Count)
        {
            ThrowVectorTooLong();
        }
        return (NativeValue*)@new(_Count * 28);
    }

    /// <summary>vector&lt;unsigned char&gt; copy constructor.</summary>
    internal static void CopyConstructByteVector(ByteVectorStorage* _Ptr, ByteVectorStorage* _Val)
    {
        // The source's byte count is last minus first. The target's three pointers are cleared
        // first, so an empty source leaves an empty vector with no allocation.
        int first = *(int*)((byte*)_Val + 4);
        uint count = first == 0 ? 0u : (uint)(*(int*)((byte*)_Val + 8) - first);
        *(int*)((byte*)_Ptr + 4) = 0;
        *(int*)((byte*)_Ptr + 8) = 0;
        *(int*)((byte*)_Ptr + 12) = 0;
        if (count == 0)
        {
            return;
        }
        // Exactly count bytes are allocated, and end is set to storage + count. last starts at
        // storage and becomes whatever address the copy returns.
        int storage = (int)@new(count);
        *(int*)((byte*)_Ptr + 4) = storage;
        *(int*)((byte*)_Ptr + 8) = storage;
        *(int*)((byte*)_Ptr + 12) = storage + (int)count;
        ByteConstIterator begin = default(ByteConstIterator);
        ByteConstIterator end = default(ByteConstIterator);
        begin._Ptr = first;
        end._Ptr = first + (int)count;
        *(int*)((byte*)_Ptr + 8) = (int)CopyBytesToBuffer(_Ptr, begin, end, (byte*)storage);
    }

    /// <summary>vector&lt;NativeValue&gt; copy constructor.</summary>
    internal static void CopyConstructNativeValueVector(RecordVector* _Ptr, RecordVector* _Val)
    {
        int first = *(int*)((byte*)_Val + 4);
        // The count is in 28-byte records. Only when AllocateRecords reports success are the
        // records copy-constructed one by one, with last then set past the final one.
        uint count = first == 0 ? 0u : (uint)(*(int*)((byte*)_Val + 8) - first) / 28;
        if (AllocateRecords(_Ptr, count))
        {
            NativeValue* target = (NativeValue*)(*(int*)((byte*)_Ptr + 4));
            for (NativeValue* source = (NativeValue*)first; source != (NativeValue*)(first + (int)count * 28); source = (NativeValue*)((byte*)source + 28))
            {
                // Each copy shares or copies the record's three strings and copies its 16 value
                // bytes.
                CopyConstructNativeValue(target, source);
                target = (NativeValue*)((byte*)target + 28);
            }
            *(int*)((byte*)_Ptr + 8) = (int)target;
        }
    }

    /// <summary>_Uninitialized_copy of a vector&lt;unsigned char&gt; const_iterator range into bytes.</summary>
    internal static byte* CopyWideRangeUninitialized(WideRange _First, WideRange _Last, byte* _Dest, DataManagement.RangeSource* _Al)
    {
        // Copies byte by byte from _First up to _Last and returns the address just past the last
        // byte written.
        for (; _First._Ptr != _Last._Ptr; _First._Ptr++)
        {
            *_Dest = *(byte*)_First._Ptr;
            _Dest++;
        }
        return _Dest;
    }

    /// <summary>_Uninitialized_copy of a vector&lt;unsigned char&gt; const_iterator range into bytes.</summary>
    internal static byte* CopyByteRangeUninitialized(ByteConstIterator _First, ByteConstIterator _Last, byte* _Dest, ByteAllocator* _Al)
    {
        for (; _First._Ptr != _Last._Ptr; _First._Ptr++)
        {
            *_Dest = *(byte*)_First._Ptr;
            _Dest++;
        }
        return _Dest;
    }

    /// <summary>_Uninitialized_copy of a vector&lt;PoolObjectRep&gt; const_iterator range.</summary>
    internal static InternalStorage.PoolObjectRep* CopyPoolObjectRepRangeUninitialized(PoolRangeIterator _First, PoolRangeIterator _Last, InternalStorage.PoolObjectRep* _Dest, DataManagement.PoolRangeSource* _Al)
    {
        // Elements are 4 bytes, copied as ints, with the source iterator stepping by 4. The three
        // copies below work the same way for their element types.
        for (; _First._Ptr != _Last._Ptr; _First._Ptr += 4)
        {
            *(int*)_Dest = *(int*)_First._Ptr;
            _Dest = (InternalStorage.PoolObjectRep*)((byte*)_Dest + 4);
        }
        return _Dest;
    }

    /// <summary>_Uninitialized_copy of a vector&lt;unsigned int&gt; const_iterator range.</summary>
    internal static uint* CopyUIntRangeUninitialized(UIntConstIterator _First, UIntConstIterator _Last, uint* _Dest, ReferenceWrapper* _Al)
    {
        for (; _First._Ptr != _Last._Ptr; _First._Ptr += 4)
        {
            *(int*)_Dest = *(int*)_First._Ptr;
            _Dest = (uint*)((byte*)_Dest + 4);
        }
        return _Dest;
    }

    /// <summary>_Uninitialized_copy of a vector&lt;IDatabase*&gt; const_iterator range.</summary>
    internal static ComBridge.IDatabase** CopyDatabaseRangeUninitialized(DatabasePtrConstIterator _First, DatabasePtrConstIterator _Last, ComBridge.IDatabase** _Dest, BufferHolder* _Al)
    {
        for (; _First._Ptr != _Last._Ptr; _First._Ptr += 4)
        {
            *(int*)_Dest = *(int*)_First._Ptr;
            _Dest = (ComBridge.IDatabase**)((byte*)_Dest + 4);
        }
        return _Dest;
    }

    /// <summary>_Uninitialized_copy of a vector&lt;IDBNetwork*&gt; const_iterator range.</summary>
    internal static ComBridge.IDBNetwork** CopyNetworkRangeUninitialized(NetworkPtrConstIterator _First, NetworkPtrConstIterator _Last, ComBridge.IDBNetwork** _Dest, MemoryBlock* _Al)
    {
        for (; _First._Ptr != _Last._Ptr; _First._Ptr += 4)
        {
            *(int*)_Dest = *(int*)_First._Ptr;
            _Dest = (ComBridge.IDBNetwork**)((byte*)_Dest + 4);
        }
        return _Dest;
    }

    /// <summary>vector::_Tidy: frees the storage of a vector of trivially destructible elements.</summary>
    private static void TidyVector(int* vector)
    {
        // Frees the storage and clears all three pointers, so a later reserve or resize starts
        // from an empty vector. No element destructors run.
        if (vector[1] != 0)
        {
            delete((void*)vector[1]);
        }
        vector[1] = 0;
        vector[2] = 0;
        vector[3] = 0;
    }

    internal static void TidyByteBuffer(ByteBuffer* _This)
    {
        // These four wrappers give TidyVector their vector read as the int layout.
        TidyVector((int*)_This);
    }

    internal static void TidyNamedBuffer(NamedBuffer* _This)
    {
        TidyVector((int*)_This);
    }

    internal static void TidyTextBuffer(TextBuffer* _This)
    {
        TidyVector((int*)_This);
    }

    internal static void TidyValueBuffer(ValueBuffer* _This)
    {
        TidyVector((int*)_This);
    }

    /// <summary>_Destroy_range of {int, CString} elements (8 bytes each).</summary>
    internal static void DestroyElementRange(StringRef* _First, StringRef* _Last, NativeRecord* _Al, _Nonscalar_ptr_iterator_tag __formal)
    {
        // Each 8-byte element holds at +4 a CString character pointer. Its CStringData header is
        // 16 bytes before it, and one reference to it is released per element.
        for (; _First != _Last; _First = (StringRef*)((byte*)_First + 8))
        {
            ReleaseStringData((CStringData*)(*(int*)((byte*)_First + 4) - 16));
        }
    }

    // =====================================================================================================
    // list (+4 head node, +8 size; node +0 next, +4 prev, +8 value)
    // =====================================================================================================

    /// <summary>list::_Buyheadnode: a 12-byte node linked to itself.</summary>
    private static void* BuyListHeadNode()
    {
        // next and prev point to the node itself, which is an empty circular list. The value slot
        // at +8 is zero from the arena.
        int node = (int)@new(12u);
        *(int*)node = node;
        *(int*)(node + 4) = node;
        return (void*)node;
    }

    /// <summary>list::clear of 32-bit values.</summary>
    private static void ClearList(int* list)
    {
        // The head is reset to an empty list and the size to 0 before any node is freed. The loop
        // then walks the old chain from the first node by next links until it comes back to the
        // head. The 32-bit values need no destruction.
        int head = list[1];
        int node = *(int*)head;
        *(int*)head = head;
        *(int*)(head + 4) = head;
        list[2] = 0;
        while (node != head)
        {
            int next = *(int*)node;
            delete((void*)node);
            node = next;
        }
    }

    /// <summary>list::_Tidy: clear, then free the head node.</summary>
    private static void TidyList(int* list)
    {
        // A list without a head node (0) only has its fields reset.
        if (list[1] != 0)
        {
            ClearList(list);
            delete((void*)list[1]);
        }
        list[1] = 0;
        list[2] = 0;
    }

    internal static void* BuyHandleListHead(HandleList* _This)
    {
        // These four wrappers return a new empty head without storing it in _This.
        return BuyListHeadNode();
    }

    internal static void* BuyNodeBufferHead(NodeBuffer* _This)
    {
        return BuyListHeadNode();
    }

    internal static void* BuyNodeHeaderHead(NodeHeader* _This)
    {
        return BuyListHeadNode();
    }

    internal static void* BuyDatabasePtrListHead(DatabasePtrList* _This)
    {
        return BuyListHeadNode();
    }

    internal static void TidyHandleList(HandleList* _This)
    {
        TidyList((int*)_This);
    }

    internal static void TidyNodeBuffer(NodeBuffer* _This)
    {
        TidyList((int*)_This);
    }

    internal static void TidyNodeHeader(NodeHeader* _This)
    {
        TidyList((int*)_This);
    }

    internal static void TidyDatabasePtrList(DatabasePtrList* _This)
    {
        TidyList((int*)_This);
    }

    internal static void ClearBufferStorage(BufferStorage* _This)
    {
        // Removes every node but keeps the head node, unlike TidyList.
        ClearList((int*)_This);
    }

    /// <summary>list::_Insert(_Where, _First, _Last, forward_iterator_tag): copies the values of a list range before _Where.</summary>
    internal static void InsertRangeWithTag(HandleList* list, HandleList.InsertPosition _Where, HandleList.SourceIterator _First, HandleList.SourceIterator _Last, forward_iterator_tag __formal)
    {
        // Each source node, from _First up to _Last, gets a new 12-byte node spliced in just
        // before where, and the list size at +8 goes up by one. Because every node goes before the
        // same position, order is kept: inserting A, B before W in X, W gives X, A, B, W. An empty
        // range changes nothing.
        int where = _Where._Ptr;
        for (int source = _First._Ptr; source != _Last._Ptr; source = *(int*)source)
        {
            int node = (int)@new(12u);
            int previous = *(int*)(where + 4);
            *(int*)node = where;
            *(int*)(node + 4) = previous;
            *(int*)(node + 8) = *(int*)(source + 8);
            *(int*)(where + 4) = node;
            *(int*)previous = node;
            *(int*)((byte*)list + 8) = *(int*)((byte*)list + 8) + 1;
        }
    }

    // =====================================================================================================
    // tree (+4 head node, +8 size; node +0 left, +4 parent, +8 right, +12 value; the head is the nil node)
    // =====================================================================================================

    private static bool IsNilNode(int node, int isNilOffset)
    {
        // Offset of the isnil byte, which differs by node layout. It is 12 link bytes plus the
        // value size plus one colour byte: 21 means an 8-byte value, 49 a 36-byte one.
        return *(sbyte*)(node + isNilOffset) != 0;
    }

    /// <summary>_Tree const_iterator::_Inc: the in-order successor; end() stays end().</summary>
    private static void StepTreeIteratorForward(int* iterator, int isNilOffset)
    {
        // end() stays end(). With a right subtree, the successor is that subtree's leftmost node.
        // Otherwise the loop climbs while the node is its parent's right child and stops at the
        // parent, which after the rightmost node is the head, that is end().
        int node = *iterator;
        if (IsNilNode(node, isNilOffset))
        {
            return;
        }
        int right = *(int*)(node + 8);
        if (!IsNilNode(right, isNilOffset))
        {
            node = right;
            while (!IsNilNode(*(int*)node, isNilOffset))
            {
                node = *(int*)node;
            }
        }
        else
        {
            int parent;
            while (!IsNilNode(parent = *(int*)(node + 4), isNilOffset) && node == *(int*)(parent + 8))
            {
                node = parent;
            }
            node = parent;
        }
        *iterator = node;
    }

    /// <summary>_Tree const_iterator::_Dec: the in-order predecessor; end() moves to the rightmost node.</summary>
    private static void StepTreeIteratorBackward(int* iterator, int isNilOffset)
    {
        // From end(), the head's right link gives the rightmost node; in an empty tree that link
        // is the head itself. With a left subtree, the predecessor is that subtree's rightmost
        // node. Otherwise the loop climbs while the node is a left child and takes the parent, so
        // begin() steps back to the head.
        int node = *iterator;
        if (IsNilNode(node, isNilOffset))
        {
            node = *(int*)(node + 8);
        }
        else if (!IsNilNode(*(int*)node, isNilOffset))
        {
            node = *(int*)node;
            while (!IsNilNode(*(int*)(node + 8), isNilOffset))
            {
                node = *(int*)(node + 8);
            }
        }
        else
        {
            int parent;
            while (!IsNilNode(parent = *(int*)(node + 4), isNilOffset) && node == *(int*)parent)
            {
                node = parent;
            }
            if (!IsNilNode(node, isNilOffset))
            {
                node = parent;
            }
        }
        *iterator = node;
    }

    /// <summary>_Tree::_Buyheadnode: a nil node of <paramref name="nodeSize"/> bytes linked to itself (black, isnil).</summary>
    private static int BuyTreeHeadNode(uint nodeSize, int colorOffset)
    {
        // Left, parent and right all point to the node itself. The colour byte and the isnil byte
        // after it are set to 1, and the rest is zero from the arena. For 48-byte nodes the colour
        // is at 44 and isnil at 45, the offset the iterators of that tree use.
        int node = (int)@new(nodeSize);
        *(int*)node = node;
        *(int*)(node + 4) = node;
        *(int*)(node + 8) = node;
        *(sbyte*)(node + colorOffset) = 1;
        *(sbyte*)(node + colorOffset + 1) = 1;
        return node;
    }

    /// <summary>_Tree::_Tidy after the nodes are erased: frees the head node.</summary>
    private static void FreeTreeHead(int* tree)
    {
        // Must run after the nodes are erased: it frees only the head and clears the head pointer
        // and size.
        delete((void*)tree[1]);
        tree[1] = 0;
        tree[2] = 0;
    }

    /// <summary>
    /// Each tree passes its own isnil offset: 21 for 8-byte values, 29 for 16, 33 for 20, 45 for 32
    /// and 49 for 36.
    /// </summary>
    internal static void IncrementFrameMapConstIterator(FrameMap.const_iterator* position) => StepTreeIteratorForward((int*)position, 21);
    internal static void DecrementFrameMapConstIterator(FrameMap.const_iterator* position) => StepTreeIteratorBackward((int*)position, 21);
    internal static void IncrementIntKeyMapConstIterator(IntKeyMap.const_iterator* position) => StepTreeIteratorForward((int*)position, 21);
    internal static void DecrementIntKeyMapConstIterator(IntKeyMap.const_iterator* position) => StepTreeIteratorBackward((int*)position, 21);
    internal static void IncrementSignalTreeConstIterator(SignalTree.const_iterator* position) => StepTreeIteratorForward((int*)position, 21);
    internal static void IncrementStringMapConstIterator(StringMap.const_iterator* position) => StepTreeIteratorForward((int*)position, 21);
    internal static void IncrementPduBuilderMapConstIterator(PduBuilderMap.const_iterator* position) => StepTreeIteratorForward((int*)position, 29);
    internal static void DecrementPduBuilderMapConstIterator(PduBuilderMap.const_iterator* position) => StepTreeIteratorBackward((int*)position, 29);
    internal static void IncrementPfConstIterator(PfSequence.const_iterator* position) => StepTreeIteratorForward((int*)position, 21);
    internal static void IncrementPhConstIterator(PhSequence.const_iterator* position) => StepTreeIteratorForward((int*)position, 21);
    internal static void IncrementFlatMapStoreConstIterator(FlatMapStore.const_iterator* position) => StepTreeIteratorForward((int*)position, 21);
    internal static void IncrementPjConstIterator(PjSequence.const_iterator* position) => StepTreeIteratorForward((int*)position, 21);
    internal static void IncrementPkConstIterator(PkSequence.const_iterator* position) => StepTreeIteratorForward((int*)position, 21);
    internal static void IncrementTreeMapConstIterator(PkSequence.const_iterator* iterator) => StepTreeIteratorForward((int*)iterator, 21);
    internal static void IncrementTreeStoreConstIterator(TreeStore.const_iterator* iterator) => StepTreeIteratorForward((int*)iterator, 33);
    internal static void DecrementTreeStoreConstIterator(TreeStore.const_iterator* iterator) => StepTreeIteratorBackward((int*)iterator, 33);
    internal static void IncrementValueBlockMapConstIterator(ValueBlockMap.const_iterator* iterator) => StepTreeIteratorForward((int*)iterator, 29);
    internal static void IncrementFileIdentTreeConstIterator(FileIdentContainer.const_iterator* iterator) => StepTreeIteratorForward((int*)iterator, 45);
    internal static void IncrementNodeIdentTreeConstIterator(NodeIdentContainer.const_iterator* iterator) => StepTreeIteratorForward((int*)iterator, 49);
    internal static void IncrementFileIdentEntryConstIterator(FileIdentEntryContainer.const_iterator* _This) => StepTreeIteratorForward((int*)_This, 45);
    internal static void IncrementHeldFileIdentConstIterator(HeldFileIdentContainer.const_iterator* _This) => StepTreeIteratorForward((int*)_This, 45);
    internal static void DecrementHeldFileIdentConstIterator(HeldFileIdentContainer.const_iterator* _This) => StepTreeIteratorBackward((int*)_This, 45);
    internal static void IncrementNodeIdentStoreConstIterator(NodeIdentStore.const_iterator* _This) => StepTreeIteratorForward((int*)_This, 49);
    internal static void IncrementTreeContainerConstIterator(TreeContainer.const_iterator* _This) => StepTreeIteratorForward((int*)_This, 49);
    internal static void DecrementTreeContainerConstIterator(TreeContainer.const_iterator* _This) => StepTreeIteratorBackward((int*)_This, 49);
    internal static void IncrementUintVectorMapConstIterator(UintVectorMap.const_iterator* _This) => StepTreeIteratorForward((int*)_This, 33);
    internal static void DecrementUintVectorMapConstIterator(UintVectorMap.const_iterator* _This) => StepTreeIteratorBackward((int*)_This, 33);

    /// <summary>Tree of FileIdent values (48-byte nodes, isnil at +45): constructor.</summary>
    internal static void InitializeHeldFileIdentContainer(HeldFileIdentContainer* _This)
    {
        *(int*)((byte*)_This + 4) = BuyTreeHeadNode(48u, 44);
        *(int*)((byte*)_This + 8) = 0;
    }

    /// <summary>Tree of FileIdent values (48-byte nodes): destructor.</summary>
    internal static void TidyHeldFileIdentContainer(HeldFileIdentContainer* _This)
    {
        // Erasing starts at the root, which is the head's parent link at +4. The head is freed
        // only afterwards, because the subtree walk ends at nil links that point to it.
        int head = *(int*)((byte*)_This + 4);
        FreeHeldFileIdentSubtree(_This, (HeldFileIdentTree._Node*)(*(int*)(head + 4)));
        FreeTreeHead((int*)_This);
    }

    /// <summary>Tree of 36-byte values (52-byte nodes, isnil at +49): constructor.</summary>
    internal static void InitializeTreeContainer(TreeContainer* _This)
    {
        *(int*)((byte*)_This + 4) = BuyTreeHeadNode(52u, 48);
        *(int*)((byte*)_This + 8) = 0;
    }

    /// <summary>Tree of 36-byte values (52-byte nodes): destructor.</summary>
    internal static void TidyTreeContainer(TreeContainer* _This)
    {
        // Same order as above for the 52-byte-node tree: root subtree first, then the head.
        int head = *(int*)((byte*)_This + 4);
        EraseSubtree(_This, (io._Node*)(*(int*)(head + 4)));
        FreeTreeHead((int*)_This);
    }

    // =====================================================================================================
    // boost::shared_ptr
    // =====================================================================================================

    /// <summary>~shared_ptr: releases the shared count at +4 (sp_counted_impl_p: +4 use count, +8 weak count, +12 pointee).</summary>
    internal static void ReleaseSharedPointer(NetworkInfoSharedPtr* _This)
    {
        // The counted block sits at +4, and an empty pointer (0) is skipped. When the use count at
        // +4 reaches zero the pointee is disposed; then the weak count at +8 is decremented, and
        // at zero the block itself is deleted. The shared_ptr's own fields are left as they are.
        int counter = *(int*)((byte*)_This + 4);
        if (counter != 0 && InterlockedDecrement((int*)(counter + 4)) == 0)
        {
            DisposeCountedPointee((boost.detail.afq*)counter);
            if (InterlockedDecrement((int*)(counter + 8)) == 0)
            {
                delete((void*)counter);
            }
        }
    }

    // =====================================================================================================
    // ATL CString (CStringData 16 bytes before the characters; the arena is the string manager)
    // =====================================================================================================

    private static readonly object s_NilStringLock = new object();
    /// <summary>
    /// Address of the shared empty CStringData, created on first use; 0 until then.
    /// </summary>
    private static int s_NilStringData;

    /// <summary>CAtlStringMgr::GetNilString: the shared empty string data (never freed).</summary>
    internal static CStringData* GetNilStringData()
    {
        // Creation is locked so only one nil string exists. The 20 bytes hold the 16-byte header
        // plus a zero terminator, with lengths 0 from the arena. Starting nRefs at 2 means matched
        // get and release pairs can never bring it to zero.
        lock (s_NilStringLock)
        {
            if (s_NilStringData == 0)
            {
                CStringData* nil = (CStringData*)@new(20u);
                nil->nRefs = 2;
                s_NilStringData = (int)nil;
            }
        }
        CStringData* data = (CStringData*)s_NilStringData;
        // Every call adds a reference that the caller owns and must release.
        InterlockedIncrement(&data->nRefs);
        return data;
    }

    /// <summary>CAtlStringMgr::Allocate: room for <paramref name="nChars"/> characters and the terminator.</summary>
    internal static CStringData* AllocateStringData(int nChars)
    {
        // Room for the characters plus the terminator is rounded up to a multiple of 8 bytes, so
        // nChars 5 gives 8 bytes and nAllocLength 7, and nChars 0 also gives 7. The header takes
        // 16 bytes in front, and the pStringMgr field keeps the arena's zero.
        nChars = (nChars + 1 + 7) & ~7;
        CStringData* data = (CStringData*)LowMemoryArena.Allocate((uint)(16 + nChars));
        if (data == null)
        {
            return null;
        }
        data->nRefs = 1;
        data->nAllocLength = nChars - 1;
        data->nDataLength = 0;
        return data;
    }

    /// <summary>CAtlStringMgr::Reallocate: keeps the characters.</summary>
    private static CStringData* ReallocateStringData(CStringData* data, int nChars)
    {
        // Rounded the same way. The arena's Reallocate keeps nRefs, nDataLength and the
        // characters, so only the allocated length is updated.
        nChars = (nChars + 1 + 7) & ~7;
        CStringData* newData = (CStringData*)LowMemoryArena.Reallocate(data, (uint)(16 + nChars));
        if (newData == null)
        {
            return null;
        }
        newData->nAllocLength = nChars - 1;
        return newData;
    }

    /// <summary>CStringData::Release.</summary>
    internal static void ReleaseStringData(CStringData* data)
    {
        // The block goes back to the arena once the count drops to zero or below; a locked string
        // (negative count) is freed on its first release.
        if (InterlockedDecrement(&data->nRefs) <= 0)
        {
            LowMemoryArena.Free(data);
        }
    }

    /// <summary>CSimpleStringT::CloneData: shares the data (AddRef) unless it is locked.</summary>
    internal static CStringData* ShareOrCopyStringData(CStringData* pData)
    {
        // A non-negative count means the data can be shared by adding a reference. A locked string
        // instead gets a private copy of nDataLength characters plus the terminator, with a fresh
        // count of 1.
        if (pData->nRefs >= 0)
        {
            InterlockedIncrement(&pData->nRefs);
            return pData;
        }
        CStringData* newData = AllocateStringData(pData->nDataLength);
        if (newData == null)
        {
            // Allocation failures in these string helpers call AtlThrow with this same code.
            AtlThrow(-2147024882);
        }
        newData->nDataLength = pData->nDataLength;
        memmove_s(newData + 1, (uint)(pData->nDataLength + 1), pData + 1, (uint)(pData->nDataLength + 1));
        return newData;
    }

    /// <summary>CSimpleStringT::CloneData (second instance).</summary>
    internal static CStringData* CloneStringData(CStringData* pData)
    {
        return ShareOrCopyStringData(pData);
    }

    /// <summary>CSimpleStringT::Fork: an unshared copy with room for <paramref name="nLength"/> characters.</summary>
    internal static void ForkString(ElementDescriptor* _This, int nLength)
    {
        // The character pointer is held in _This, with the header 16 bytes before it. At most
        // nLength characters plus one byte are copied. For example, old length 3 and nLength 20
        // copy 4 bytes into a block with nAllocLength 23. The old data loses one reference only
        // after the copy.
        CStringData* oldData = (CStringData*)(*(int*)_This - 16);
        int oldLength = oldData->nDataLength;
        CStringData* newData = AllocateStringData(nLength);
        if (newData == null)
        {
            AtlThrow(-2147024882);
        }
        int charsToCopy = (oldLength < nLength ? oldLength : nLength) + 1;
        memmove_s(newData + 1, (uint)charsToCopy, oldData + 1, (uint)charsToCopy);
        newData->nDataLength = oldLength;
        ReleaseStringData(oldData);
        *(int*)_This = (int)(newData + 1);
    }

    /// <summary>CSimpleStringT::Reallocate: grows the buffer to <paramref name="nLength"/> characters.</summary>
    internal static void ReallocateString(ElementDescriptor* _This, int nLength)
    {
        CStringData* oldData = (CStringData*)(*(int*)_This - 16);
        // Only growth is allowed: the request must exceed nAllocLength and be positive, or
        // AtlThrow is called.
        if (oldData->nAllocLength >= nLength || nLength <= 0)
        {
            AtlThrow(-2147024882);
            return;
        }
        // The block may stay in place or move; the character pointer in _This is rewritten either
        // way.
        CStringData* newData = ReallocateStringData(oldData, nLength);
        if (newData == null)
        {
            AtlThrow(-2147024882);
        }
        *(int*)_This = (int)(newData + 1);
    }

    /// <summary>CSimpleStringT::Empty.</summary>
    private static void EmptyString(ElementDescriptor* _This)
    {
        // An already empty string is left as it is. A locked buffer is truncated in place and
        // kept; any other buffer is released and replaced by a reference to the nil string.
        CStringData* oldData = (CStringData*)(*(int*)_This - 16);
        if (oldData->nDataLength == 0)
        {
            return;
        }
        if (oldData->nRefs < 0)
        {
            oldData->nDataLength = 0;
            *(sbyte*)(oldData + 1) = 0;
            return;
        }
        ReleaseStringData(oldData);
        *(int*)_This = (int)(GetNilStringData() + 1);
    }

    /// <summary>CSimpleStringT::SetString(pszSrc, nLength).</summary>
    private static void SetStringCharacters(ElementDescriptor* _This, sbyte* pszSrc, int nLength)
    {
        // Length 0 empties the string instead of copying.
        if (nLength == 0)
        {
            EmptyString(_This);
            return;
        }
        CStringData* data = (CStringData*)(*(int*)_This - 16);
        uint oldLength = (uint)data->nDataLength;
        // The source's offset from the current characters is worked out before the reserve step,
        // which may move the buffer.
        long offset = (long)pszSrc - *(int*)_This;
        // The OR of the two ints is negative if either one is. That happens when the data is
        // shared (nRefs above 1) or too small for nLength. For example, nRefs 2 gives 1 - 2 = -1
        // and triggers the reserve even with room to spare.
        if (((1 - data->nRefs) | (data->nAllocLength - nLength)) < 0)
        {
            ReserveStringCapacity(_This, nLength);
        }
        // Pointer and header are read again after the possible reserve.
        sbyte* buffer = (sbyte*)(*(int*)_This);
        data = (CStringData*)(*(int*)_This - 16);
        // A source inside the old characters (offset 0..oldLength) is read from the same offset in
        // the current buffer. Any other source is copied from its own address.
        if (offset >= 0 && offset <= oldLength)
        {
            memmove_s(buffer, (uint)(data->nAllocLength + 1), buffer + offset, (uint)nLength);
        }
        else
        {
            memmove_s(buffer, (uint)(data->nAllocLength + 1), pszSrc, (uint)nLength);
        }
        data->nDataLength = nLength;
        // The length is set and a terminator is written after the last character.
        buffer[nLength] = 0;
    }

    /// <summary>CSimpleStringT::operator=(const CSimpleStringT&amp;).</summary>
    internal static void AssignCString(ElementDescriptor* _This, ElementDescriptor* strSrc)
    {
        CStringData* srcData = (CStringData*)(*(int*)strSrc - 16);
        CStringData* oldData = (CStringData*)(*(int*)_This - 16);
        // Assigning a string to its own data is a no-op.
        if (srcData == oldData)
        {
            return;
        }
        // A locked target, or data from a different string manager, gets its characters
        // overwritten. Otherwise the source data is shared, or copied if locked, before the old
        // reference is released.
        if (oldData->nRefs < 0 || srcData->pStringMgr != oldData->pStringMgr)
        {
            SetStringCharacters(_This, (sbyte*)(*(int*)strSrc), srcData->nDataLength);
        }
        else
        {
            CStringData* newData = ShareOrCopyStringData(srcData);
            ReleaseStringData(oldData);
            *(int*)_This = (int)(newData + 1);
        }
    }

    /// <summary>CSimpleStringT::operator= (second instance).</summary>
    internal static void AssignElementDescriptor(ElementDescriptor* _This, ElementDescriptor* strSrc)
    {
        AssignCString(_This, strSrc);
    }

    /// <summary>Copy constructor of a 28-byte record (FileIdentStructure_t: three CStrings, then 16 bytes of values).</summary>
    internal static void CopyConstructNativeValue(NativeValue* _This, NativeValue* _Val)
    {
        // The three CString pointers at 0, 4 and 8 are each shared or copied; the 16 bytes from 12
        // to 27 are copied as four ints.
        for (int offset = 0; offset < 12; offset += 4)
        {
            CStringData* data = ShareOrCopyStringData((CStringData*)(*(int*)((byte*)_Val + offset) - 16));
            *(int*)((byte*)_This + offset) = (int)(data + 1);
        }
        for (int offset = 12; offset < 28; offset += 4)
        {
            *(int*)((byte*)_This + offset) = *(int*)((byte*)_Val + offset);
        }
    }

    /// <summary>Destructor of a 28-byte record: releases its three CStrings.</summary>
    internal static void DestroyNativeValue(NativeValue* _This)
    {
        // The strings at 8, 4 and 0 are released in that order; the 16 value bytes need no
        // cleanup.
        for (int offset = 8; offset >= 0; offset -= 4)
        {
            ReleaseStringData((CStringData*)(*(int*)((byte*)_This + offset) - 16));
        }
    }

    /// <summary>Assignment of a 28-byte record.</summary>
    internal static void AssignNativeValue(NativeValue* _This, NativeValue* _Right)
    {
        // Each string goes through AssignCString, so its sharing and locking rules apply; the
        // value bytes are then copied directly.
        for (int offset = 0; offset < 12; offset += 4)
        {
            AssignCString((ElementDescriptor*)((byte*)_This + offset), (ElementDescriptor*)((byte*)_Right + offset));
        }
        for (int offset = 12; offset < 28; offset += 4)
        {
            *(int*)((byte*)_This + offset) = *(int*)((byte*)_Right + offset);
        }
    }

    // =====================================================================================================
    // ATL module
    // =====================================================================================================

    /// <summary>The process's ATL module object (CAtlModule layout, arena), 0 while there is none.</summary>
    internal static int _AtlModule;

    /// <summary>CAtlModule::Term (from the module destructor): runs the term functions and deletes the critical section.</summary>
    internal static void TermAtlModule(StringBuffer* _This)
    {
        byte* module = (byte*)_This;
        // The word at +4 is cleared at the end, so a second call, or one on a module that was
        // never set up, returns here.
        if (*(int*)(module + 4) == 0)
        {
            return;
        }
        // +12 heads a singly linked list of 12-byte elements: +0 a stdcall function pointer, +4
        // its argument, +8 the next element. Each function runs in list order, and its element is
        // deleted after the call.
        int element = *(int*)(module + 12);
        while (element != 0)
        {
            ((delegate* unmanaged[Stdcall]<int, void>)(nint)(*(int*)element))(*(int*)(element + 4));
            int next = *(int*)(element + 8);
            delete((void*)element);
            element = next;
        }
        *(int*)(module + 12) = 0;
        // The critical section at +16 is deleted only after every term function has run.
        DeleteCriticalSection((_RTL_CRITICAL_SECTION*)(module + 16));
        *(int*)(module + 4) = 0;
    }

    /// <summary>The atexit destructor of the ATL module object.</summary>
    internal static void DestroyAtlModuleAtExit()
    {
        // Nothing is disposed while no module object exists.
        if (_AtlModule != 0)
        {
            DisposeModuleStrings((CCOMdbLibModule*)_AtlModule);
        }
    }

    // =====================================================================================================
    // Critical section pool (the manager's lock)
    // =====================================================================================================

    private static readonly object s_CriticalSectionPoolLock = new object();
    /// <summary>
    /// Address of the 4-byte pool head, created on first request; 0 before that.
    /// </summary>
    private static int s_CriticalSectionPool;

    /// <summary>The process-wide pool: +0 the first free CComCriticalSection (each keeps the next one at +24).</summary>
    internal static int CreateCriticalSectionPool()
    {
        // Every call returns the same pool.
        lock (s_CriticalSectionPoolLock)
        {
            if (s_CriticalSectionPool == 0)
            {
                s_CriticalSectionPool = (int)@new(4u);
            }
            return s_CriticalSectionPool;
        }
    }

    /// <summary>Takes an initialized critical section from the pool (a new one if the pool is empty).</summary>
    internal static int GetCriticalSectionFromPool(int pool)
    {
        lock (s_CriticalSectionPoolLock)
        {
            // Sections are 28 bytes: the critical section itself, then a link word at +24. The
            // front one is popped and its link cleared, and it is still initialized from when it
            // was first created.
            int section = *(int*)pool;
            if (section != 0)
            {
                *(int*)pool = *(int*)(section + 24);
                *(int*)(section + 24) = 0;
                return section;
            }
        }
        // With the pool empty, a new section is allocated and initialized outside the pool lock.
        int created = (int)@new(28u);
        InitializeCriticalSection((_RTL_CRITICAL_SECTION*)created);
        return created;
    }

    /// <summary>Gives a critical section back to the pool.</summary>
    internal static void BindCriticalSectionToPool(int pool, CComCriticalSection* section)
    {
        // The section is pushed onto the front of the pool without being deleted, so the next
        // request reuses it, last in first out.
        lock (s_CriticalSectionPoolLock)
        {
            *(int*)((byte*)section + 24) = *(int*)pool;
            *(int*)pool = (int)section;
        }
    }
}
