/*
 * Low-level helpers that work on raw 32-bit memory layouts. They cover reference-counted multibyte
 * strings whose header sits 16 bytes before the character pointer, red-black tree containers
 * reached through a head node, pointer vectors with first/last/end slots, list and tree iterators,
 * and small record copy and compare routines. Most members read or write fields at fixed byte
 * offsets, so these offsets must match the ones used by the routines they call, such as
 * ShareOrCopyStringData, ForkString, ReallocateString, the Increment/Decrement iterator functions
 * and the Initialize/Tidy container routines. Tree containers keep their head node pointer at
 * offset 4 and their element count at offset 8; nodes keep left, parent and right links at 0, 4
 * and 8, their value at 12, and color and nil bytes after the value. String comparisons go through
 * _mbscmp and raise through AtlThrow when the right-hand text pointer is null, and the FileIdent
 * ordering is built on these comparisons.
 */
using System.Runtime.InteropServices;
using ATL;
using boost;
using boost.detail;
using boost.foreach_detail_;
using ComBridge;
using DataManagement;
using std;

unsafe internal partial class Module1
{
    /// <summary>
    /// Releases the lock whose critical section address is stored in the first 4-byte field of the
    /// lock object; by Win32 rules the calling thread must already own that critical section.
    /// </summary>
    internal static void UnlockObject(LockObject* self)
    => LeaveCriticalSection((_RTL_CRITICAL_SECTION*)(*(int*)self));

    /// <summary>
    /// Byte 12 of the pool-level record is the normalization flag, and any nonzero value counts as
    /// set. CopyPoolLevelInfos copies this byte along with bytes 13 and 14.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsDoNormalizationSet(DatabaseOpenInfos_PoolLevel* self)
    => *(byte*)((nint)self + 12) != 0;

    /// <summary>
    /// Reads byte 14 of the same record; byte 13, which lies between the two flags, is copied by
    /// CopyPoolLevelInfos but is not tested by these helpers.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsLDFEditorModeSet(DatabaseOpenInfos_PoolLevel* self)
    => *(byte*)((nint)self + 14) != 0;

    /// <summary>
    /// The interface-level record begins with the pool-level layout, so teardown runs the
    /// pool-level routine on that leading part. The four integers at offsets 16 to 28, which
    /// CopyInterfaceLevelInfos copies, get no separate cleanup here.
    /// </summary>
    internal static void DestroyInterfaceLevelInfos(DatabaseOpenInfos_InterfaceLevel* self)
    {
        DestroyPoolLevelInfos((DatabaseOpenInfos_PoolLevel*)self);
    }

    /// <summary>
    /// Strict weak ordering on two unsigned keys: the key at offset 20 first, then the key at
    /// offset 16 as tie-breaker. Example: self (20: 5, 16: 9) against other (20: 5, 16: 10) ties on
    /// the first key and returns true because 9 &lt; 10; identical pairs return false in both
    /// directions.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsFileIdentLessByHighKey(FileIdentStructure_t* self, FileIdentStructure_t* other)
    {
        uint otherKey, selfKey;
        // Each key is read as int and cast to uint, so values above 0x7FFFFFFF sort after small
        // values instead of being treated as negatives.
        selfKey = (uint)(*(int*)((nint)self + 20));
        otherKey = (uint)(*(int*)((nint)other + 20));
        if (selfKey < otherKey) { return true; }
        if (selfKey > otherKey) { return false; }
        if (selfKey == otherKey && (uint)(*(int*)((nint)self + 16)) < (uint)(*(int*)((nint)other + 16))) { return true; }
        return false;
    }

