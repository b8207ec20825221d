/*
 * Low-level helpers that work on native containers and runtime objects through raw 32-bit pointer
 * arithmetic, where every pointer is read and written as an int. Vector-like objects keep first,
 * last and end pointers in int slots 1 to 3, and a zero first pointer means the vector is empty.
 * Sizes come from last minus first, and capacities from end minus first, divided by the element
 * width: 4 for pointer and uint elements, 28 for records, 1 for bytes. Tree nodes keep left,
 * parent and right links at byte offsets 0, 4 and 8, with their value from byte 12. Copy helpers
 * return the far edge of the range they wrote, so a caller can chain them; pool allocators grow a
 * byte vector before handing out its data pointer.
 */
using System;
using System.Runtime.InteropServices;

internal unsafe static partial class Module1
{
	/// <summary>
	/// Reads the node pointer stored in the iterator's first int and skips three ints (12 bytes)
	/// past the node's left, parent and right links to reach the stored value.
	/// </summary>
	internal static std.NodeIdentHolder* GetTreeContainerIteratorValue(std.TreeContainer.iterator* _This)
	{
		return (std.NodeIdentHolder*)((int*)(void*)(*(int*)_This) + 3);
	}

	/// <summary>
	/// Steps the iterator in place through the const-iterator routine, which sees the same
	/// first-int node pointer, and returns the same iterator so the call can be chained.
	/// </summary>
	internal static std.TreeContainer.iterator* DecrementTreeContainerIterator(std.TreeContainer.iterator* _This)
	{
		DecrementTreeContainerConstIterator((std.TreeContainer.const_iterator*)_This);
		return _This;
	}

	/// <summary>
	/// Two tree iterators differ exactly when their node pointers (first int) differ; no other
	/// state is compared.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool TreeIteratorsNotEqual(std.TreeContainer.const_iterator* _This, std.TreeContainer.const_iterator* _Right)
	{
		return *(int*)_This != *(int*)_Right;
	}

	/// <summary>
	/// Fills rather than copies: each of the _Count 4-byte slots from _Ptr receives the same
	/// pointer value read from *_Val. The return value is the end of the filled range, for example
	/// _Ptr plus 12 bytes when _Count is 3; with _Count 0 nothing is written and _Ptr comes back.
	/// </summary>
	internal static ComBridge.IDatabase** CopyDatabasePointers(std.DatabasePtrVector* _This, ComBridge.IDatabase** _Ptr, uint _Count, ComBridge.IDatabase** _Val)
	{
		ComBridge.IDatabase** result = _Ptr;
		for (uint remaining = _Count; remaining > 0; remaining--)
		{
			*(int*)result = *(int*)_Val;
			result = (ComBridge.IDatabase**)((int*)result + 1);
		}
		return (ComBridge.IDatabase**)((int)(_Count * 4) + (int)_Ptr);
	}

	/// <summary>
	/// Same fill as CopyDatabasePointers but for network pointers: _Count slots all get *_Val, and
	/// the end of the filled range is returned.
	/// </summary>
	internal static ComBridge.IDBNetwork** CopyNetworkPointers(std.NetworkPtrVector* _This, ComBridge.IDBNetwork** _Ptr, uint _Count, ComBridge.IDBNetwork** _Val)
	{
		ComBridge.IDBNetwork** result = _Ptr;
		for (uint remaining = _Count; remaining > 0; remaining--)
		{
			*(int*)result = *(int*)_Val;
			result = (ComBridge.IDBNetwork**)((int*)result + 1);
		}
		return (ComBridge.IDBNetwork**)((int)(_Count * 4) + (int)_Ptr);
	}

