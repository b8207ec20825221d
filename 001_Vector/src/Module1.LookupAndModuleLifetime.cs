/*
 * Collects LIN frames and nodes into marking dictionaries, reads and writes fields of native
 * structures at fixed byte offsets, and runs the load and unload bookkeeping of the mixed C++
 * module, ending with a managed environment object that hands out shared per-database values.
 * Native objects keep managed lists and messages alive through GCHandles whose 32-bit values sit
 * at known offsets. Helpers turn those values back into GCHandles and cast the Target to the
 * expected list or string type. Pointer vectors are read as 4-byte pointers at offsets 4, 8 and
 * 12, and an element count is the byte distance shifted right by 2. Module startup increments
 * AllDomainsCount before language support is initialized, and the domain-unload and failure paths
 * decrement it, uninitializing the default domain only when it reaches zero.
 */
using System;
using System.Collections.Generic;
using System.Text;

internal partial class Module1
{
    /// <summary>
    /// Sets rxNodes[node] = true for every receiving node of every frame in associatedFrames. A
    /// node shared by several frames is simply written again, entries already in the dictionary are
    /// overwritten with true, and nothing is ever removed or set to false.
    /// </summary>
    internal static void MarkRxNodes(Vector.COMdbLib.ILINUnconditionalFrameSet associatedFrames, System.Collections.Generic.IDictionary<Vector.COMdbLib.INode, bool> rxNodes)
    {
        System.Collections.Generic.IEnumerator<Vector.COMdbLib.ILINUnconditionalFrame> enumerator;
        // The enumerators are walked by hand, with each one disposed in its own finally block.
        // This gives the same cleanup as nested foreach loops, including when MoveNext or the
        // indexer throws.
        enumerator = associatedFrames.GetEnumerator();
        try
        {
            while (enumerator.MoveNext())
            {
                System.Collections.Generic.IEnumerator<Vector.COMdbLib.INode> nodeEnumerator;
                nodeEnumerator = enumerator.Current.RxNodes.GetEnumerator();
                try 
                { 
                    while (nodeEnumerator.MoveNext()) 
                    {
                        rxNodes[nodeEnumerator.Current] = true; 
                    } 
                }
                finally
                {
                    System.IDisposable disposable;
                    disposable = nodeEnumerator as System.IDisposable;
                    if (null != disposable)
                        disposable.Dispose();
                }
            }
        }
        finally
        {
            System.IDisposable disposable;
            disposable = enumerator as System.IDisposable;
            if (null != disposable)
                disposable.Dispose();
        }
    }
    /// <summary>
    /// Marks each frame of originalTxFrames as transmitted and also marks the event-triggered frame
    /// that carries it, if any. For example, if the bus has event-triggered frame E with associated
    /// frames A and B, and originalTxFrames holds A, then txFrames receives A = true and E = true,
    /// while B is left untouched.
    /// </summary>
    internal static void MarkTxFrames(Vector.COMdbLib.ILINBus linBus, Vector.COMdbLib.IFrameOrPDUSet originalTxFrames, System.Collections.Generic.IDictionary<Vector.COMdbLib.IFrameOrPDU, bool> txFrames)
    {
        System.Collections.Generic.Dictionary<Vector.COMdbLib.IFrameOrPDU, Vector.COMdbLib.ILINEventTriggeredFrame> dictionary;
        System.Collections.Generic.IEnumerator<Vector.COMdbLib.ILINEventTriggeredFrame> enumerator;
        System.Collections.Generic.IEnumerator<Vector.COMdbLib.ILINUnconditionalFrame> frameEnumerator;
        System.Collections.Generic.IEnumerator<Vector.COMdbLib.IFrameOrPDU> txEnumerator;
        // Reverse map from an associated unconditional frame to its event-triggered frame. It is
        // rebuilt on every call, so it always reflects the bus as it is now. If a frame is
        // associated with several event-triggered frames, the one enumerated last wins, because
        // the indexer overwrites earlier entries.
        dictionary = new System.Collections.Generic.Dictionary<Vector.COMdbLib.IFrameOrPDU, Vector.COMdbLib.ILINEventTriggeredFrame>();
        enumerator = linBus.LINEventTriggeredFrames.GetEnumerator();
        try
        {
            while (enumerator.MoveNext())
            {
                Vector.COMdbLib.ILINEventTriggeredFrame current;
                current = enumerator.Current;
                frameEnumerator = current.AssociatedFrames.GetEnumerator();
                try
                {
                    while (frameEnumerator.MoveNext())
                    {
                        Vector.COMdbLib.ILINUnconditionalFrame associatedFrame;
                        associatedFrame = frameEnumerator.Current;
                        // The key is stored as IFrameOrPDU so that the later ContainsKey lookup
                        // with items of originalTxFrames uses the same key type. Keys match
                        // through the default equality comparer of that interface type.
                        dictionary[(Vector.COMdbLib.IFrameOrPDU)associatedFrame] = current;
                    }
                }
                finally
                {
                    System.IDisposable disposable;
                    disposable = frameEnumerator as System.IDisposable;
                    if (null != disposable)
                        disposable.Dispose();
                }
            }
        }
        finally
        {
            System.IDisposable disposable;
            disposable = enumerator as System.IDisposable;
            if (null != disposable)
                disposable.Dispose();
        }
        txEnumerator = originalTxFrames.GetEnumerator();
        try
        {
            while (txEnumerator.MoveNext())
            {
                Vector.COMdbLib.IFrameOrPDU current;
                current = txEnumerator.Current;
                txFrames[current] = true;
                // Frames with no event-triggered carrier are still marked on the previous line;
                // only the extra marking of the carrier depends on this lookup.
                if (dictionary.ContainsKey(current))
                    txFrames[(Vector.COMdbLib.IFrameOrPDU)dictionary[current]] = true;
            }
        }
        finally
        {
            System.IDisposable disposable;
            disposable = txEnumerator as System.IDisposable;
            if (null != disposable)
                disposable.Dispose();
        }
    }
    /// <summary>
    /// Does the same as MarkTxFrames for received frames. It builds the same
    /// associated-frame-to-event-triggered-frame map and marks each frame of originalRxFrames
    /// together with its carrying event-triggered frame.
    /// </summary>
    internal static void MarkRxFrames(Vector.COMdbLib.ILINBus linBus, Vector.COMdbLib.IFrameOrPDUSet originalRxFrames, System.Collections.Generic.IDictionary<Vector.COMdbLib.IFrameOrPDU, bool> rxFrames)
    {
        System.Collections.Generic.Dictionary<Vector.COMdbLib.IFrameOrPDU, Vector.COMdbLib.ILINEventTriggeredFrame> dictionary;
        System.Collections.Generic.IEnumerator<Vector.COMdbLib.ILINEventTriggeredFrame> enumerator;
        System.Collections.Generic.IEnumerator<Vector.COMdbLib.ILINUnconditionalFrame> frameEnumerator;
        System.Collections.Generic.IEnumerator<Vector.COMdbLib.IFrameOrPDU> rxEnumerator;
        dictionary = new System.Collections.Generic.Dictionary<Vector.COMdbLib.IFrameOrPDU, Vector.COMdbLib.ILINEventTriggeredFrame>();
        enumerator = linBus.LINEventTriggeredFrames.GetEnumerator();
        try
        {
            while (enumerator.MoveNext())
            {
                Vector.COMdbLib.ILINEventTriggeredFrame current;
                current = enumerator.Current;
                frameEnumerator = current.AssociatedFrames.GetEnumerator();
                try
                {
                    while (frameEnumerator.MoveNext())
                    {
                        Vector.COMdbLib.ILINUnconditionalFrame associatedFrame;
                        associatedFrame = frameEnumerator.Current;
                        dictionary[(Vector.COMdbLib.IFrameOrPDU)associatedFrame] = current;
                    }
                }
                finally
                {
                    System.IDisposable disposable;
                    disposable = frameEnumerator as System.IDisposable;
                    if (null != disposable)
                        disposable.Dispose();
                }
            }
        }
        finally
        {
            System.IDisposable disposable;
            disposable = enumerator as System.IDisposable;
            if (null != disposable)
                disposable.Dispose();
        }
        rxEnumerator = originalRxFrames.GetEnumerator();
        try
        {
            while (rxEnumerator.MoveNext())
            {
                Vector.COMdbLib.IFrameOrPDU current;
                current = rxEnumerator.Current;
                rxFrames[current] = true;
                if (dictionary.ContainsKey(current))
                    rxFrames[(Vector.COMdbLib.IFrameOrPDU)dictionary[current]] = true;
            }
        }
        finally
        {
            System.IDisposable disposable;
            disposable = rxEnumerator as System.IDisposable;
            if (null != disposable)
                disposable.Dispose();
        }
    }
    /// <summary>
    /// Frees the GCHandle whose 32-bit value is stored in the first field of the structure, then
    /// zeroes that field so the slot no longer holds the released handle value.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreeAfhHandle(afh* self)
    {
        System.Runtime.InteropServices.GCHandle gCHandle;
        gCHandle = (System.Runtime.InteropServices.GCHandle)new IntPtr(*(int*)self);
        gCHandle.Free();
        *(int*)self = 0;
    }
    /// <summary>
    /// The first int of poolObjectRep is an index into the managed object list whose GCHandle sits
    /// at offset 4 of the lookup. Index 0 means "no object" and returns null, so list entry 0 is
    /// never returned. For example, a stored value of 5 returns list[5].
    /// </summary>
    internal static unsafe Vector.COMdbLib.ICOMdbLibObject GetPoolObject(DataManagement.VBusinessObjectLookupNET* self, InternalStorage.PoolObjectRep* poolObjectRep)
    {
        System.Runtime.InteropServices.GCHandle gCHandle;
        if (*(int*)poolObjectRep == 0)
        {
            return null;
        }
        gCHandle = (System.Runtime.InteropServices.GCHandle)new IntPtr(*(int*)((IntPtr)self + 4));
        return ((System.Collections.Generic.List<Vector.COMdbLib.ICOMdbLibObject>)gCHandle.Target)[*(int*)poolObjectRep];
    }
    /// <summary>
    /// Does the same lookup as GetPoolObject, but takes the index directly. Handle 0 returns null,
    /// and any other value is cast to int and used to index the shared list at offset 4.
    /// </summary>
    internal static unsafe Vector.COMdbLib.ICOMdbLibObject GetPoolObjectByHandle(DataManagement.VBusinessObjectLookupNET* self, uint poolObjectHandle)
    {
        System.Runtime.InteropServices.GCHandle gCHandle;
        if (poolObjectHandle == 0u)
        {
            return null;
        }
        gCHandle = (System.Runtime.InteropServices.GCHandle)new IntPtr(*(int*)((IntPtr)self + 4));
        return ((System.Collections.Generic.List<Vector.COMdbLib.ICOMdbLibObject>)gCHandle.Target)[(int)poolObjectHandle];
    }
    /// <summary>
    /// Queues an object in the list whose GCHandle is at offset 8. The object waits there until
    /// RunLateInitialization processes it.
    /// </summary>
    internal static unsafe void AddLateInitObject(DataManagement.VBusinessObjectLookupNET* self, DataManagement.IBusinessObjectLateInitNET businessObjectLateInit)
    {
        System.Runtime.InteropServices.GCHandle gCHandle;
        gCHandle = (System.Runtime.InteropServices.GCHandle)new IntPtr(*(int*)((IntPtr)self + 8));
        ((System.Collections.Generic.List<DataManagement.IBusinessObjectLateInitNET>)gCHandle.Target).Add(businessObjectLateInit);
    }
    /// <summary>
    /// Calls DoLateInitialization on every queued object in insertion order, then empties the queue
    /// so each object is processed once. DoLateInitialization must not add to this same list,
    /// because List&lt;T&gt;'s enumerator throws on the next MoveNext after a modification. If any
    /// call throws, Clear is not reached and the whole queue stays in place.
    /// </summary>
    internal static unsafe void RunLateInitialization(DataManagement.VBusinessObjectLookupNET* self, NET.ILateInitInfos lateInitInfos)
    {
        System.Runtime.InteropServices.GCHandle gCHandle;
        gCHandle = (System.Runtime.InteropServices.GCHandle)new IntPtr(*(int*)((IntPtr)self + 8));
        List<DataManagement.IBusinessObjectLateInitNET>.Enumerator enumerator;
        enumerator = ((System.Collections.Generic.List<DataManagement.IBusinessObjectLateInitNET>)gCHandle.Target).GetEnumerator();
        if (enumerator.MoveNext())
        {
            do
            {
                enumerator.Current.DoLateInitialization(lateInitInfos);
            }
            while (enumerator.MoveNext());
        }
        System.Runtime.InteropServices.GCHandle listHandle;
        // The handle is read again from offset 8 rather than reused. Both reads refer to the same
        // list, which is emptied here after all callbacks have run.
        listHandle = (System.Runtime.InteropServices.GCHandle)new IntPtr(*(int*)((IntPtr)self + 8));
        ((System.Collections.Generic.List<DataManagement.IBusinessObjectLateInitNET>)listHandle.Target).Clear();
    }
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreeGCHandleHolder(GCHandleHolder* self)
    {
        System.Runtime.InteropServices.GCHandle gCHandle;
        gCHandle = (System.Runtime.InteropServices.GCHandle)new IntPtr(*(int*)self);
        gCHandle.Free();
        *(int*)self = 0;
    }
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreeAfiHandle(afi* self)
    {
        System.Runtime.InteropServices.GCHandle gCHandle;
        gCHandle = (System.Runtime.InteropServices.GCHandle)new IntPtr(*(int*)self);
        gCHandle.Free();
        *(int*)self = 0;
    }
    /// <summary>
    /// Stores the flag as a single byte at offset 13 of the pool-level open infos. The U1
    /// marshalling keeps the parameter one byte wide to match that field.
    /// </summary>
    internal static unsafe void SetIsConvertedLinDbc(DataManagement.DatabaseOpenInfos_PoolLevel* self, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bIsConvertedLinDBC)
    {
        *(bool*)((IntPtr)self + 13) = bIsConvertedLinDBC;
    }
    /// <summary>
    /// Zeroes the three 32-bit fields at offsets 0, 4 and 8, and returns the same pointer so the
    /// call can be chained.
    /// </summary>
    internal static unsafe VFileInfo* ResetFileInfo(VFileInfo* self)
    {
        *(int*)((IntPtr)self + 8) = 0;
        *(int*)self = 0;
        *(int*)((IntPtr)self + 4) = 0;
        return self;
    }
    /// <summary>
    /// Returns an interior pointer to the COM lookup sub-object embedded at offset 60 of the
    /// manager. It is not a separate allocation, so it is valid only as long as the manager is.
    /// </summary>
    internal static unsafe DataManagement.IBusinessObjectLookupCOM* GetBusinessObjectLookupCom(DataManagement.VBusinessObjectManager* self)
    {
        return (DataManagement.IBusinessObjectLookupCOM*)((IntPtr)self + 60);
    }
    /// <summary>
    /// Returns an interior pointer to the .NET lookup sub-object at offset 84. Like the COM lookup,
    /// it lives and dies with the manager.
    /// </summary>
    internal static unsafe DataManagement.IBusinessObjectLookupNET* GetBusinessObjectLookupNet(DataManagement.VBusinessObjectManager* self)
    {
        return (DataManagement.IBusinessObjectLookupNET*)((IntPtr)self + 84);
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool HasPendingItems(DataManagement.VBusinessObjectManager* self)
    {
        uint first;
        first = (uint)(*(int*)((IntPtr)self + 108 + 4));
        // Reads the vector at offset 108, with its begin pointer at +4 and its end pointer at +8.
        // The result is true only when begin is nonzero and (end - begin) >> 2 is above 0. For
        // example, begin 0x2000 and end 0x2008 give 2 entries and true.
        return !(((uint)(*(int*)((IntPtr)self + 108 + 8) - (int)first) >> 2 <= 0u) || (first == 0u));
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool HasComObjects(DataManagement.VBusinessObjectManager* self)
    {
        System.Runtime.InteropServices.GCHandle gCHandle;
        gCHandle = (System.Runtime.InteropServices.GCHandle)new IntPtr(*(int*)((IntPtr)self + 124));
        // Looks at the managed list kept alive by the GCHandle at offset 124 and reports whether
        // it holds at least one object.
        return ((System.Collections.Generic.List<Vector.COMdbLib.ICOMdbLibObject>)gCHandle.Target).Count > 0;
    }
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreeAflHandle(afl* self)
    {
        System.Runtime.InteropServices.GCHandle gCHandle;
        gCHandle = (System.Runtime.InteropServices.GCHandle)new IntPtr(*(int*)self);
        gCHandle.Free();
        *(int*)self = 0;
    }
    /// <summary>
    /// Deletes the buffer only when its begin pointer is nonzero, then clears all three pointer
    /// fields. This leaves the vector in the same all-zero state whether or not a buffer existed.
    /// </summary>
    internal static unsafe void ClearVector(std.ObjectPointerVector* self)
    {
        uint first;
        first = (uint)(*(int*)((IntPtr)self + 4));
        if (first != 0u)
        {
            delete(first);
            *(int*)((IntPtr)self + 4) = 0;
            *(int*)((IntPtr)self + 8) = 0;
            *(int*)((IntPtr)self + 12) = 0;
            return;
        }
        *(int*)((IntPtr)self + 4) = 0;
        *(int*)((IntPtr)self + 8) = 0;
        *(int*)((IntPtr)self + 12) = 0;
    }
    /// <summary>
    /// Copies the end pointer at offset 8 into the iterator the caller supplies and returns that
    /// iterator. The vector itself is not changed.
    /// </summary>
    internal static unsafe std.ObjectPointerIterator* GetEndPointer(std.ObjectPointerVector* self, std.ObjectPointerIterator* end)
    {
        *(int*)end = *(int*)((IntPtr)self + 8);
        return end;
    }
    internal static unsafe void ResizeObjectPointerVector(std.ObjectPointerVector* self, uint _Newsize)
    {
        ResizeObjectVector(self, _Newsize, 0);
    }
    internal static unsafe uint GetVectorSize(std.ObjectPointerVector* self)
    {
        uint first;
        first = (uint)(*(int*)((IntPtr)self + 4));
        // A zero begin pointer counts as an empty vector. Otherwise the size is the byte span
        // divided by 4. For example, begin 0x1000 and end 0x100C give 12 >> 2 = 3 pointers.
        return (uint)((first != 0u) ? ((*(int*)((IntPtr)self + 8) - (int)first) >> 2) : 0);
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsVectorEmpty(std.ObjectPointerVector* self)
    {
        uint first;
        first = (uint)(*(int*)((IntPtr)self + 4));
        // Reports empty when no buffer is allocated or when the pointer span holds no whole 4-byte
        // slot.
        return !(((uint)(*(int*)((IntPtr)self + 8) - (int)first) >> 2 != 0) && (first != 0u));
    }
    /// <summary>
    /// Moves the iterator forward by one 4-byte pointer slot in place and returns it.
    /// </summary>
    internal static unsafe std.ObjectPointerIterator* AdvancePointer(std.ObjectPointerIterator* self)
    {
        *(int*)self = *(int*)self + 4;
        return self;
    }
    internal static unsafe void ClearScopedHandlePointers(boost.ScopedHandle*** self)
    {
    }
    internal static unsafe void ClearAfkPointers(boost.afk*** self)
    {
    }
    /// <summary>
    /// Releases the block with delete. The count parameter is not used, since the whole block goes
    /// with the pointer.
    /// </summary>
    internal static unsafe void DeallocateObjects(std.NativeHandle* self, ComBridge.ICOMdbLibObject** _Ptr, uint count)
    {
        delete(_Ptr);
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool AreEqual(std.afp* self, std.afp* _Right)
    {
        // Iterators are equal when their first 32-bit field, the position, is the same. Nothing
        // else is compared.
        return *(int*)self == *(int*)_Right;
    }
    /// <summary>
    /// Writes the same pointer value *_Val into each of _Count consecutive slots starting at _Ptr,
    /// and returns the slot just after them. For example, _Count = 3 fills three slots and returns
    /// _Ptr + 12. A _Count of 0 writes nothing and returns _Ptr.
    /// </summary>
    internal static unsafe ComBridge.ICOMdbLibObject** UninitializedCopyObjects(std.ObjectPointerVector* self, ComBridge.ICOMdbLibObject** _Ptr, uint _Count, ComBridge.ICOMdbLibObject** _Val)
    {
        ComBridge.ICOMdbLibObject** result;
        uint remaining;
        remaining = _Count;
        result = _Ptr;
        if (0u < _Count)
        {
            do
            {
                *(int*)result = *(int*)_Val;
                remaining--;
                result = (ComBridge.ICOMdbLibObject**)((IntPtr)result + 4);
            }
            while (remaining > 0u);
        }
        return (ComBridge.ICOMdbLibObject**)((IntPtr)_Ptr + (int)(_Count * 4u));
    }
    internal static unsafe byte* CopyBytesToBuffer(std.ByteVectorStorage* self, std.ByteConstIterator _First, std.ByteConstIterator _Last, byte* _Ptr)
    {
        // Passes the storage itself as the byte allocator for the range copy, so the copied bytes
        // are written with the storage's own allocator.
        return CopyByteRangeUninitialized(_First, _Last, _Ptr, (std.ByteAllocator*)self);
    }
    /// <summary>
    /// Copies the pointers in [_First, _Last) to _Ptr and returns the destination end. memmove_s
    /// allows the source and destination ranges to overlap. An empty range skips the copy and
    /// returns _Ptr.
    /// </summary>
    internal static unsafe ComBridge.ICOMdbLibObject** MoveObjectsToPointer(std.ObjectPointerVector* self, ComBridge.ICOMdbLibObject** _First, ComBridge.ICOMdbLibObject** _Last, ComBridge.ICOMdbLibObject** _Ptr)
    {
        uint count;
        int byteCount;
        ComBridge.ICOMdbLibObject** result;
        count = (uint)((int)((byte*)_Last - (byte*)_First) >> 2);
        byteCount = (int)count * 4;
        result = (ComBridge.ICOMdbLibObject**)((IntPtr)_Ptr + byteCount);
        if (count > 0u)
        {
            memmove_s(_Ptr, (uint)byteCount, _First, (uint)byteCount);
        }
        return result;
    }
    internal static unsafe ComBridge.ICOMdbLibObject** MoveObjectsBackward(ComBridge.ICOMdbLibObject** _First, ComBridge.ICOMdbLibObject** _Last, ComBridge.ICOMdbLibObject** _Dest)
    {
        int byteCount;
        ComBridge.ICOMdbLibObject** result;
        int count;
        // Counts the range in 4-byte pointers. The destination block is placed so that it ends at
        // _Dest, which suits shifting elements toward higher addresses inside one buffer.
        count = (int)((byte*)_Last - (byte*)_First) >> 2;
        byteCount = count * 4;
        // The returned value is the new start of the moved block. For example, 2 pointers with
        // _Dest at 0x3010 are copied to 0x3008, and 0x3008 is returned.
        result = (ComBridge.ICOMdbLibObject**)((IntPtr)_Dest - byteCount);
        if (count > 0)
        {
            memmove_s(result, (uint)byteCount, _First, (uint)byteCount);
        }
        return result;
    }
    internal static unsafe void DisposeCountedPointee(boost.detail.afq* self)
    {
        // Deletes the object whose pointer is stored at offset 12 of the counted block. The block
        // itself is not freed here.
        delete(*(int*)((IntPtr)self + 12));
    }
    /// <summary>
    /// Returns null for every requested type_info.
    /// </summary>
    internal static unsafe void* GetNullTypeInfo(boost.detail.afq* self, type_info* typeInfo)
    {
        return null;
    }
    internal static unsafe void DeleteFileInfo(VFileInfo* fileInfo)
    {
        delete(fileInfo);
    }
    internal static unsafe std.ic* AsStdIc(DataManagement.VBusinessObjectManagerHolder* self)
    {
        return (std.ic*)self;
    }
    internal static unsafe long GetHolderKey(DataManagement.VBusinessObjectManagerHolder* self)
    {
        // Mixes the holder's own address into a 64-bit value by XOR with a fixed constant. Because
        // XOR undoes itself, applying the same constant again restores the address.
        return ((long)(IntPtr)self ^ 8680926319472108971L);
    }
    /// <summary>
    /// Decodes the 64-bit field at offset 72 in place by XOR with the same constant as
    /// GetHolderKey, then subtracts configuration from the decoded value. A zero field is treated
    /// as unset and left at zero.
    /// </summary>
    internal static unsafe void ApplyHolderKey(DataManagement.VBusinessObjectManagerHolder* self, long configuration)
    {
        long encodedValue;
        encodedValue = *(long*)((IntPtr)self + 72);
        if (encodedValue != 0L)
        {
            *(long*)((IntPtr)self + 72) = encodedValue ^ 8680926319472108971L;
            *(long*)((IntPtr)self + 72) = *(long*)((IntPtr)self + 72) - configuration;
        }
    }
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreeAfvHandle(afv* self)
    {
        System.Runtime.InteropServices.GCHandle gCHandle;
        gCHandle = (System.Runtime.InteropServices.GCHandle)new IntPtr(*(int*)self);
        gCHandle.Free();
        *(int*)self = 0;
    }
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreeAfwHandle(afw* self)
    {
        System.Runtime.InteropServices.GCHandle gCHandle;
        gCHandle = (System.Runtime.InteropServices.GCHandle)new IntPtr(*(int*)self);
        gCHandle.Free();
        *(int*)self = 0;
    }
    internal static unsafe void ClearAftPointers(boost.aft*** self)
    {
    }
    /// <summary>
    /// Frees a node tree and its identity strings. The nonzero flag byte at offset 49 marks the end
    /// node, which stops the walk and is never freed here. For each node, the child at offset 8 is
    /// freed recursively and the walk continues iteratively with the child at offset 0, so the
    /// recursion depth follows only one side.
    /// </summary>
    internal static unsafe void DestroyTree(std.NodeIdentStore* self, std.hp._Node* _Rootnode)
    {
        std.hp._Node* node;
        node = _Rootnode;
        if (*(sbyte*)((IntPtr)_Rootnode + 49) == 0)
        {
            do
            {
                DestroyTree(self, *(std.hp._Node**)((IntPtr)node + 8));
                // The next node is saved before _Rootnode is deleted, because its link field at
                // offset 0 cannot be read after the delete.
                node = *(std.hp._Node**)node;
                std.NodeIdentHolder* ident;
                ident = (std.NodeIdentHolder*)((IntPtr)_Rootnode + 12);
                // The identity strings embedded at offset 12 must be destroyed before delete
                // releases the node memory that holds them.
                DestroyFileIdentStrings((DataManagement.FileIdentStructure_t*)ident);
                delete(_Rootnode);
                _Rootnode = node;
            }
            while (*(sbyte*)((IntPtr)node + 49) == 0);
        }
    }
    internal static unsafe void* GetAfxTypeInfoNull(boost.detail.afx* self, type_info* typeInfo)
    {
        return null;
    }
    /// <summary>
    /// Destroys the manager held at offset 12 of the counted block, if any. It releases the
    /// manager's resources first and frees its memory afterwards, because Release still needs the
    /// object to exist. A null pointer is skipped.
    /// </summary>
    internal static unsafe void DestroyInternalDbManager(boost.detail.DbManagerCountedImpl* self)
    {
        ComBridge.VInternalDBManager* manager;
        manager = *(ComBridge.VInternalDBManager**)((IntPtr)self + 12);
        if (null != manager)
        {
            ReleaseDbManager(manager);
            delete(manager);
        }
    }
    internal static unsafe void* GetDbManagerTypeInfoNull(boost.detail.DbManagerCountedImpl* self, type_info* typeInfo)
    {
        return null;
    }
    /// <summary>
    /// Does the same as DestroyInternalDbManager for a bare pointer: a null pointer is ignored,
    /// otherwise the manager is released and then deleted.
    /// </summary>
    internal static unsafe void DestroyDbManager(ComBridge.VInternalDBManager* manager)
    {
        if (null != manager)
        {
            ReleaseDbManager(manager);
            delete(manager);
        }
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsNativeRuntimeActive()
    {
        // Returns true when the DLL-main reason still holds uint.MaxValue, when the vcclrit reason
        // has been set to something other than uint.MaxValue, or when the DLL-main reason is any
        // value other than 0 or 1. A reason of 0 or 1 with an unset vcclrit reason returns false.
        if (__native_dllmain_reason == uint.MaxValue || __native_vcclrit_reason != uint.MaxValue || (__native_dllmain_reason != 1u && __native_dllmain_reason != 0u))
        {
            return true;
        }
        return false;
    }
    internal static unsafe int OnAtExitCallback(void* cookie)
    {
        // Returns 0 whatever cookie is passed. The KeepAlive call refers only to a boxed constant.
        System.GC.KeepAlive(int.MaxValue);
        return 0;
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool ShouldRunExitCleanup()
    {
        // Returns true if the default domain expects per-process initialization that has not
        // happened. It also returns true if the default domain expects native initialization that
        // has neither run nor started, meaning the native startup state is still uninitialized.
        if ((DefaultDomainHasPerProcess() && !InitializedPerProcess) || (DefaultDomainHasNative() && !InitializedNative && __native_startup_state == __enative_startup_state.__uninitialized))
        {
            return true;
        }
        return false;
    }
    internal static void ResetExitCounter()
    {
        // OnDomainUnload acts only while ProgressIndex is nonzero, so resetting it to 0 makes
        // later domain-unload events do nothing.
        ProgressIndex = 0;
    }
    internal static void ResetExitProgressFlag()
    {
        // ProgressCount is the once-only gate that OnDomainUnload sets with Interlocked.Exchange.
        // Zeroing it lets the next unload run its callback again.
        ProgressCount = 0;
    }
    internal static void ClearExitFlag()
    {
        ProgressFlag = false;
    }
    internal static void ResetProgressStateC()
    {
        ProgressStateC = CrtImplementationDetails.Progress.State.Uninitialized;
    }
    internal static void ResetProgressStateB()
    {
        ProgressStateB = CrtImplementationDetails.Progress.State.Uninitialized;
    }
    internal static void ResetProgressStateD()
    {
        ProgressStateD = CrtImplementationDetails.Progress.State.Uninitialized;
    }
    internal static void ResetProgressStateA()
    {
        ProgressStateA = CrtImplementationDetails.Progress.State.Uninitialized;
    }
    internal static unsafe void OnModuleInitFailed(CrtImplementationDetails.LanguageSupport* self)
    {
        // The message is stored before InitializeDefaultDomain runs, so any later read of this
        // handle after a throw reports this step as the one that failed.
        SetHandleMessage((ErrorMessageHandle*)self, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
        InitializeDefaultDomain();
    }
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void RegisterUnloadEvents(CrtImplementationDetails.LanguageSupport* self)
    {
        // The message is set before registering, so a failure during AddModuleUninitializer is
        // reported with the registration message. OnDomainUnload is the handler that gets
        // registered.
        SetHandleMessage((ErrorMessageHandle*)self, "The C++ module failed to load during registration for the unload events.\n");
        AddModuleUninitializer(OnDomainUnload);
    }
    internal static void InvokeAppExitCallback()
    {
        _app_exit_callback();
    }
    internal static unsafe int OnProcessExit(void* cookie)
    {
        // Runs the exit callback first, then clears InitializedPerProcess. The C runtime is shut
        // down with _cexit only if native initialization came from the static constructor, and in
        // that case the native startup state returns to uninitialized so a later start can run
        // again. InitializedNative is cleared in every case.
        _exit_callback();
        InitializedPerProcess = false;
        if (InitializedNativeFromCCTOR)
        {
            _cexit();
            InitializedNativeFromCCTOR = false;
            __native_startup_state = __enative_startup_state.__uninitialized;
        }
        InitializedNative = false;
        return 0;
    }
    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    [System.Runtime.ConstrainedExecution.PrePrepareMethod]
    internal static void OnDomainUnload(object source, EventArgs arguments)
    {
        // Only the first call with a nonzero ProgressIndex does the work. Interlocked.Exchange
        // returns the old ProgressCount, so concurrent or repeated unload events see 1 and skip
        // the callback.
        if (ProgressIndex != 0)
        {
            if (0 == System.Threading.Interlocked.Exchange(ref ProgressCount, 1))
            {
                int lastDomain;
                // The domain count is decremented before the app exit callback runs. Only the call
                // that brings it to zero uninitializes the default domain. For example, with two
                // domains loaded the first unload leaves 1 and the second reaches 0 and
                // uninitializes.
                lastDomain = (System.Threading.Interlocked.Decrement(ref AllDomainsCount) == 0) ? 1 : 0;
                _app_exit_callback();
                if (lastDomain != 0)
                {
                    UninitializeDefaultDomain();
                }
            }
        }
    }
    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void HandleUnloadFailure(CrtImplementationDetails.LanguageSupport* self, Exception innerException)
    {
        try
        {
            int lastDomain;
            lastDomain = ((System.Threading.Interlocked.Decrement(ref AllDomainsCount) == 0) ? 1 : 0);
            InvokeAppExitCallback();
            if (lastDomain != 0)
            {
                UninitializeDefaultDomain();
            }
        }
        catch (Exception ex)
        {
            ThrowNestedModuleLoadException(innerException, ex);
        }
        catch
        {
            ThrowNestedModuleLoadException(innerException, null);
        }
    }
    [System.Diagnostics.DebuggerStepThrough]
    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    internal static unsafe void InitializeModule(CrtImplementationDetails.LanguageSupport* self)
    {
        // The flag records whether AllDomainsCount was actually incremented. The catch blocks undo
        // the increment only when it happened, which keeps the count balanced.
        bool domainCountIncremented;
        domainCountIncremented = false;
        System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
            SetHandleMessage((ErrorMessageHandle*)self, "The C++ module failed to load.\n");
            System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
            // The increment and the flag assignment sit in the finally block of an empty try
            // inside a constrained region, so the two steps cannot be separated by an asynchronous
            // abort. Either both happen or neither does.
            try { }
            finally
            {
                System.Threading.Interlocked.Increment(ref AllDomainsCount);
                domainCountIncremented = true;
            }
            InitializeLanguageSupport(self);
        }
        catch (Exception ex)
        {
            if (domainCountIncremented)
            {
                HandleUnloadFailure(self, ex);
            }
            // The exception uses the message currently stored in the handle, which names the last
            // initialization stage that set one. A failure before any later stage overwrote it
            // reports the generic load message set above.
            ThrowModuleLoadException(GetHandleMessage((ErrorMessageHandle*)self), ex);
        }
        catch
        {
            if (domainCountIncremented)
            {
                HandleUnloadFailure(self, null);
            }
            ThrowModuleLoadException(GetHandleMessage((ErrorMessageHandle*)self), (Exception)null);
        }
    }
    /// <summary>
    /// Allocates the GCHandle for the error message slot and returns the same pointer so
    /// construction can be chained.
    /// </summary>
    internal static unsafe CrtImplementationDetails.LanguageSupport* AllocateModuleState(CrtImplementationDetails.LanguageSupport* self)
    {
        AllocGcHandle((ErrorMessageHandle*)self);
        return self;
    }
    internal static unsafe void FreeModuleState(CrtImplementationDetails.LanguageSupport* self)
    {
        FreeErrorMessageHandle((ErrorMessageHandle*)self);
    }
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe ErrorMessageHandle* AllocGcHandle(ErrorMessageHandle* self)
    {
        IntPtr value;
        // The handle starts with a null target. SetHandleMessage later replaces the target with a
        // message string without allocating a new handle.
        value = (IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(int*)self = (int)value.ToPointer();
        return self;
    }
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreeErrorMessageHandle(ErrorMessageHandle* self)
    {
        System.Runtime.InteropServices.GCHandle gCHandle;
        gCHandle = (System.Runtime.InteropServices.GCHandle)new IntPtr(*(int*)self);
        gCHandle.Free();
        *(int*)self = 0;
    }
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe ErrorMessageHandle* SetHandleMessage(ErrorMessageHandle* self, string message)
    {
        System.Runtime.InteropServices.GCHandle gCHandle;
        gCHandle = (System.Runtime.InteropServices.GCHandle)new IntPtr(*(int*)self);
        // Replaces the handle's target in place. The handle value at self stays the same, and the
        // earlier string is no longer referenced through it.
        gCHandle.Target = message;
        return self;
    }
    internal static unsafe string GetHandleMessage(ErrorMessageHandle* self)
    {
        System.Runtime.InteropServices.GCHandle gCHandle;
        gCHandle = (System.Runtime.InteropServices.GCHandle)new IntPtr(*(int*)self);
        // Throws InvalidCastException if the target has been set to anything other than a string;
        // returns null while the target is still the initial null.
        return (string)gCHandle.Target;
    }
    internal static unsafe void RegisterAppDomainExitCallback()
    {
        _atexit_m_appdomain(&__dealloc_global_lock);
    }
    [System.Diagnostics.DebuggerStepThrough]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool EnsureAtExitInitialized()
    {
        // The at-exit lock is referenced only when it is not yet initialized. The second check
        // reports whether that reference actually produced an initialized lock.
        if (!IsAtExitLockInitialized())
        {
            AddRefAtExitLock();
        }
        return IsAtExitLockInitialized();
    }
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe int _initatexit_m()
    {
        int result;
        result = 0;
        if (EnsureAtExitInitialized())
        {
            IntPtr value;
            // Reserves 128 bytes for 32 entries of 4-byte function pointers. The begin and end
            // pointers start equal, meaning an empty exit list, and the begin pointer is stored in
            // encoded form.
            value = System.Runtime.InteropServices.Marshal.AllocHGlobal(128);
            __onexitbegin_m = (delegate*<void>*)_encode_pointer(value.ToPointer());
            __onexitend_m = __onexitbegin_m;
            __exit_list_size = 32u;
            // Returns 1 only when the at-exit lock is initialized and the list was allocated;
            // otherwise it returns 0 and allocates nothing.
            result = 1;
        }
        return result;
    }
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe int _initatexit_app_domain()
    {
        // Sets up the app-domain exit list in the same way as _initatexit_m, 32 entries in 128
        // bytes. Unlike _initatexit_m, it returns 1 even when the lock is not initialized and
        // nothing was allocated.
        if (EnsureAtExitInitialized())
        {
            IntPtr value;
            value = System.Runtime.InteropServices.Marshal.AllocHGlobal(128);
            __onexitbegin_app_domain = (delegate*<void>*)_encode_pointer(value.ToPointer());
            __onexitend_app_domain = __onexitbegin_app_domain;
            __exit_list_size_app_domain = 32u;
        }
        return 1;
    }
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe ValueType GetHandleValue(CrtImplementationDetails.BoxedValueHandle* self)
    {
        uint rawHandle;
        ValueType result;
        rawHandle = (uint)(*(int*)self);
        result = null;
        // A stored value of 0 means no handle and yields null. Any other value is rebuilt into a
        // GCHandle, and its target is returned as a boxed value type.
        if (0u == rawHandle)
        {
            return result;
        }
        IntPtr value;
        value = new IntPtr(rawHandle);
        System.Runtime.InteropServices.GCHandle gCHandle;
        gCHandle = System.Runtime.InteropServices.GCHandle.FromIntPtr(value);
        return (ValueType)gCHandle.Target;
    }
    [System.Diagnostics.DebuggerStepThrough]
    internal static ModuleHandle GetThisModuleHandle()
    {
        return typeof(CrtImplementationDetails.ThisModule).Module.ModuleHandle;
    }
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe delegate*<void*> ResolveMethodPointer(delegate*<void*> methodToken)
    {
        // The incoming pointer value is treated as a metadata token of this module. It is resolved
        // to a method handle, and that method's native entry point is returned as the function
        // pointer.
        return (delegate*<void*>)GetThisModuleHandle().ResolveMethodHandle((int)methodToken).GetFunctionPointer().ToPointer();
    }
}
namespace std
{
    /// <summary>
    /// A 28-byte native value type whose copy and destruction are routed through Module1 helpers,
    /// so managed copies and cleanup follow the native copy-constructor and destructor.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 28)]
    [System.Runtime.CompilerServices.NativeCppClass]
    [Microsoft.VisualC.MiscellaneousBits(64)]
    [System.Runtime.CompilerServices.UnsafeValueType]
    [Microsoft.VisualC.DebugInfoInPDB]
    internal struct NativeValue
    {
        [System.Runtime.CompilerServices.SpecialName]
        public static unsafe void MarshalCopy(NativeValue* self, NativeValue* source)
        {
            Module1.CopyConstructNativeValue(self, source);
        }
        [System.Runtime.CompilerServices.SpecialName]
        public static unsafe void MarshalDestroy(NativeValue* self)
        {
            Module1.DestroyNativeValue(self);
        }
    }
}
namespace DataManagement
{
    /// <summary>
    /// Holds per-database values that are created once and shared: three optional-property results,
    /// a standard linear encoding, and the string encoding. The getters return the same instances
    /// each time, and the invalid flag, once set through SetDatabaseInvalid, cannot be cleared.
    /// </summary>
    internal class VDatabaseEnvironmentNET : IDatabaseEnvironmentNET, IDisposable
    {
        /// <summary>
        /// Starts false and is only ever changed to true, by SetDatabaseInvalid.
        /// </summary>
        private bool m_bIsDatabaseInvalid;
        private NET.VOptionalPropertyResult m_OptionalPropertyResult_Available;
        private NET.VOptionalPropertyResult m_OptionalPropertyResult_Default;
        private NET.VOptionalPropertyResult m_OptionalPropertyResult_NotAvailable;
        private NET.VStandardLinearEncoding m_StandardLinearEncoding;
        private string m_EmptyString;
        /// <summary>
        /// Null means no specific encoding was obtained, which
        /// MustUseMachineDefaultEncodingForStringConversion reports as true.
        /// </summary>
        private Encoding m_EncodingForStringConversion;
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public virtual bool IsDatabaseInvalid()
        {
            return m_bIsDatabaseInvalid;
        }
        public virtual Vector.COMdbLib.IOptionalPropertyResult GetOptionalPropertyResult_Available()
        {
            return m_OptionalPropertyResult_Available;
        }
        public virtual Vector.COMdbLib.IOptionalPropertyResult GetOptionalPropertyResult_Default()
        {
            return m_OptionalPropertyResult_Default;
        }
        public virtual Vector.COMdbLib.IOptionalPropertyResult GetOptionalPropertyResult_NotAvailable()
        {
            return m_OptionalPropertyResult_NotAvailable;
        }
        public virtual Vector.COMdbLib.ILinearEncoding GetStandardLinearEncoding()
        {
            return m_StandardLinearEncoding;
        }
        public virtual string GetEmptyString()
        {
            return m_EmptyString;
        }
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public virtual bool MustUseMachineDefaultEncodingForStringConversion()
        {
            // True when the Latin-1 encoding was not requested, or when it was requested but
            // Encoding.GetEncoding rejected it in the constructor.
            return m_EncodingForStringConversion == null;
        }
        public virtual Encoding GetEncodingForStringConversion()
        {
            return m_EncodingForStringConversion;
        }
        public void SetDatabaseInvalid()
        {
            m_bIsDatabaseInvalid = true;
        }
        public VDatabaseEnvironmentNET(DatabaseOpenInfos_InterfaceLevel._EncodingForNETStringConversions encodingForNETStringConversions)
        {
            m_bIsDatabaseInvalid = false;
            // Each of the three results is given a different combination of the four
            // InitializeDataLink flags. They are created once here and shared through the getters
            // rather than rebuilt on every request.
            m_OptionalPropertyResult_Available = new NET.VOptionalPropertyResult();
            m_OptionalPropertyResult_Available.InitializeDataLink(true, true, false, false);
            m_OptionalPropertyResult_Default = new NET.VOptionalPropertyResult();
            m_OptionalPropertyResult_Default.InitializeDataLink(true, false, false, true);
            m_OptionalPropertyResult_NotAvailable = new NET.VOptionalPropertyResult();
            m_OptionalPropertyResult_NotAvailable.InitializeDataLink(false, false, true, false);
            m_StandardLinearEncoding = new NET.VStandardLinearEncoding();
            m_EmptyString = string.Empty;
            // Only the Latin-1 option selects a specific encoding. Every other enum value leaves
            // the field null, so string conversion falls back to the machine default.
            if (encodingForNETStringConversions == DatabaseOpenInfos_InterfaceLevel._EncodingForNETStringConversions.EncodingForNETStringConversion_Latin1)
            {
                try
                {
                    m_EncodingForStringConversion = Encoding.GetEncoding("iso-8859-1");
                }
                catch (System.ArgumentException)
                {
                    // An ArgumentException from the encoding lookup is absorbed, and the field is
                    // set to null so the machine default is used instead of failing construction.
                    m_EncodingForStringConversion = null;
                }
                return;
            }
            m_EncodingForStringConversion = null;
        }
        private void ReleaseManagedResources()
        {
        }
        /// <summary>
        /// Managed cleanup runs only when disposing is true, as it is from Dispose().
        /// ReleaseManagedResources currently does nothing.
        /// </summary>
        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                ReleaseManagedResources();
            }
        }
        public void Dispose()
        {
            Dispose(true);
            // Called after Dispose(true) so that, once disposal is done, the runtime does not also
            // queue this object for finalization.
            System.GC.SuppressFinalize(this);
        }
    }
}