    /// <summary>
    /// Lexicographic less-than over a whole FileIdent record, with keys in this order: text at 0,
    /// text at 4, unsigned ints at 12, 20 and 16, text at 8, then bytes 25, 24 and 26. Each level
    /// returns as soon as the two sides differ and falls through only on equality. Two records
    /// therefore compare equivalent (false both ways) only when all nine keys match.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsFileIdentLess(FileIdentStructure_t* self, FileIdentStructure_t* other)
    {
        sbyte* otherNameLess;
        sbyte* otherNameGreater;
        // Only the right-hand text pointer is checked for null, and a null one raises through
        // AtlThrow before _mbscmp runs. The left-hand pointer is passed through unchecked.
        otherNameLess = (sbyte*)(*(int*)other);
        if(otherNameLess == null)
        {
            AtlThrow(-2147467259);
        }
        // _mbscmp compares multibyte text character by character under the current multibyte code
        // page, so this first key is ordered case-sensitively.
        if(_mbscmp((byte*)(*(int*)self), (byte*)otherNameLess) < 0)
        {
            return true;
        }
        otherNameGreater = (sbyte*)(*(int*)other);
        if(otherNameGreater == null)
        {
            AtlThrow(-2147467259);
        }
        if(_mbscmp((byte*)(*(int*)self), (byte*)otherNameGreater) > 0)
        {
            return false;
        }
        sbyte* otherNameEqual;
        otherNameEqual = (sbyte*)(*(int*)other);
        if(otherNameEqual == null)
        {
            AtlThrow(-2147467259);
        }
        if(_mbscmp((byte*)(*(int*)self), (byte*)otherNameEqual) == 0)
        {
            FileIdentStructure_t* otherSecondText;
            FileIdentStructure_t* selfSecondText;
            // The second and third keys are string handles at offsets 4 and 8. They are reached by
            // pointer arithmetic and handed to IsStringLess, IsStringGreater and IsStringEqual,
            // which throw on a null right-hand text in the same way.
            otherSecondText = (FileIdentStructure_t*)((nint)other + 4);
            selfSecondText = (FileIdentStructure_t*)((nint)self + 4);
            if(IsStringLess((CStringHandle*)selfSecondText, (CStringHandle*)otherSecondText))
            {
                return true;
            }
            if(IsStringGreater((CStringHandle*)selfSecondText, (CStringHandle*)otherSecondText))
            {
                return false;
            }
            if(IsStringEqual((CStringHandle*)selfSecondText, (CStringHandle*)otherSecondText))
            {
                // Numeric keys compare as unsigned 32-bit values. The key at offset 20 is checked
                // before the key at 16, the same tie-break order IsFileIdentLessByHighKey uses.
                uint otherAt12, selfAt12;
                selfAt12 = (uint)(*(int*)((nint)self + 12));
                otherAt12 = (uint)(*(int*)((nint)other + 12));
                if(selfAt12 < otherAt12)
                {
                    return true;
                }
                if(selfAt12 > otherAt12)
                {
                    return false;
                }
                if(selfAt12 == otherAt12)
                {
                    uint otherAt20, selfAt20;
                    selfAt20 = (uint)(*(int*)((nint)self + 20));
                    otherAt20 = (uint)(*(int*)((nint)other + 20));
                    if(selfAt20 < otherAt20)
                    {
                        return true;
                    }
                    if(selfAt20 > otherAt20)
                    {
                        return false;
                    }
                    if(selfAt20 == otherAt20)
                    {
                        uint otherAt16, selfAt16;
                        selfAt16 = (uint)(*(int*)((nint)self + 16));
                        otherAt16 = (uint)(*(int*)((nint)other + 16));
                        if(selfAt16 < otherAt16)
                        {
                            return true;
                        }
                        if(selfAt16 > otherAt16)
                        {
                            return false;
                        }
                        if(selfAt16 == otherAt16)
                        {
                            FileIdentStructure_t* otherThirdText;
                            FileIdentStructure_t* selfThirdText;
                            otherThirdText = (FileIdentStructure_t*)((nint)other + 8);
                            selfThirdText = (FileIdentStructure_t*)((nint)self + 8);
                            if(IsStringLess((CStringHandle*)selfThirdText, (CStringHandle*)otherThirdText))
                            {
                                return true;
                            }
                            if(IsStringGreater((CStringHandle*)selfThirdText, (CStringHandle*)otherThirdText))
                            {
                                return false;
                            }
                            if(IsStringEqual((CStringHandle*)selfThirdText, (CStringHandle*)otherThirdText))
                            {
                                // Single-byte keys compare as unsigned values: byte 25 first, then
                                // 24, with 26 deciding the final tie.
                                byte otherAt25, selfAt25;
                                selfAt25 = *(byte*)((nint)self + 25);
                                otherAt25 = *(byte*)((nint)other + 25);
                                if((uint)selfAt25 < (uint)otherAt25)
                                {
                                    return true;
                                }
                                if((uint)selfAt25 > (uint)otherAt25)
                                {
                                    return false;
                                }
                                if(selfAt25 == otherAt25)
                                {
                                    byte otherAt24, selfAt24, selfAt26, otherAt26;
                                    selfAt24 = *(byte*)((nint)self + 24);
                                    otherAt24 = *(byte*)((nint)other + 24);
                                    if((uint)selfAt24 < (uint)otherAt24)
                                    {
                                        return true;
                                    }
                                    if((uint)selfAt24 > (uint)otherAt24)
                                    {
                                        return false;
                                    }
                                    if(selfAt24 == otherAt24)
                                    {
                                        selfAt26 = *(byte*)((nint)self + 26);
                                        otherAt26 = *(byte*)((nint)other + 26);
                                        // The last key uses a strict less-than, so records
                                        // identical in every key give false in both directions, as
                                        // an ordered tree needs.
                                        return (uint)selfAt26 < (uint)otherAt26;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Module teardown is handed to TermAtlModule, with the same object viewed as a string buffer.
    /// </summary>
    internal static void DisposeModuleStrings(CCOMdbLibModule* self)
    {
        TermAtlModule((StringBuffer*)self);
    }

    /// <summary>
    /// A string handle stores a pointer to its characters, and the CStringData header sits 16 bytes
    /// before that pointer. The source header goes to ShareOrCopyStringData, and the handle is set
    /// 16 bytes past whichever header comes back. Self may therefore end up sharing the source
    /// buffer or holding a separate one.
    /// </summary>
    internal static CStringHandle* AssignStringPointer(CStringHandle* self, CStringHandle* strSrc)
    {
        CStringData* data;
        data = ShareOrCopyStringData((CStringData*)(*(int*)strSrc -16));
        *(int*)self = (int)((nint)data + 16);
        return self;
    }

    /// <summary>
    /// AssignCString does the header and reference-count work; self is returned so assignments can
    /// chain.
    /// </summary>
    internal static CStringHandle* AssignStringSlot(CStringHandle* self, CStringHandle* strSrc)
    {
        AssignCString((ElementDescriptor*)self, (ElementDescriptor*)strSrc);
        return self;
    }

    /// <summary>
    /// All four comparison helpers read the character pointer from the first field of each handle.
    /// They raise through AtlThrow if the right-hand pointer is null and pass the left-hand pointer
    /// to _mbscmp unchecked.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsStringEqual(CStringHandle* str1, CStringHandle* str2)
    {
        sbyte* otherText;
        otherText = (sbyte*)(*(int*)str2);
        if(otherText == null)
        {
            AtlThrow(-2147467259);
        }
        return _mbscmp((byte*)(*(int*)str1), (byte*)otherText) == 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsStringNotEqual(CStringHandle* str1, CStringHandle* str2)
    {
        sbyte* otherText;
        otherText = (sbyte*)(*(int*)str2);
        if(otherText == null)
        {
            AtlThrow(-2147467259);
        }
        int result;
        // The _mbscmp result is folded to 0 or 1 before the bool conversion, so any nonzero
        // difference reads as not equal.
        if(_mbscmp((byte*)(*(int*)str1), (byte*)otherText) == 0)
        {
            result = 0;
        }
        else
        {
            result = 1;
        }
        return (byte)result != 0;
    }

    /// <summary>
    /// True when _mbscmp is negative. IsFileIdentLess combines this with IsStringGreater and
    /// IsStringEqual to split each string key three ways.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsStringLess(CStringHandle* str1, CStringHandle* str2)
    {
        sbyte* otherText;
        otherText = (sbyte*)(*(int*)str2);
        if(otherText == null)
        {
            AtlThrow(-2147467259);
        }
        return _mbscmp((byte*)(*(int*)str1), (byte*)otherText) < 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsStringGreater(CStringHandle* str1, CStringHandle* str2)
    {
        sbyte* otherText;
        otherText = (sbyte*)(*(int*)str2);
        if(otherText == null)
        {
            AtlThrow(-2147467259);
        }
        return _mbscmp((byte*)(*(int*)str1), (byte*)otherText) > 0;
    }

    /// <summary>
    /// Link layout shared by every tree node type in this class: left at offset 0, parent at 4,
    /// right at 8. These getters return the slot's address so callers can rewrite links in place.
    /// </summary>
    internal static NetworkInfoTree._Node** GetLeftLinkSlot(NetworkInfoTree._Node* _Pnode)
    {
        return (NetworkInfoTree._Node**)_Pnode;
    }

    internal static NetworkInfoTree._Node** GetParentLinkSlot(NetworkInfoTree._Node* _Pnode)
    {
        return (NetworkInfoTree._Node**)((nint)_Pnode + 4);
    }

    internal static NetworkInfoTree._Node** GetRightLinkSlot(NetworkInfoTree._Node* _Pnode)
    {
        return (NetworkInfoTree._Node**)((nint)_Pnode + 8);
    }

    /// <summary>
    /// Raises through AtlThrow with its own fixed code, different from the one the string
    /// comparisons use.
    /// </summary>
    internal static void ThrowOutOfRange()
    {
        AtlThrow(-2147024882);
    }

    /// <summary>
    /// Makes sure the string buffer can hold at least nLength characters without changing its text.
    /// The CStringData header stores the data length at offset 4, the allocated length at 8 and the
    /// reference count at 12.
    /// </summary>
    internal static void ReserveStringCapacity(ElementDescriptor* self, int nLength)
    {
        int iNewBuffSize;
        CStringData* data;
        data = (CStringData*)(*(int*)self - 16);
        int allocLength;
        int currentLength;
        currentLength = *(int*)((nint)data + 4);
        // The request is raised to the current length, so the buffer is never asked to shrink
        // below the text it already holds.
        if(currentLength > nLength)
        {
            nLength = currentLength;
        }
        // A reference count above 1 means the buffer is shared; ForkString gives this handle its
        // own copy sized for nLength instead of growing the shared buffer.
        if(*(int*)((nint)data + 12) > 1)
        {
            ForkString(self, nLength);
        }
        else
        {
            allocLength = *(int*)((nint)data + 8);
            // Only an unshared buffer that is too small gets reallocated; if it already has room,
            // nothing changes.
            if(allocLength < nLength)
            {
                iNewBuffSize = allocLength;
                // Growth rule: at or below 1024 the allocation doubles, above 1024 it grows by
                // 1024, and the result is raised to nLength if still short. Examples: alloc 600,
                // need 700 gives 1200; alloc 2000, need 2100 gives 3024; alloc 10, need 50 doubles
                // to 20, then is raised to 50.
                if(iNewBuffSize > 1024)
                {
                    iNewBuffSize = iNewBuffSize +1024;
                }
                else
                {
                    iNewBuffSize = iNewBuffSize << 1;
                }
                if(iNewBuffSize < nLength)
                {
                    iNewBuffSize = nLength;
                }
                ReallocateString(self, iNewBuffSize);
            }
        }
    }

    /// <summary>
    /// The container keeps its head node pointer at offset 4. Adding 4 reaches the head's parent
    /// slot, the same offset GetParentLinkSlot uses, which serves as the root link.
    /// </summary>
    internal static NetworkInfoTree._Node** GetHeadLinkSlot(TreeHead* self)
    {
        return (NetworkInfoTree._Node**)(*(int*)((nint)self + 4) + 4);
    }

    /// <summary>
    /// A network info node keeps its color at offset 20, after the value that starts at 12. The
    /// next byte, 21, is the nil flag that FreeTreeNodes tests.
    /// </summary>
    internal static sbyte* GetNetworkInfoNodeColorPointer(NetworkInfoTree._Node* _Pnode)
    {
        return (sbyte*)((nint)_Pnode + 20);
    }

    /// <summary>
    /// Frees a whole subtree without rebalancing. A node with the nil byte at 21 set ends the walk
    /// at once. For each node the loop recurses into the right child, moves on to the left child,
    /// releases the shared pointer stored at offset 12 and deletes the node. Recursion depth
    /// therefore follows right links, while the left spine is walked by the loop.
    /// </summary>
    internal static void FreeTreeNodes(TreeHead* self, NetworkInfoTree._Node* _Rootnode)
    {
        NetworkInfoTree._Node* node;
        node = _Rootnode;
        if((*(sbyte*)((nint)_Rootnode + 21))==0)
        {
            do
            {
                FreeTreeNodes(self, (NetworkInfoTree._Node*)(*(int*)((nint)node + 8)));
                NetworkInfoSharedPtr* value;
                // The left link is read before the node is deleted, because the node's memory
                // cannot be read after delete.
                node = (NetworkInfoTree._Node*)(*(int*)node);
                value = (NetworkInfoSharedPtr*)((nint)_Rootnode + 12);
                ReleaseSharedPointer(value);
                delete(_Rootnode);
                _Rootnode = node;
            }
            while (*(sbyte*)((nint)node + 21)==0) ;
        }
    }

    /// <summary>
    /// Ignores self and reports whether the interface value equals 3.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsInterfaceType3(ew* self, COMdbLibInterface interfaceEnum)
    {
        return interfaceEnum == (COMdbLibInterface)3;
    }

    /// <summary>
    /// Vector layout: first element at offset 4, one past the last element at 8, end of capacity at
    /// 12. The buffer is freed if present, and all three slots are zeroed so the vector reads as
    /// empty afterwards.
    /// </summary>
    internal static void ClearVectorBuffer(DatabasePtrVector* self)
    {
        uint buffer;
        buffer = (uint)(*(int*)((nint)self + 4));
        if(buffer != 0u )
        {
            delete((void*)buffer);
        }
        *(int*)((nint)self + 4) = 0;
        *(int*)((nint)self + 8) = 0;
        *(int*)((nint)self + 12) = 0;
    }

    /// <summary>
    /// Count is (last - first) &gt;&gt; 2 because elements are 4-byte pointers; subtraction binds
    /// before the shift. Example: first 0x1000 and last 0x100C give 12 &gt;&gt; 2 = 3. A null first
    /// gives 0 without reading last.
    /// </summary>
    internal static uint GetVectorSize(DatabasePtrVector* self)
    {
        int count;
        uint first;
        first = (uint)(*(int*)((nint)self + 4));
        if(first == 0u )
        {
            count = 0;
        }
        else
        {
            count = *(int*)((nint)self + 8) - (int)first >> 2;
        }
        return (uint)count;
    }

    /// <summary>
    /// Same free-and-zero teardown as ClearVectorBuffer, for the base vector layout.
    /// </summary>
    internal static void ClearVectorBaseBuffer(VectorBase* self)
    {
        uint buffer;
        buffer = (uint)(*(int*)((nint)self + 4));
        if(buffer != 0u )
        {
            delete((void*)buffer);
        }
        *(int*)((nint)self + 4) = 0;
        *(int*)((nint)self + 8) = 0;
        *(int*)((nint)self + 12) = 0;
    }

    /// <summary>
    /// Same free-and-zero teardown over the offsets 4, 8 and 12.
    /// </summary>
    internal static void ClearVectorBase2Buffer(VectorBase2* self)
    {
        uint buffer;
        buffer = (uint)(*(int*)((nint)self + 4));
        if(buffer != 0u )
        {
            delete((void*)buffer);
        }
        *(int*)((nint)self + 4) = 0;
        *(int*)((nint)self + 8) = 0;
        *(int*)((nint)self + 12) = 0;
    }

    /// <summary>
    /// Same teardown for the network pointer vector, which uses the same three-slot layout.
    /// </summary>
    internal static void ClearNetworkPtrVector(NetworkPtrVector* self)
    {
        uint buffer;
        buffer = (uint)(*(int*)((nint)self + 4));
        if(buffer != 0u )
        {
            delete((void*)buffer);
        }
        *(int*)((nint)self + 4) = 0;
        *(int*)((nint)self + 8) = 0;
        *(int*)((nint)self + 12) = 0;
    }

    /// <summary>
    /// Same count formula as GetVectorSize, including the 0 result for a null first pointer.
    /// </summary>
    internal static uint GetNetworkPtrVectorSize(NetworkPtrVector* self)
    {
        int count;
        uint first;
        first = (uint)(*(int*)((nint)self + 4));
        if(first == 0u )
        {
            count = 0;
        }
        else
        {
            count = *(int*)((nint)self + 8) - (int)first >> 2;
        }
        return (uint)count;
    }

    /// <summary>
    /// A tree container's end iterator is its head node, read from offset 4; iteration stops when
    /// the node pointer equals it.
    /// </summary>
    internal static IntMap.iterator* GetIntMapEnd(IntMap* self, IntMap.iterator* result)
    {
        *(int*)result = *(int*)((nint)self + 4);
        return result;
    }

    internal static MapBase.iterator* GetMapBaseEnd(MapBase* self, MapBase.iterator* result)
    {
        *(int*)result = *(int*)((nint)self + 4);
        return result;
    }

    internal static FileIdentEntryContainer.iterator* GetFileIdentEntryEnd(FileIdentEntryContainer* self, FileIdentEntryContainer.iterator* result)
    {
        *(int*)result = *(int*)((nint)self + 4);
        return result;
    }

    /// <summary>
    /// A new list gets a freshly bought head node at offset 4 and a count of zero at 8. That head
    /// is the end position GetDatabasePtrListEnd returns.
    /// </summary>
    internal static DatabasePtrList* InitializeDatabasePtrList(DatabasePtrList* self)
    {
        *(int*)((nint)self + 4) = (int)BuyDatabasePtrListHead(self);
        *(int*)((nint)self + 8) = 0;
        return self;
    }

    /// <summary>
    /// All node and head cleanup is left to TidyDatabasePtrList.
    /// </summary>
    internal static void ReleaseDatabasePtrList(DatabasePtrList* self)
    {
        TidyDatabasePtrList(self);
    }

    /// <summary>
    /// A shared pointer keeps its target in its first field; this reads the target without touching
    /// any count.
    /// </summary>
    internal static VNetworkInfo* GetSharedPointerTarget(NetworkInfoSharedPtr* self)
    {
        return (VNetworkInfo*)(*(int*)self);
    }

    /// <summary>
    /// The iterator stores a node pointer, and the element lives 12 bytes into the node, after the
    /// three links.
    /// </summary>
    internal static FileIdentEntry* GetIteratorValue(FileIdentEntryContainer.iterator* self)
    {
        return (FileIdentEntry*)(*(int*)self + 12);
    }

    /// <summary>
    /// Moving forward reuses the const iterator's increment routine, since both iterator kinds
    /// share the same single-pointer layout.
    /// </summary>
    internal static FileIdentEntryContainer.iterator* AdvanceIterator(FileIdentEntryContainer.iterator* self)
    {
        IncrementFileIdentEntryConstIterator((FileIdentEntryContainer.const_iterator*)self);
        return self;
    }

    /// <summary>
    /// Two iterators are equal exactly when they point at the same node; element contents are not
    /// compared.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool AreIteratorsEqual(FileIdentEntryContainer.const_iterator* self, FileIdentEntryContainer.const_iterator* _Right)
    {
        return *(int*)self == *(int*)_Right;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool AreIteratorsNotEqual(FileIdentEntryContainer.const_iterator* self, FileIdentEntryContainer.const_iterator* _Right)
    {
        return *(int*)self != *(int*)_Right;
    }

    internal static IntMapEntry* GetIteratorNode(IntMap.iterator* self)
    {
        return (IntMapEntry*)(*(int*)self + 12);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool AreConstIteratorsEqual(IntMap.const_iterator* self, IntMap.const_iterator* _Right)
    {
        return *(int*)self == *(int*)_Right;
    }

    internal static MapBaseEntry* GetMapIteratorNode(MapBase.iterator* self)
    {
        return (MapBaseEntry*)(*(int*)self + 12);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool AreMapConstIteratorsEqual(MapBase.const_iterator* self, MapBase.const_iterator* _Right)
    {
        return *(int*)self == *(int*)_Right;
    }

    /// <summary>
    /// The count argument is ignored and the whole block is released through delete.
    /// </summary>
    internal static void DeallocateDatabaseArray(BufferHolder* self, IDatabase** _Ptr, uint count)
    {
        delete(_Ptr);
    }

    internal static void DeallocateNetworkArray(MemoryBlock* self, IDBNetwork** _Ptr, uint count)
    {
        delete(_Ptr);
    }

    /// <summary>
    /// IntMap nodes use the same links, with color at 20 and the nil byte at 21 that FreeSetSubtree
    /// tests.
    /// </summary>
    internal static sbyte* GetSetColorPointer(IntMapTree._Node* _Pnode)
    {
        return (sbyte*)((nint)_Pnode + 20);
    }

    internal static IntMapTree._Node** GetSetLeftLink(IntMapTree._Node* _Pnode)
    {
        return (IntMapTree._Node**)_Pnode;
    }

    internal static IntMapTree._Node** GetSetParentLink(IntMapTree._Node* _Pnode)
    {
        return (IntMapTree._Node**)((nint)_Pnode + 4);
    }

    internal static IntMapTree._Node** GetSetRightLink(IntMapTree._Node* _Pnode)
    {
        return (IntMapTree._Node**)((nint)_Pnode + 8);
    }

    /// <summary>
    /// Root slot of the IntMap tree: the head pointer at offset 4, then that head's parent field.
    /// </summary>
    internal static IntMapTree._Node** GetSetHeadLink(IntMap* self)
    {
        return (IntMapTree._Node**)(*(int*)((nint)self + 4) + 4);
    }

    internal static void DeallocateSetNode(IntMapNodeAllocator* self, IntMapTree._Node* _Ptr, uint count)
    {
        delete(_Ptr);
    }

    /// <summary>
    /// MapBase nodes share the same layout: color at 20, nil at 21.
    /// </summary>
    internal static sbyte* GetMapColorPointer(MapBaseTree._Node* _Pnode)
    {
        return (sbyte*)((nint)_Pnode + 20);
    }

    internal static MapBaseTree._Node** GetMapLeftLink(MapBaseTree._Node* _Pnode)
    {
        return (MapBaseTree._Node**)_Pnode;
    }

    internal static MapBaseTree._Node** GetMapParentLink(MapBaseTree._Node* _Pnode)
    {
        return (MapBaseTree._Node**)((nint)_Pnode + 4);
    }

    internal static MapBaseTree._Node** GetMapRightLink(MapBaseTree._Node* _Pnode)
    {
        return (MapBaseTree._Node**)((nint)_Pnode + 8);
    }

    internal static MapBaseTree._Node** GetMapHeadLink(MapBase* self)
    {
        return (MapBaseTree._Node**)(*(int*)((nint)self + 4) + 4);
    }

    internal static void DeallocateMapNode(MapBaseNodeAllocator* self, MapBaseTree._Node* _Ptr, uint count)
    {
        delete(_Ptr);
    }

    /// <summary>
    /// The end of the database list is its head node. List values sit at offset 8 of a node, as
    /// GetDatabaseIteratorTarget reads them, not at 12 as in tree nodes.
    /// </summary>
    internal static DatabasePtrList.iterator* GetDatabasePtrListEnd(DatabasePtrList* self, DatabasePtrList.iterator* result)
    {
        *(int*)result = *(int*)((nint)self + 4);
        return result;
    }

    internal static IDatabase** GetDatabaseIteratorTarget(DatabasePtrList.iterator* self)
    {
        return (IDatabase**)(*(int*)self + 8);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool AreDatabasePtrListIteratorsNotEqual(DatabasePtrList.const_iterator* self, DatabasePtrList.const_iterator* _Right)
    {
        return *(int*)self != *(int*)_Right;
    }

    /// <summary>
    /// FileIdent entry nodes keep links at 0, 4 and 8 and the value at 12, but the larger value
    /// moves color to 44 and the nil flag to 45.
    /// </summary>
    internal static FileIdentEntryTree._Node** GetTreeLeftLink(FileIdentEntryTree._Node* _Pnode)
    {
        return (FileIdentEntryTree._Node**)_Pnode;
    }

    internal static FileIdentEntryTree._Node** GetTreeParentLink(FileIdentEntryTree._Node* _Pnode)
    {
        return (FileIdentEntryTree._Node**)((nint)_Pnode + 4);
    }

    internal static FileIdentEntryTree._Node** GetTreeRightLink(FileIdentEntryTree._Node* _Pnode)
    {
        return (FileIdentEntryTree._Node**)((nint)_Pnode + 8);
    }

    internal static void DeallocateTreeNode(FileIdentEntryNodeAllocator* self, FileIdentEntryTree._Node* _Ptr, uint count)
    {
        delete(_Ptr);
    }

    /// <summary>
    /// The count is ignored and the node is freed with delete.
    /// </summary>
    internal static void DeallocateHeaderNode(hf* self, hd._Node* _Ptr, uint count)
    {
        delete(_Ptr);
    }

    internal static IDatabase** GetDatabaseConstIteratorTarget(DatabasePtrList.const_iterator* self)
    {
        return (IDatabase**)(*(int*)self + 8);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool AreDatabasePtrListIteratorsEqual(DatabasePtrList.const_iterator* self, DatabasePtrList.const_iterator* _Right)
    {
        return *(int*)self == *(int*)_Right;
    }

    internal static sbyte* GetTreeNodeColorPointer(FileIdentEntryTree._Node* _Pnode)
    {
        return (sbyte*)((nint)_Pnode + 44);
    }

    /// <summary>
    /// Same erase pattern as FreeTreeNodes, with the nil flag at 45. Each stored FileIdent has its
    /// strings destroyed by DestroyFileIdentStrings before its node is deleted.
    /// </summary>
    internal static void FreeTreeSubtree(FileIdentEntryContainer* self, FileIdentEntryTree._Node* _Rootnode)
    {
        FileIdentEntryTree._Node* node;
        node = _Rootnode;
        if((*(sbyte*)((nint)_Rootnode + 45))==0)
        {
            do
            {
                FreeTreeSubtree(self, (FileIdentEntryTree._Node*)(*(int*)((nint)node + 8)));
                FileIdentEntry* value;
                node = (FileIdentEntryTree._Node*)(*(int*)node);
                value = (FileIdentEntry*)((nint)_Rootnode + 12);
                DestroyFileIdentStrings((FileIdentStructure_t*)value);
                delete(_Rootnode);
                _Rootnode = node;
            }
            while (*(sbyte*)((nint)node + 45)==0) ;
        }
    }

    internal static FileIdentEntryTree._Node** GetTreeHeadLink(FileIdentEntryContainer* self)
    {
        return (FileIdentEntryTree._Node**)(*(int*)((nint)self + 4) + 4);
    }

    /// <summary>
    /// Destroys only the strings of the value at offset 12. The node memory stays allocated until a
    /// separate call such as DeallocateTreeNode frees it.
    /// </summary>
    internal static void ReleaseTreeNodeValue(FileIdentEntryNodeAllocator* self, FileIdentEntryTree._Node* _Ptr)
    {
        FileIdentEntry* value;
        value = (FileIdentEntry*)((nint)_Ptr + 12);
        DestroyFileIdentStrings((FileIdentStructure_t*)value);
    }

    /// <summary>
    /// Erase pattern for IntMap nodes; their values need no teardown, so nodes are only deleted.
    /// </summary>
    internal static void FreeSetSubtree(IntMap* self, IntMapTree._Node* _Rootnode)
    {
        IntMapTree._Node* node;
        node = _Rootnode;
        if((*(sbyte*)((nint)_Rootnode + 21))==0)
        {
            do
            {
                FreeSetSubtree(self, (IntMapTree._Node*)(*(int*)((nint)node + 8)));
                node = (IntMapTree._Node*)(*(int*)node);
                delete(_Rootnode);
                _Rootnode = node;
            }
            while (*(sbyte*)((nint)node + 21)==0) ;
        }
    }

    /// <summary>
    /// Same plain erase for MapBase nodes.
    /// </summary>
    internal static void FreeMapSubtree(MapBase* self, MapBaseTree._Node* _Rootnode)
    {
        MapBaseTree._Node* node;
        node = _Rootnode;
        if((*(sbyte*)((nint)_Rootnode + 21))==0)
        {
            do
            {
                FreeMapSubtree(self, (MapBaseTree._Node*)(*(int*)((nint)node + 8)));
                node = (MapBaseTree._Node*)(*(int*)node);
                delete(_Rootnode);
                _Rootnode = node;
            }
            while (*(sbyte*)((nint)node + 21)==0) ;
        }
    }

    /// <summary>
    /// Copies the range into uninitialized storage at _Ptr, passing the vector as the allocator,
    /// and returns the result of CopyDatabaseRangeUninitialized.
    /// </summary>
    internal static IDatabase** CopyDatabaseRange(DatabasePtrVector* self, DatabasePtrConstIterator _First, DatabasePtrConstIterator _Last, IDatabase** _Ptr)
    {
        return CopyDatabaseRangeUninitialized(_First, _Last, _Ptr, (BufferHolder*)self);
    }

    /// <summary>
    /// Same uninitialized copy for network pointers, with the vector acting as the memory block.
    /// </summary>
    internal static IDBNetwork** CopyNetworkRange(NetworkPtrVector* self, NetworkPtrConstIterator _First, NetworkPtrConstIterator _Last, IDBNetwork** _Ptr)
    {
        return CopyNetworkRangeUninitialized(_First, _Last, _Ptr, (MemoryBlock*)self);
    }

    internal static void ReleaseFileIdent(hk* self)
    {
        DestroyFileIdentStrings((FileIdentStructure_t*)self);
    }

    internal static void ReleaseFileIdentValue(FileIdentEntry* self)
    {
        DestroyFileIdentStrings((FileIdentStructure_t*)self);
    }

    internal static void ReleaseHeldFileIdentContainer(hl* self)
    {
        TidyHeldFileIdentContainer((HeldFileIdentContainer*)self);
    }

    /// <summary>
    /// Case-insensitive multibyte comparison that returns a negative, zero or positive value.
    /// Unlike the other string helpers, psz is not checked for null first.
    /// </summary>
    internal static int CompareStringCaseInsensitive(CStringHandle* self, sbyte* psz)
    {
        return _mbsicmp((byte*)(*(int*)self), (byte*)psz);
    }

    internal static NodeIdentStore.iterator* GetNodeIdentStoreEnd(NodeIdentStore* self, NodeIdentStore.iterator* result)
    {
        *(int*)result = *(int*)((nint)self + 4);
        return result;
    }

    /// <summary>
    /// Tree containers store their element count at offset 8, so size is a single read rather than
    /// a walk.
    /// </summary>
    internal static uint GetTreeSize(FileIdentEntryContainer* self)
    {
        return (uint)(*(int*)((nint)self + 8));
    }

    /// <summary>
    /// Setting the node pointer to zero leaves an iterator that points at no node and compares
    /// unequal to any real node, including the head used as end.
    /// </summary>
    internal static FileIdentEntryContainer.iterator* ResetTreeIterator(FileIdentEntryContainer.iterator* self)
    {
        *(int*)self = 0;
        return self;
    }

    /// <summary>
    /// Stores the two pointed-to pointers side by side: the first at offset 0, the second at 4.
    /// </summary>
    internal static SignalConversionPair* PairSignalConversion(SignalConversionPair* self, VSignalValueConversion** _Val1, TmpSignalValueConversionEnv** _Val2)
    {
        *(int*)self = *(int*)_Val1;
        *(int*)((nint)self + 4) = *(int*)_Val2;
        return self;
    }

    internal static SignalRuntimePair* PairSignalRuntime(SignalRuntimePair* self, VSignalRuntimeValue** _Val1, TmpSignalRuntimeValueEnv** _Val2)
    {
        *(int*)self = *(int*)_Val1;
        *(int*)((nint)self + 4) = *(int*)_Val2;
        return self;
    }

    internal static NodeIdentHolder* GetNodeIdentStoreIteratorNode(NodeIdentStore.iterator* self)
    {
        return (NodeIdentHolder*)(*(int*)self + 12);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool AreNodeIdentStoreConstIteratorsEqual(NodeIdentStore.const_iterator* self, NodeIdentStore.const_iterator* _Right)
    {
        return *(int*)self == *(int*)_Right;
    }

    internal static hl* ConstructHeldFileIdentContainer(hl* self)
    {
        InitializeHeldFileIdentContainer((HeldFileIdentContainer*)self);
        return self;
    }

    internal static HeldFileIdentContainer.iterator* GetHeldFileIdentEnd(HeldFileIdentContainer* self, HeldFileIdentContainer.iterator* result)
    {
        *(int*)result = *(int*)((nint)self + 4);
        return result;
    }

    internal static uint GetHeldFileIdentSize(HeldFileIdentContainer* self)
    {
        return (uint)(*(int*)((nint)self + 8));
    }

    internal static HeldFileIdentContainer.iterator* ResetHeldFileIdentIterator(HeldFileIdentContainer.iterator* self)
    {
        *(int*)self = 0;
        return self;
    }

    internal static FileIdentEntry* GetHeldFileIdentIteratorValue(HeldFileIdentContainer.iterator* self)
    {
        return (FileIdentEntry*)(*(int*)self + 12);
    }

    internal static HeldFileIdentContainer.iterator* AdvanceHeldFileIdentIterator(HeldFileIdentContainer.iterator* self)
    {
        IncrementHeldFileIdentConstIterator((HeldFileIdentContainer.const_iterator*)self);
        return self;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool AreHeldFileIdentConstIteratorsNotEqual(HeldFileIdentContainer.const_iterator* self, HeldFileIdentContainer.const_iterator* _Right)
    {
        return *(int*)self != *(int*)_Right;
    }

    /// <summary>
    /// NodeIdentStore nodes carry a larger value, so their color byte sits at offset 48.
    /// </summary>
    internal static sbyte* GetNodeIdentStoreColorPointer(hp._Node* _Pnode)
    {
        return (sbyte*)((nint)_Pnode + 48);
    }

    internal static hp._Node** GetNodeIdentStoreLeftLink(hp._Node* _Pnode)
    {
        return (hp._Node**)_Pnode;
    }

    internal static hp._Node** GetNodeIdentStoreParentLink(hp._Node* _Pnode)
    {
        return (hp._Node**)((nint)_Pnode + 4);
    }

    internal static hp._Node** GetNodeIdentStoreRightLink(hp._Node* _Pnode)
    {
        return (hp._Node**)((nint)_Pnode + 8);
    }

    internal static hp._Node** GetNodeIdentStoreHeadLink(NodeIdentStore* self)
    {
        return (hp._Node**)(*(int*)((nint)self + 4) + 4);
    }

    internal static void DeallocateNodeIdentStoreNode(hq* self, hp._Node* _Ptr, uint count)
    {
        delete(_Ptr);
    }

    /// <summary>
    /// The comparison is unsigned, so 0xFFFFFFFF counts as greater than 1, even though the same
    /// bits as a signed int would be -1 and smaller.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsLessUint(UIntLessComparer* self, uint* _Left, uint* _Right)
    {
        return (uint)(*(int*)_Left) < (uint)(*(int*)_Right);
    }

    internal static NodeIdentStore.iterator* AdvanceNodeIdentStoreIterator(NodeIdentStore.iterator* self)
    {
        IncrementNodeIdentStoreConstIterator((NodeIdentStore.const_iterator*)self);
        return self;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool AreHeldFileIdentConstIteratorsEqual(HeldFileIdentContainer.const_iterator* self, HeldFileIdentContainer.const_iterator* _Right)
    {
        return *(int*)self == *(int*)_Right;
    }

    internal static HeldFileIdentTree._Node** GetSetNodeLeftLink(HeldFileIdentTree._Node* _Pnode)
    {
        return (HeldFileIdentTree._Node**)_Pnode;
    }

    internal static HeldFileIdentTree._Node** GetSetNodeParentLink(HeldFileIdentTree._Node* _Pnode)
    {
        return (HeldFileIdentTree._Node**)((nint)_Pnode + 4);
    }

    internal static HeldFileIdentTree._Node** GetSetNodeRightLink(HeldFileIdentTree._Node* _Pnode)
    {
        return (HeldFileIdentTree._Node**)((nint)_Pnode + 8);
    }

    internal static void DeallocateSetTreeNode(HeldFileIdentNodeAllocator* self, HeldFileIdentTree._Node* _Ptr, uint count)
    {
        delete(_Ptr);
    }

    /// <summary>
    /// Nil flag of a held FileIdent node, the byte the erase loop in FreeHeldFileIdentSubtree
    /// tests.
    /// </summary>
    internal static sbyte* GetSetNodeIsNilPointer(HeldFileIdentTree._Node* _Pnode)
    {
        return (sbyte*)((nint)_Pnode + 45);
    }

    internal static HeldFileIdentTree._Node** GetHeldFileIdentHeadLink(HeldFileIdentContainer* self)
    {
        return (HeldFileIdentTree._Node**)(*(int*)((nint)self + 4) + 4);
    }

    internal static sbyte* GetSetNodeColorPointer(HeldFileIdentTree._Node* _Pnode)
    {
        return (sbyte*)((nint)_Pnode + 44);
    }

    /// <summary>
    /// Same erase pattern as FreeTreeSubtree, for the held FileIdent tree: right subtree first,
    /// then strings destroyed, node deleted and the walk moved left.
    /// </summary>
    internal static void FreeHeldFileIdentSubtree(HeldFileIdentContainer* self, HeldFileIdentTree._Node* _Rootnode)
    {
        HeldFileIdentTree._Node* node;
        node = _Rootnode;
        if((*(sbyte*)((nint)_Rootnode + 45))==0)
        {
            do
            {
                FreeHeldFileIdentSubtree(self, (HeldFileIdentTree._Node*)(*(int*)((nint)node + 8)));
                FileIdentEntry* value;
                node = (HeldFileIdentTree._Node*)(*(int*)node);
                value = (FileIdentEntry*)((nint)_Rootnode + 12);
                DestroyFileIdentStrings((FileIdentStructure_t*)value);
                delete(_Rootnode);
                _Rootnode = node;
            }
            while (*(sbyte*)((nint)node + 45)==0) ;
        }
    }

    internal static void ReleaseSetTreeNodeValue(HeldFileIdentNodeAllocator* self, HeldFileIdentTree._Node* _Ptr)
    {
        FileIdentEntry* value;
        value = (FileIdentEntry*)((nint)_Ptr + 12);
        DestroyFileIdentStrings((FileIdentStructure_t*)value);
    }

    /// <summary>
    /// Steps back one node through the const iterator's decrement routine and returns self.
    /// </summary>
    internal static HeldFileIdentContainer.iterator* DecrementHeldFileIdentIterator(HeldFileIdentContainer.iterator* self)
    {
        DecrementHeldFileIdentConstIterator((HeldFileIdentContainer.const_iterator*)self);
        return self;
    }

    internal static sp_any_pointer* AssignNetworkInfoPointer(sp_any_pointer* self, VNetworkInfo* pointer)
    {
        return self;
    }

    internal static sp_any_pointer* AssignDatabaseEnvironmentPointer(sp_any_pointer* self, VDatabaseEnvironmentCOM* pointer)
    {
        return self;
    }

    internal static void ReleaseFileIdentSlot(hv* self)
    {
        DestroyFileIdentStrings((FileIdentStructure_t*)self);
    }

    internal static void ReleaseFileIdentNode(NodeIdentHolder* self)
    {
        DestroyFileIdentStrings((FileIdentStructure_t*)self);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool AreSetIteratorsNotEqual(hg* self, hg* _Right)
    {
        return *(int*)self != *(int*)_Right;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool AreRawIteratorsNotEqual(hh* self, hh* _Right)
    {
        return *(int*)self != *(int*)_Right;
    }

    internal static NodeIdentStore.iterator* ResetNodeIdentStoreIterator(NodeIdentStore.iterator* self)
    {
        *(int*)self = 0;
        return self;
    }

    internal static hu* GetSelfPointer(hu* self)
    {
        return self;
    }

    internal static hu* GetSelfPointerWithOffset(hu* self, int /* unused */ offset)
    {
        return self;
    }

    /// <summary>
    /// The FileIdent record of a held node starts at offset 12, right after the three links.
    /// </summary>
    internal static FileIdentStructure_t* GetFileIdentFromNode(HeldFileIdentTree._Node* _Pnode)
    {
        return (FileIdentStructure_t*)((nint)_Pnode + 12);
    }

    internal static FileIdentStructure_t* CastToFileIdent(FileIdentEntry* _Val)
    {
        return (FileIdentStructure_t*)_Val;
    }

    /// <summary>
    /// The leading pool-level part is copied first (strings through AssignCString, then three flag
    /// bytes). The four 32-bit fields at offsets 16, 20, 24 and 28 are then copied bit for bit.
    /// </summary>
    internal static DatabaseOpenInfos_InterfaceLevel* CopyInterfaceLevelInfos(DatabaseOpenInfos_InterfaceLevel* self, DatabaseOpenInfos_InterfaceLevel* source)
    {
        CopyPoolLevelInfos((DatabaseOpenInfos_PoolLevel*)self, (DatabaseOpenInfos_PoolLevel*)source);
        *(int*)((nint)self + 16) = *(int*)((nint)source + 16);
        *(int*)((nint)self + 20) = *(int*)((nint)source + 20);
        *(int*)((nint)self + 24) = *(int*)((nint)source + 24);
        *(int*)((nint)self + 28) = *(int*)((nint)source + 28);
        return self;
    }

    internal static void ReleaseTreeContainer(ii* self)
    {
        TidyTreeContainer((TreeContainer*)self);
    }

    /// <summary>
    /// The three strings at offsets 0, 4 and 8 go through AssignCString so their buffers are
    /// managed by the string routines. The flag bytes at 12, 13 and 14 are plain copies.
    /// </summary>
    internal static DatabaseOpenInfos_PoolLevel* CopyPoolLevelInfos(DatabaseOpenInfos_PoolLevel* self, DatabaseOpenInfos_PoolLevel* source)
    {
        AssignCString((ElementDescriptor*)self, (ElementDescriptor*)source);
        AssignCString((ElementDescriptor*)((nint)self + 4), (ElementDescriptor*)((nint)source + 4));
        AssignCString((ElementDescriptor*)((nint)self + 8), (ElementDescriptor*)((nint)source + 8));
        *(byte*)((nint)self + 12) = *(byte*)((nint)source + 12);
        *(byte*)((nint)self + 13) = *(byte*)((nint)source + 13);
        *(byte*)((nint)self + 14) = *(byte*)((nint)source + 14);
        return self;
    }

    internal static uint GetNodeIdentStoreSize(NodeIdentStore* self)
    {
        return (uint)(*(int*)((nint)self + 8));
    }

    internal static DatabasePtrList.const_iterator* GetDatabasePtrListConstEnd(DatabasePtrList* self, DatabasePtrList.const_iterator* result)
    {
        *(int*)result = *(int*)((nint)self + 4);
        return result;
    }

    /// <summary>
    /// The second slot receives the integer value itself, while the first receives the pointer that
    /// _Val1 refers to.
    /// </summary>
    internal static IteratorPair* PairBusinessObjectManager(IteratorPair* self, VBusinessObjectManager** _Val1, int* _Val2)
    {
        *(int*)self = *(int*)_Val1;
        *(int*)((nint)self + 4) = *_Val2;
        return self;
    }

    /// <summary>
    /// Unlike AssignDatabaseSetHandle, this stores the address of the handle slot rather than the
    /// pointer held in it.
    /// </summary>
    internal static dv* AssignSharedHandle(dv* self, ej** handle)
    {
        *(int*)self = (int)handle;
        return self;
    }

    internal static DatabaseSetPointer* AssignDatabaseSetHandle(DatabaseSetPointer* self, IDatabaseSet** handle)
    {
        *(int*)self = *(int*)handle;
        return self;
    }

    /// <summary>
    /// Adds one to the index stored at offset 4 and returns the same object viewed as a database
    /// set link.
    /// </summary>
    internal static DatabaseSetLink* IncrementIndexIterator(IndexIterator* self)
    {
        *(int*)((nint)self + 4) = *(int*)((nint)self + 4) +1;
        return (DatabaseSetLink*)self;
    }

    /// <summary>
    /// Setup is handed to InitializeTreeContainer, and self is returned for chaining.
    /// </summary>
    internal static ii* ConstructTreeContainer(ii* self)
    {
        InitializeTreeContainer((TreeContainer*)self);
        return self;
    }

    /// <summary>
    /// Same rule as the other containers: the head node at offset 4 serves as end.
    /// </summary>
    internal static TreeContainer.iterator* GetTreeContainerEnd(TreeContainer* self, TreeContainer.iterator* result)
    {
        *(int*)result = *(int*)((nint)self + 4);
        return result;
    }

    /// <summary>
    /// Element count read directly from offset 8.
    /// </summary>
    internal static uint GetTreeContainerSize(TreeContainer* self)
    {
        return (uint)(*(int*)((nint)self + 8));
    }

    internal static TreeContainer.iterator* ResetTreeContainerIterator(TreeContainer.iterator* self)
    {
        *(int*)self = 0;
        return self;
    }
}