	/// <summary>
	/// The left link sits at byte 0 of the node, so the node address is itself the link's address.
	/// </summary>
	internal static std.io._Node** GetNodeLeftLink(std.io._Node* _Pnode)
	{
		return (std.io._Node**)_Pnode;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool TreeIteratorsEqual(std.TreeContainer.const_iterator* _This, std.TreeContainer.const_iterator* _Right)
	{
		return *(int*)_This == *(int*)_Right;
	}

	/// <summary>
	/// The parent link is the second int of the node (byte 4).
	/// </summary>
	internal static std.io._Node** GetNodeParentLink(std.io._Node* _Pnode)
	{
		return (std.io._Node**)((int*)_Pnode + 1);
	}

	/// <summary>
	/// The right link is the third int of the node (byte 8).
	/// </summary>
	internal static std.io._Node** GetNodeRightLink(std.io._Node* _Pnode)
	{
		return (std.io._Node**)((int*)_Pnode + 2);
	}

	/// <summary>
	/// _Count is ignored; the node is released with a single delete.
	/// </summary>
	internal static void FreeTreeNode(std.NodeAllocator* _This, std.io._Node* _Ptr, uint _Count)
	{
		delete(_Ptr);
	}

	/// <summary>
	/// The nil flag is the byte at offset 49; a zero value marks a real node, which is the test
	/// EraseSubtree loops on.
	/// </summary>
	internal static sbyte* GetNodeNilFlag(std.io._Node* _Pnode)
	{
		return (sbyte*)((byte*)_Pnode + 49);
	}

	/// <summary>
	/// Reads the node pointer held in the container's second int, then returns the address of that
	/// node's parent-link slot at byte 4.
	/// </summary>
	internal static std.io._Node** GetTreeHeadLink(std.TreeContainer* _This)
	{
		return (std.io._Node**)(*(int*)((int*)_This + 1) + 4);
	}

	/// <summary>
	/// Int slot 12 is byte 48, the byte just before the nil flag at 49.
	/// </summary>
	internal static sbyte* GetNodeColorFlag(std.io._Node* _Pnode)
	{
		return (sbyte*)((int*)_Pnode + 12);
	}

	/// <summary>
	/// Frees a whole subtree without deep recursion on both sides. Each pass recurses into the
	/// right child, steps to the left child, destroys the current node's strings at byte 12,
	/// deletes the node, and then repeats with the left child. Recursion depth therefore follows
	/// right links only, and the loop stops when it reaches a node whose nil flag is set.
	/// </summary>
	internal static void EraseSubtree(std.TreeContainer* _This, std.io._Node* _Rootnode)
	{
		std.io._Node* node = _Rootnode;
		while (*(sbyte*)((byte*)node + 49) == 0)
		{
			// The right child (byte 8) must be erased before the current node is deleted, because
			// its pointer lives inside the node being freed.
			EraseSubtree(_This, (std.io._Node*)*(int*)((byte*)node + 8));
			// The left link is saved in node before the delete for the same reason.
			node = (std.io._Node*)*(int*)node;
			DestroyFileIdentStrings((DataManagement.FileIdentStructure_t*)((byte*)_Rootnode + 12));
			delete(_Rootnode);
			_Rootnode = node;
		}
	}

	/// <summary>
	/// Runs only the value's cleanup at byte 12; the node memory itself is left for FreeTreeNode.
	/// </summary>
	internal static void DestroyNodeValue(std.NodeAllocator* _This, std.io._Node* _Ptr)
	{
		DestroyFileIdentStrings((DataManagement.FileIdentStructure_t*)((byte*)_Ptr + 12));
	}

	internal static std.TreeContainer.iterator* IncrementTreeIterator(std.TreeContainer.iterator* _This)
	{
		IncrementTreeContainerConstIterator((std.TreeContainer.const_iterator*)_This);
		return _This;
	}

	internal static ComBridge.IDatabaseSet** CastToDatabaseSet(boost.foreach_detail_.auto_any_base* baseObject)
	{
		return (ComBridge.IDatabaseSet**)baseObject;
	}

	/// <summary>
	/// The first int takes the pointer held in r, and the second int is cleared to zero.
	/// </summary>
	internal static ComBridge.DatabaseSetLink* InitializeDatabaseSetLink(ComBridge.DatabaseSetLink* _This, ComBridge.IDatabaseSet** r)
	{
		*(int*)_This = *(int*)r;
		*((int*)_This + 1) = 0;
		return _This;
	}

	internal static ComBridge.DatabaseSetLink* CastToDatabaseSetLink(boost.foreach_detail_.auto_any_base* baseObject)
	{
		return (ComBridge.DatabaseSetLink*)baseObject;
	}

	/// <summary>
	/// Both ints must match; the second int is compared first, and the first int is checked only
	/// when the second ints are equal.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IndexIteratorsEqual(boost.IndexIterator* lhs, boost.IndexIterator* rhs)
	{
		return *((int*)lhs + 1) == *((int*)rhs + 1) && *(int*)lhs == *(int*)rhs;
	}

	/// <summary>
	/// The element count is the byte distance divided by 4 (&gt;&gt; 2), for example 20 bytes give
	/// 5 pointers. memmove_s is used, so overlapping source and destination are tolerated. The end
	/// of the destination range is returned, and an empty range returns _Ptr without touching
	/// memory.
	/// </summary>
	internal static ComBridge.IDatabase** CopyDatabaseRange(std.DatabasePtrVector* _This, ComBridge.IDatabase** _First, ComBridge.IDatabase** _Last, ComBridge.IDatabase** _Ptr)
	{
		uint count = (uint)((int)_Last - (int)_First >> 2);
		int byteCount = (int)count * 4;
		ComBridge.IDatabase** result = (ComBridge.IDatabase**)((int)_Ptr + byteCount);
		if (count > 0)
		{
			memmove_s(_Ptr, (uint)byteCount, _First, (uint)byteCount);
		}
		return result;
	}

	/// <summary>
	/// Copies [_First, _Last) so that it ends just before _Dest, and returns the new start. For
	/// example, 3 pointers with _Dest at 0x100 land at 0xF4 to 0x100, and 0xF4 is returned. memmove
	/// keeps this correct when the ranges overlap.
	/// </summary>
	internal static ComBridge.IDatabase** MoveDatabaseRangeBackward(ComBridge.IDatabase** _First, ComBridge.IDatabase** _Last, ComBridge.IDatabase** _Dest)
	{
		int count = (int)_Last - (int)_First >> 2;
		int byteCount = count * 4;
		ComBridge.IDatabase** result = (ComBridge.IDatabase**)((int)_Dest - byteCount);
		if (count > 0)
		{
			memmove_s(result, (uint)byteCount, _First, (uint)byteCount);
		}
		return result;
	}

	/// <summary>
	/// Network-pointer twin of CopyDatabaseRange: it moves count*4 bytes to _Ptr and returns the
	/// end of the destination.
	/// </summary>
	internal static ComBridge.IDBNetwork** CopyNetworkRange(std.NetworkPtrVector* _This, ComBridge.IDBNetwork** _First, ComBridge.IDBNetwork** _Last, ComBridge.IDBNetwork** _Ptr)
	{
		uint count = (uint)((int)_Last - (int)_First >> 2);
		int byteCount = (int)count * 4;
		ComBridge.IDBNetwork** result = (ComBridge.IDBNetwork**)((int)_Ptr + byteCount);
		if (count > 0)
		{
			memmove_s(_Ptr, (uint)byteCount, _First, (uint)byteCount);
		}
		return result;
	}

	/// <summary>
	/// Network-pointer twin of MoveDatabaseRangeBackward: the copy ends at _Dest, and its start is
	/// returned.
	/// </summary>
	internal static ComBridge.IDBNetwork** MoveNetworkRangeBackward(ComBridge.IDBNetwork** _First, ComBridge.IDBNetwork** _Last, ComBridge.IDBNetwork** _Dest)
	{
		int count = (int)_Last - (int)_First >> 2;
		int byteCount = count * 4;
		ComBridge.IDBNetwork** result = (ComBridge.IDBNetwork**)((int)_Dest - byteCount);
		if (count > 0)
		{
			memmove_s(result, (uint)byteCount, _First, (uint)byteCount);
		}
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool NodeIdentStoreIteratorsNotEqual(std.NodeIdentStore.const_iterator* _This, std.NodeIdentStore.const_iterator* _Right)
	{
		return *(int*)_This != *(int*)_Right;
	}

	internal static std.IdentityHolder* IdentityPointer(std.IdentityHolder* _This)
	{
		return _This;
	}

	/// <summary>
	/// _Offset is not used; the pointer comes back unchanged.
	/// </summary>
	internal static std.IdentityHolder* IdentityPointerWithOffset(std.IdentityHolder* _This, int _Offset)
	{
		return _This;
	}

	/// <summary>
	/// The value begins 12 bytes into the node, the same offset used by
	/// GetTreeContainerIteratorValue and EraseSubtree.
	/// </summary>
	internal static DataManagement.FileIdentStructure_t* GetNodeFileIdent(std.io._Node* _Pnode)
	{
		return (DataManagement.FileIdentStructure_t*)((byte*)_Pnode + 12);
	}

	internal static DataManagement.FileIdentStructure_t* CastToFileIdent(std.NodeIdentHolder* _Val)
	{
		return (DataManagement.FileIdentStructure_t*)_Val;
	}

	/// <summary>
	/// The reference count lives in int slot 2 (byte 8) of the module object.
	/// </summary>
	internal static int GetModuleRefCount(ATL.CAtlModule* _This)
	{
		return *(int*)((int*)_This + 2);
	}

	/// <summary>
	/// Interlocked so that concurrent callers each see a distinct result; the decremented value is
	/// returned.
	/// </summary>
	internal static int DecrementModuleRefCount(ATL.CAtlModule* _This)
	{
		return InterlockedDecrement((int*)((int*)_This + 2));
	}

	internal static int IncrementModuleRefCount(ATL.CAtlModule* _This)
	{
		return InterlockedIncrement((int*)((int*)_This + 2));
	}

	/// <summary>
	/// Empty body: nothing is released.
	/// </summary>
	internal static void ReleaseSharedCount(boost.detail.shared_count* _This, boost.detail.sp_any_pointer _First, boost.detail.sp_any_pointer _Second)
	{
	}

	/// <summary>
	/// Empty two-argument delete; the construct helpers below call it on failure, so it frees
	/// nothing.
	/// </summary>
	internal static void delete(void* __ptr, void* __formal)
	{
	}

	/// <summary>
	/// Returns 0 on success. The exception filter matches one specific exception code only and
	/// turns it into the error code returned below; any other exception propagates to the caller.
	/// </summary>
	internal static int InitializeCriticalSectionSafe(ATL.CComCriticalSection* _This)
	{
		try
		{
			InitializeCriticalSection((_RTL_CRITICAL_SECTION*)_This);
			return 0;
		}
		catch when (-1073741801 == System.Runtime.InteropServices.Marshal.GetExceptionCode())
		{
			return -2147024882;
		}
	}

	/// <summary>
	/// The initialized flag is the byte at int slot 6 (byte 24). It is cleared before deletion, so
	/// a second call finds it zero and does nothing.
	/// </summary>
	internal static void DeleteCriticalSectionIfInitialized(ATL.CComAutoDeleteCriticalSection* _This)
	{
		sbyte* initialized = (sbyte*)((int*)_This + 6);
		if (*initialized != 0)
		{
			*initialized = 0;
			DeleteCriticalSection((_RTL_CRITICAL_SECTION*)_This);
		}
	}

	/// <summary>
	/// The GCHandle is stored as an int in the first slot. It is rebuilt from that int, freed, and
	/// then the slot is zeroed, so the stored value no longer refers to the freed handle.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	internal static void FreeGcHandle(GcHandleHolder2* _This)
	{
		System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)_This);
		handle.Free();
		*(int*)_This = 0;
	}

	/// <summary>
	/// Maps the thread's last Win32 error to an HRESULT and throws it.
	/// </summary>
	internal static void ThrowLastWin32Error()
	{
		uint hr;
		uint lastError = GetLastError();
		// Values that are zero or negative as an int are passed through unchanged.
		if ((int)lastError <= 0)
		{
			hr = lastError;
		}
		else
		{
			// Positive codes keep their low 16 bits inside a fixed high part; for example, error 5
			// becomes 0x80070005.
			hr = (lastError & 0xFFFF) | 0x80070000u;
		}
		AtlThrow((int)hr);
	}

	/// <summary>
	/// Arranges for DestroyAtlModuleAtExit to run when the process shuts down.
	/// </summary>
	internal static void RegisterExitCallback()
	{
		_atexit_m(&DestroyAtlModuleAtExit);
	}

	/// <summary>
	/// Points *ppBuff at storage of at least nLength bytes. The caller's inline buffer is used when
	/// nLength fits in nFixedBufferLength, and heap memory otherwise. Null arguments and a negative
	/// length throw before anything changes.
	/// </summary>
	internal static void EnsureFixedBuffer(sbyte** ppBuff, int nLength, sbyte* pszFixedBuffer, int nFixedBufferLength)
	{
		if (ppBuff == null)
		{
			AtlThrow(-2147024809);
		}
		if (nLength < 0)
		{
			AtlThrow(-2147024809);
		}
		if (pszFixedBuffer == null)
		{
			AtlThrow(-2147024809);
		}
		uint currentBuffer = (uint)(*(int*)ppBuff);
		int newBuffer;
		// The current buffer is on the heap. If the new size needs more than the inline buffer,
		// the heap block is resized with zeroing; otherwise the heap block is freed and the inline
		// buffer is used again.
		if ((int)currentBuffer != (int)pszFixedBuffer)
		{
			if (nLength > nFixedBufferLength)
			{
				// If _recalloc fails, it throws here and *ppBuff still holds the old block.
				sbyte* reallocated = (sbyte*)_recalloc((void*)currentBuffer, (uint)nLength, 1u);
				if (reallocated == null)
				{
					AtlThrow(-2147024882);
				}
				*(int*)ppBuff = (int)reallocated;
			}
			else
			{
				free((void*)currentBuffer);
				newBuffer = (int)pszFixedBuffer;
				*(int*)ppBuff = newBuffer;
			}
		}
		else if (nLength > nFixedBufferLength)
		{
			// Moving off the inline buffer, for example nLength 10000 against a 4096-byte fixed
			// buffer, allocates a fresh zeroed block.
			newBuffer = (int)calloc((uint)nLength, 1u);
			*(int*)ppBuff = newBuffer;
		}
		else
		{
			*(int*)ppBuff = (int)pszFixedBuffer;
		}
		// This catches a failed calloc on the path above, which has no check of its own.
		if (*(int*)ppBuff == 0)
		{
			AtlThrow(-2147024882);
		}
	}

	/// <summary>
	/// Clears the storage first, then deletes the block held in int slot 1 and zeroes that slot.
	/// </summary>
	internal static void ReleaseStringConverter(FileReaders.FIBEX.NETStringConverter* _This)
	{
		ClearBufferStorage((std.BufferStorage*)_This);
		int* field = (int*)_This + 1;
		delete((void*)(uint)(*field));
		*field = 0;
	}

	/// <summary>
	/// Deletes the block at first (when there is one) and zeroes first, last and end. No
	/// per-element destruction happens, because the elements are bytes.
	/// </summary>
	internal static void ResetVectorStorage(std.ByteVectorStorage* _This)
	{
		int* firstSlot = (int*)((int*)_This + 1);
		uint first = (uint)(*(int*)firstSlot);
		if (first != 0)
		{
			delete((void*)first);
		}
		*(int*)firstSlot = 0;
		*(int*)((int*)_This + 2) = 0;
		*(int*)((int*)_This + 3) = 0;
	}

	/// <summary>
	/// The byte count is last minus first, and a vector with no buffer reports 0.
	/// </summary>
	internal static uint GetBufferSize(std.ByteVectorStorage* _This)
	{
		uint first = (uint)(*(int*)((int*)_This + 1));
		int size;
		if (first == 0)
		{
			size = 0;
		}
		else
		{
			size = *(int*)((int*)_This + 2) - (int)first;
		}
		return (uint)size;
	}

	/// <summary>
	/// Clears the contents, then deletes the block held in slot 1 and zeroes that slot.
	/// </summary>
	internal static void ReleaseBufferStorage(std.BufferStorage* _This)
	{
		ClearBufferStorage(_This);
		int* firstSlot = (int*)((int*)_This + 1);
		delete((void*)(uint)(*(int*)firstSlot));
		*(int*)firstSlot = 0;
	}

	internal static void ClearRecordVector(std.RecordVector* _This)
	{
		ClearAllRecords(_This);
	}

	/// <summary>
	/// Records are 28 bytes each, so a 140-byte span counts 5 records.
	/// </summary>
	internal static uint GetRecordCount(std.RecordVector* _This)
	{
		uint first = (uint)(*(int*)((int*)_This + 1));
		int count;
		if (first == 0)
		{
			count = 0;
		}
		else
		{
			count = (*(int*)((int*)_This + 2) - (int)first) / 28;
		}
		return (uint)count;
	}

	/// <summary>
	/// Frees the buffer only when it is not the inline storage that starts at int slot 1; it pairs
	/// with EnsureFixedBuffer.
	/// </summary>
	internal static void FreeConvertedString(ATL.ConvertedString* _This)
	{
		sbyte* buffer = (sbyte*)*(int*)_This;
		if (buffer != (int*)_This + 1)
		{
			free(buffer);
		}
	}

	/// <summary>
	/// Same sequence as ResetVectorStorage: delete first when set, then zero first, last and end.
	/// </summary>
	internal static void ResetVectorStorageCopy(std.ByteVectorStorage* _This)
	{
		int* firstSlot = (int*)((int*)_This + 1);
		uint first = (uint)(*(int*)firstSlot);
		if (first != 0)
		{
			delete((void*)first);
		}
		*(int*)firstSlot = 0;
		*(int*)((int*)_This + 2) = 0;
		*(int*)((int*)_This + 3) = 0;
	}

	/// <summary>
	/// The pointers are zeroed first, so a zero capacity leaves an empty vector and returns false.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool AllocateRecords(std.RecordVector* _This, uint _Capacity)
	{
		*(int*)((int*)_This + 1) = 0;
		*(int*)((int*)_This + 2) = 0;
		*(int*)((int*)_This + 3) = 0;
		if (_Capacity == 0)
		{
			return false;
		}
		// 153391689 is the largest count whose 28-byte total fits in 32 bits (153391689 * 28 =
		// 4294967292).
		if (153391689u < _Capacity)
		{
			ThrowVectorTooLong();
		}
		// The vector starts empty with room for the full capacity: first and last point at the
		// buffer, and end is buffer + _Capacity*28, for example +84 for 3 records.
		int buffer = (int)AllocateNativeValues((std.RecordAllocator*)_This, _Capacity);
		*(int*)((int*)_This + 1) = buffer;
		*(int*)((int*)_This + 2) = buffer;
		*(int*)((int*)_This + 3) = (int)_Capacity * 28 + buffer;
		return true;
	}

	/// <summary>
	/// Runs each record's destructor in 28-byte steps over [_First, _Last) and frees no memory; an
	/// empty range does nothing.
	/// </summary>
	internal static void DestroyRecordRange(std.RecordVector* _This, std.NativeValue* _First, std.NativeValue* _Last)
	{
		std.NativeValue* current = _First;
		if (current != _Last)
		{
			do
			{
				DestroyNativeValue(current);
				current = (std.NativeValue*)((byte*)current + 28);
			}
			while (current != _Last);
		}
	}

	/// <summary>
	/// Destroys every live record, deletes the block, and leaves first, last and end all zero. A
	/// vector that was never allocated is only re-zeroed.
	/// </summary>
	internal static void ClearAllRecords(std.RecordVector* _This)
	{
		int* firstSlot = (int*)((int*)_This + 1);
		uint first = (uint)(*(int*)firstSlot);
		if (first != 0)
		{
			std.NativeValue* end = (std.NativeValue*)(*(int*)((int*)_This + 2));
			std.NativeValue* current = (std.NativeValue*)first;
			if (current != end)
			{
				do
				{
					DestroyNativeValue(current);
					current = (std.NativeValue*)((byte*)current + 28);
				}
				while (current != end);
			}
			delete((void*)(uint)(*(int*)((int*)_This + 1)));
		}
		*(int*)firstSlot = 0;
		*(int*)((int*)_This + 2) = 0;
		*(int*)((int*)_This + 3) = 0;
	}

	/// <summary>
	/// _Count is ignored; the record block is released with a single delete.
	/// </summary>
	internal static void FreeRecordNode(std.RecordAllocator* _This, std.NativeValue* _Ptr, uint _Count)
	{
		delete(_Ptr);
	}

	/// <summary>
	/// Converts a wide string to the given code page, writing into the buffer that
	/// EnsureFixedBuffer manages. A null input stores a null buffer pointer and returns.
	/// </summary>
	internal static void ConvertWideToMultiByte(ATL.ConvertedString* _This, char* psz, uint nConvertCodePage)
	{
		if (psz == null)
		{
			*(int*)_This = 0;
			return;
		}
		// The length includes the terminator, so the converted output is terminated as well.
		int length = lstrlenW(psz) + 1;
		// The first attempt reserves 4 bytes per character; for example, "abc" gives length 4 and
		// 16 bytes, which fits in the 4096-byte inline buffer.
		int bufferSize = length << 2;
		EnsureFixedBuffer((sbyte**)_This, bufferSize, (sbyte*)((int*)_This + 1), 4096);
		if (WideCharToMultiByte(nConvertCodePage, 0u, psz, length, (sbyte*)*(int*)_This, bufferSize, null, null) == 0)
		{
			// Only an insufficient-buffer failure is retried: the exact size is queried, the
			// buffer is resized, and the conversion runs once more.
			if (GetLastError() == ERROR_INSUFFICIENT_BUFFER)
			{
				bufferSize = WideCharToMultiByte(nConvertCodePage, 0u, psz, length, null, 0, null, null);
				EnsureFixedBuffer((sbyte**)_This, bufferSize, (sbyte*)((int*)_This + 1), 4096);
				if (WideCharToMultiByte(nConvertCodePage, 0u, psz, length, (sbyte*)*(int*)_This, bufferSize, null, null) != 0)
				{
					return;
				}
			}
			// This is reached for any other failure, or when the retry also fails.
			ThrowLastWin32Error();
		}
	}

	/// <summary>
	/// _Count is ignored; the list node is released with a single delete.
	/// </summary>
	internal static void FreeListNode(std.ListNodeAllocator* _This, std.mo._Node* _Ptr, uint _Count)
	{
		delete(_Ptr);
	}

	/// <summary>
	/// _Count is ignored; the byte block is released with a single delete.
	/// </summary>
	internal static void FreeByteBlock(std.ByteAllocator* _This, byte* _Ptr, uint _Count)
	{
		delete(_Ptr);
	}

	/// <summary>
	/// The end iterator holds the map's head node pointer, read from int slot 1.
	/// </summary>
	internal static std.UintVectorMap.iterator* GetUintVectorMapEnd(std.UintVectorMap* _This, std.UintVectorMap.iterator* _Val)
	{
		*(int*)_Val = *(int*)((int*)_This + 1);
		return _Val;
	}

	internal static void FreeMpNode(std.MpAllocator* _This, std.mp._Node* _Ptr, uint _Count)
	{
		delete(_Ptr);
	}

	/// <summary>
	/// Grows the byte vector held at int slot 3 of the store by additionalSpace bytes. The store's
	/// int slot 4 is that vector's first pointer, and it is copied into slot 9 and into
	/// *pPoolObjectStruct after the resize, because a reallocation can move it.
	/// </summary>
	internal static void AllocateFlexRayWakeUp(DataManagement.FlexRayWakeUpStore* _This, uint additionalSpace, InternalStorage.FlexRay.FlexRayWakeUp** pPoolObjectStruct)
	{
		std.ByteVector* buffer = (std.ByteVector*)((int*)_This + 3);
		uint first = (uint)(*(int*)((int*)buffer + 1));
		int size;
		if (first == 0)
		{
			size = 0;
		}
		else
		{
			size = *(int*)((int*)buffer + 2) - (int)first;
		}
		// The required size is the current byte size plus the request; for example, 40 + 24 = 64.
		uint newSize = (uint)size + additionalSpace;
		std.ByteVector* capacityBuffer = (std.ByteVector*)((int*)_This + 3);
		uint capacityFirst = (uint)(*(int*)((int*)capacityBuffer + 1));
		int capacity;
		if (capacityFirst == 0)
		{
			capacity = 0;
		}
		else
		{
			capacity = *(int*)((int*)capacityBuffer + 3) - (int)capacityFirst;
		}
		// If capacity falls short, for example 48 < 64, twice the required size (128) is reserved,
		// so repeated small requests do not reallocate every time.
		if ((uint)capacity < newSize)
		{
			ReserveRecordBuffer((std.ByteVector*)((int*)_This + 3), newSize << 1);
		}
		ResizeRecordBuffer((std.ByteVector*)((int*)_This + 3), newSize, 0);
		int poolObject = *(int*)((int*)_This + 4);
		*(int*)((int*)_This + 9) = poolObject;
		*(int*)pPoolObjectStruct = poolObject;
	}

	internal static std.UintVectorMap.iterator* AdvanceUintVectorMapIterator(std.UintVectorMap.iterator* _This)
	{
		IncrementUintVectorMapConstIterator((std.UintVectorMap.const_iterator*)_This);
		return _This;
	}

	/// <summary>
	/// The uint count is the byte span shifted right by 2, for example 32 bytes give 8.
	/// </summary>
	internal static uint GetUintCount(std.UintVector* _This)
	{
		uint first = (uint)(*(int*)((int*)_This + 1));
		int count;
		if (first == 0)
		{
			count = 0;
		}
		else
		{
			count = *(int*)((int*)_This + 2) - (int)first >> 2;
		}
		return (uint)count;
	}

	/// <summary>
	/// Copy-constructs a byte vector at _Ptr, and a null _Ptr does nothing. If the copy throws, the
	/// finally block calls the empty two-argument delete, so no memory is released.
	/// </summary>
	internal static void ConstructByteVectorAt(std.ByteVectorConstructor* _This, std.ByteVectorStorage* _Ptr, std.ByteVectorStorage* _Val)
	{
		void* memory = _Ptr;
		std.ByteVectorStorage* target = _Ptr;
		bool constructed = false;
		try
		{
			if (_Ptr == null)
			{
				constructed = true;
				return;
			}
			CopyConstructByteVector(_Ptr, _Val);
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete(target, memory);
			}
		}
	}

	/// <summary>
	/// Writes the byte at *_Val into _Count consecutive bytes and returns _Ptr + _Count.
	/// </summary>
	internal static byte* FillBytes(std.ByteVectorStorage* _This, byte* _Ptr, uint _Count, byte* _Val)
	{
		byte* current = _Ptr;
		for (uint remaining = _Count; remaining > 0; remaining--)
		{
			*current = *_Val;
			current++;
		}
		return _Ptr + (int)_Count;
	}

	/// <summary>
	/// The byte count is last minus first, or 0 when there is no buffer.
	/// </summary>
	internal static uint GetByteCount(std.ByteVector* _This)
	{
		uint first = (uint)(*(int*)((int*)_This + 1));
		int count;
		if (first == 0)
		{
			count = 0;
		}
		else
		{
			count = *(int*)((int*)_This + 2) - (int)first;
		}
		return (uint)count;
	}

	/// <summary>
	/// Same placement-construct sequence as ConstructByteVectorAt, here for a record vector.
	/// </summary>
	internal static void ConstructRecordVectorAt(std.RecordVectorConstructor* _This, std.RecordVector* _Ptr, std.RecordVector* _Val)
	{
		void* memory = _Ptr;
		std.RecordVector* target = _Ptr;
		bool constructed = false;
		try
		{
			if (_Ptr == null)
			{
				constructed = true;
				return;
			}
			CopyConstructNativeValueVector(_Ptr, _Val);
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete(target, memory);
			}
		}
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool LxNotEqual(std.LxValue* _This, std.LxValue* _Right)
	{
		return *(int*)_This != *(int*)_Right;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool UintVectorMapIteratorsEqual(std.UintVectorMap.const_iterator* _This, std.UintVectorMap.const_iterator* _Right)
	{
		return *(int*)_This == *(int*)_Right;
	}

	internal static std.mw._Node** GetMwLeftLink(std.mw._Node* _Pnode)
	{
		return (std.mw._Node**)_Pnode;
	}

	/// <summary>
	/// In these nodes the nil flag is at byte 33.
	/// </summary>
	internal static sbyte* GetMwNodeIsNil(std.mw._Node* _Pnode)
	{
		return (sbyte*)((byte*)_Pnode + 33);
	}

	internal static std.mw._Node** GetMwParentLink(std.mw._Node* _Pnode)
	{
		return (std.mw._Node**)((int*)_Pnode + 1);
	}

	internal static std.mw._Node** GetMwRightLink(std.mw._Node* _Pnode)
	{
		return (std.mw._Node**)((int*)_Pnode + 2);
	}

	/// <summary>
	/// Identical fill to FillBytes, for a ByteVector owner.
	/// </summary>
	internal static byte* FillBytesFromValue(std.ByteVector* _This, byte* _Ptr, uint _Count, byte* _Val)
	{
		byte* current = _Ptr;
		for (uint remaining = _Count; remaining > 0; remaining--)
		{
			*current = *_Val;
			current++;
		}
		return _Ptr + (int)_Count;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool MzNotEqual(std.MzValue* _This, std.MzValue* _Right)
	{
		return *(int*)_This != *(int*)_Right;
	}

	/// <summary>
	/// Copies last minus first bytes with memmove_s and returns the end of the destination.
	/// </summary>
	internal static byte* CopyByteRange(std.ByteVectorStorage* _This, byte* _First, byte* _Last, byte* _Ptr)
	{
		uint byteCount = (uint)((int)_Last - (int)_First);
		byte* result = _Ptr + (int)byteCount;
		if (byteCount > 0)
		{
			memmove_s(_Ptr, byteCount, _First, byteCount);
		}
		return result;
	}

	/// <summary>
	/// Places the bytes so that they end at _Dest and returns where they start; memmove tolerates
	/// overlap.
	/// </summary>
	internal static byte* MoveByteRangeBackward(byte* _First, byte* _Last, byte* _Dest)
	{
		int byteCount = (int)_Last - (int)_First;
		byte* result = _Dest - byteCount;
		if (byteCount > 0)
		{
			memmove_s(result, (uint)byteCount, _First, (uint)byteCount);
		}
		return result;
	}

	/// <summary>
	/// Assigns records one at a time from the back, 28 bytes per step. Walking from the back keeps
	/// an overlapping move toward higher addresses correct. The lowest written record is returned,
	/// and an empty range returns _Dest.
	/// </summary>
	internal static std.NativeValue* MoveRecordRangeBackward(std.NativeValue* _First, std.NativeValue* _Last, std.NativeValue* _Dest)
	{
		std.NativeValue* dest = _Dest;
		std.NativeValue* source = _Last;
		if (_First != _Last)
		{
			do
			{
				source = (std.NativeValue*)((byte*)source - 28);
				dest = (std.NativeValue*)((byte*)dest - 28);
				AssignNativeValue(dest, source);
			}
			while (source != _First);
		}
		return dest;
	}

	/// <summary>
	/// Forwards to the uninitialized-copy helper, passing _This reinterpreted as the range source.
	/// </summary>
	internal static byte* CopyWideRangeToBuffer(std.ByteVector* _This, std.WideRange _First, std.WideRange _Last, byte* _Ptr)
	{
		return CopyWideRangeUninitialized(_First, _Last, _Ptr, (DataManagement.RangeSource*)_This);
	}

	internal static byte* CopyByteRangeForward(std.ByteVector* _This, byte* _First, byte* _Last, byte* _Ptr)
	{
		uint byteCount = (uint)((int)_Last - (int)_First);
		byte* result = _Ptr + (int)byteCount;
		if (byteCount > 0)
		{
			memmove_s(_Ptr, byteCount, _First, byteCount);
		}
		return result;
	}

	/// <summary>
	/// Same growth and pool-pointer sequence as AllocateFlexRayWakeUp, for cluster records.
	/// </summary>
	internal static void AllocateFlexRayCluster(DataManagement.FlexRayClusterStore* _This, uint additionalSpace, InternalStorage.FlexRay.FlexRayCluster** pPoolObjectStruct)
	{
		std.ByteVector* buffer = (std.ByteVector*)((int*)_This + 3);
		uint first = (uint)(*(int*)((int*)buffer + 1));
		int size;
		if (first == 0)
		{
			size = 0;
		}
		else
		{
			size = *(int*)((int*)buffer + 2) - (int)first;
		}
		uint newSize = (uint)size + additionalSpace;
		std.ByteVector* capacityBuffer = (std.ByteVector*)((int*)_This + 3);
		uint capacityFirst = (uint)(*(int*)((int*)capacityBuffer + 1));
		int capacity;
		if (capacityFirst == 0)
		{
			capacity = 0;
		}
		else
		{
			capacity = *(int*)((int*)capacityBuffer + 3) - (int)capacityFirst;
		}
		if ((uint)capacity < newSize)
		{
			ReserveRecordBuffer((std.ByteVector*)((int*)_This + 3), newSize << 1);
		}
		ResizeRecordBuffer((std.ByteVector*)((int*)_This + 3), newSize, 0);
		int poolObject = *(int*)((int*)_This + 4);
		*(int*)((int*)_This + 9) = poolObject;
		*(int*)pPoolObjectStruct = poolObject;
	}

	/// <summary>
	/// Placement copy of one record; a null _Ptr does nothing, and the failure path calls the empty
	/// two-argument delete.
	/// </summary>
	internal static void ConstructRecordAt(std.RecordAllocator* _This, std.NativeValue* _Ptr, std.NativeValue* _Val)
	{
		void* memory = _Ptr;
		std.NativeValue* target = _Ptr;
		bool constructed = false;
		try
		{
			if (_Ptr == null)
			{
				constructed = true;
				return;
			}
			CopyConstructNativeValue(_Ptr, _Val);
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete(target, memory);
			}
		}
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool LyNotEqual(std.LyValue* _This, std.LyValue* _Right)
	{
		return *(int*)_This != *(int*)_Right;
	}

	internal static uint GetLinearEncodingSize(DataManagement.LinearEncodingStore* _This)
	{
		return GetLinearEncodingByteCount(_This);
	}

	internal static uint GetTextualEncodingSize(DataManagement.TextualEncodingStore* _This)
	{
		return GetTextualEncodingByteCount(_This);
	}

	/// <summary>
	/// Same growth and pool-pointer sequence as AllocateFlexRayWakeUp, for linear encodings.
	/// </summary>
	internal static void AllocateLinearEncoding(DataManagement.LinearEncodingStore* _This, uint additionalSpace, InternalStorage.Common.LinearEncoding** pPoolObjectStruct)
	{
		std.ByteVector* buffer = (std.ByteVector*)((int*)_This + 3);
		uint first = (uint)(*(int*)((int*)buffer + 1));
		int size;
		if (first == 0)
		{
			size = 0;
		}
		else
		{
			size = *(int*)((int*)buffer + 2) - (int)first;
		}
		uint newSize = (uint)size + additionalSpace;
		std.ByteVector* capacityBuffer = (std.ByteVector*)((int*)_This + 3);
		uint capacityFirst = (uint)(*(int*)((int*)capacityBuffer + 1));
		int capacity;
		if (capacityFirst == 0)
		{
			capacity = 0;
		}
		else
		{
			capacity = *(int*)((int*)capacityBuffer + 3) - (int)capacityFirst;
		}
		if ((uint)capacity < newSize)
		{
			ReserveRecordBuffer((std.ByteVector*)((int*)_This + 3), newSize << 1);
		}
		ResizeRecordBuffer((std.ByteVector*)((int*)_This + 3), newSize, 0);
		int poolObject = *(int*)((int*)_This + 4);
		*(int*)((int*)_This + 9) = poolObject;
		*(int*)pPoolObjectStruct = poolObject;
	}

	/// <summary>
	/// Same growth and pool-pointer sequence as AllocateFlexRayWakeUp, for textual encodings.
	/// </summary>
	internal static void AllocateTextualEncoding(DataManagement.TextualEncodingStore* _This, uint additionalSpace, InternalStorage.Common.TextualEncoding** pPoolObjectStruct)
	{
		std.ByteVector* buffer = (std.ByteVector*)((int*)_This + 3);
		uint first = (uint)(*(int*)((int*)buffer + 1));
		int size;
		if (first == 0)
		{
			size = 0;
		}
		else
		{
			size = *(int*)((int*)buffer + 2) - (int)first;
		}
		uint newSize = (uint)size + additionalSpace;
		std.ByteVector* capacityBuffer = (std.ByteVector*)((int*)_This + 3);
		uint capacityFirst = (uint)(*(int*)((int*)capacityBuffer + 1));
		int capacity;
		if (capacityFirst == 0)
		{
			capacity = 0;
		}
		else
		{
			capacity = *(int*)((int*)capacityBuffer + 3) - (int)capacityFirst;
		}
		if ((uint)capacity < newSize)
		{
			ReserveRecordBuffer((std.ByteVector*)((int*)_This + 3), newSize << 1);
		}
		ResizeRecordBuffer((std.ByteVector*)((int*)_This + 3), newSize, 0);
		int poolObject = *(int*)((int*)_This + 4);
		*(int*)((int*)_This + 9) = poolObject;
		*(int*)pPoolObjectStruct = poolObject;
	}

	/// <summary>
	/// Only zeroes first, last and end; any existing buffer is not released.
	/// </summary>
	internal static void ResetByteVector(std.ByteVector* _This)
	{
		int* firstSlot = (int*)_This + 1;
		*(int*)firstSlot = 0;
		*(int*)((int*)_This + 2) = 0;
		*(int*)((int*)_This + 3) = 0;
	}

	/// <summary>
	/// The vector starts at int slot 1 of the holder, so its first, last and end pointers sit at
	/// holder slots 2 to 4.
	/// </summary>
	internal static void ResetUintVectorHolder(std.UintVectorHolder* _This)
	{
		std.UintVector* vector = (std.UintVector*)((int*)_This + 1);
		*(int*)((int*)vector + 1) = 0;
		*(int*)((int*)vector + 2) = 0;
		*(int*)((int*)vector + 3) = 0;
	}

	/// <summary>
	/// The stored value starts at byte 12, right after the three links.
	/// </summary>
	internal static uint* GetMwNodeValuePointer(std.mw._Node* _Pnode)
	{
		return (uint*)((int*)_Pnode + 3);
	}

	/// <summary>
	/// The iterator's only state is its node pointer in the first int.
	/// </summary>
	internal static std.mw._Node* GetUintVectorMapIteratorNode(std.UintVectorMap.const_iterator* _This)
	{
		return (std.mw._Node*)*(int*)_This;
	}

	internal static void ResetUintVector(std.UintVector* _This)
	{
		int* firstSlot = (int*)((int*)_This + 1);
		*(int*)firstSlot = 0;
		*(int*)((int*)_This + 2) = 0;
		*(int*)((int*)_This + 3) = 0;
	}

	/// <summary>
	/// Reads the head node from int slot 1 and returns the address of its right link (byte 8).
	/// </summary>
	internal static std.mw._Node** GetUintVectorMapRightmostLink(std.UintVectorMap* _This)
	{
		return (std.mw._Node**)(*(int*)((int*)_This + 1) + 8);
	}

	internal static uint* CastToUintPointer(std.UintVectorHolder* _Val)
	{
		return (uint*)_Val;
	}

	internal static std.UintVectorMap.iterator* DecrementUintVectorMapIterator(std.UintVectorMap.iterator* _This)
	{
		DecrementUintVectorMapConstIterator((std.UintVectorMap.const_iterator*)_This);
		return _This;
	}

	/// <summary>
	/// Zeroes the pointers, and then returns false for a zero capacity, leaving the vector empty.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool AllocateUintBuffer(std.UintVector* _This, uint _Capacity)
	{
		*(int*)((int*)_This + 1) = 0;
		*(int*)((int*)_This + 2) = 0;
		*(int*)((int*)_This + 3) = 0;
		if (_Capacity == 0)
		{
			return false;
		}
		// 0x3FFFFFFF * 4 = 0xFFFFFFFC, so larger counts would overflow the byte size computed
		// next.
		if (0x3FFFFFFF < _Capacity)
		{
			ThrowUintVectorTooLong();
		}
		_Capacity <<= 2;
		// Memory is taken from the pool returned by CreateFastBuilderPool rather than from new;
		// end is set to buffer + bytes.
		int buffer = (int)AllocatePoolMemory(CreateFastBuilderPool(), _Capacity);
		*(int*)((int*)_This + 1) = buffer;
		*(int*)((int*)_This + 2) = buffer;
		*(int*)((int*)_This + 3) = (int)_Capacity + buffer;
		return true;
	}

	internal static sbyte* GetMwNodeColorFlag(std.mw._Node* _Pnode)
	{
		return (sbyte*)((int*)_Pnode + 8);
	}

	/// <summary>
	/// Reads the head node from int slot 1 and returns the address of its parent link (byte 4).
	/// </summary>
	internal static std.mw._Node** GetUintVectorMapRootLink(std.UintVectorMap* _This)
	{
		return (std.mw._Node**)(*(int*)((int*)_This + 1) + 4);
	}

	/// <summary>
	/// Forwards to the pool-object copy helper, passing _This reinterpreted as the range source.
	/// </summary>
	internal static InternalStorage.PoolObjectRep* CopyPoolObjectRange(std.UintVector* _This, std.PoolRangeIterator _First, std.PoolRangeIterator _Last, InternalStorage.PoolObjectRep* _Ptr)
	{
		return CopyPoolObjectRepRangeUninitialized(_First, _Last, _Ptr, (DataManagement.PoolRangeSource*)_This);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool NeValuesNotEqual(std.NeValue* _This, std.NeValue* _Right)
	{
		return *(int*)_This != *(int*)_Right;
	}

	/// <summary>
	/// Computes the integer range of a bitCount-bit field as doubles.
	/// </summary>
	internal static void GetPhysicalRangeDouble([MarshalAs(UnmanagedType.U1)] bool isSigned, int bitCount, ref double min, ref double max)
	{
		if (isSigned)
		{
			double exponent = (double)bitCount;
			// Signed ranges are -2^(n-1) to 2^(n-1)-1; for example, 8 bits give -128 and 127.
			// Unsigned ranges are 0 to 2^n-1, for example 255.
			max = Math.Pow(2.0, exponent) * 0.5 - 1.0;
			min = Math.Pow(2.0, exponent) * 0.5 * -1.0;
		}
		else
		{
			max = Math.Pow(2.0, (double)bitCount) - 1.0;
			min = 0.0;
		}
	}

	/// <summary>
	/// Computes the same ranges as GetPhysicalRangeDouble, but as longs.
	/// </summary>
	internal static void GetPhysicalRangeLong([MarshalAs(UnmanagedType.U1)] bool isSigned, int bitCount, ref long min, ref long max)
	{
		if (isSigned)
		{
			double exponent = (double)bitCount;
			// max is derived as -1 minus min. For 8 bits min is -128 and max is 127; for 64 bits
			// min is long.MinValue and max is long.MaxValue.
			max = -1 - (long)(Math.Pow(2.0, exponent) * -0.5);
			min = (long)(Math.Pow(2.0, exponent) * -0.5);
			return;
		}
		// 2^64 - 1 does not fit in a long, so 64 unsigned bits report -1, the all-ones bit
		// pattern.
		max = ((bitCount == 64) ? (-1) : ((long)Math.Pow(2.0, (double)bitCount) - 1));
		min = 0L;
	}

	/// <summary>
	/// Linear scaling: physical = raw * factor + offset; for example, raw 10, factor 0.5 and offset
	/// 2 give 7.
	/// </summary>
	internal static double ConvertRawToPhysical(long rawValue, double offset, double factor)
	{
		return (double)rawValue * factor + offset;
	}

	/// <summary>
	/// Inverts ConvertRawToPhysical. A zero factor returns 0 instead of dividing. Halfway cases
	/// round away from zero; for example, physical 5, offset 0 and factor 2 give 2.5, which becomes
	/// 3.
	/// </summary>
	internal static long ConvertPhysicalToRaw(double physValue, double offset, double factor)
	{
		if (factor == 0.0)
		{
			return 0L;
		}
		return (long)Math.Round((physValue - offset) / factor, 0, MidpointRounding.AwayFromZero);
	}
}
