/*
 * Supports a FIBEX reader whose data lives in native memory. It checks whether a set of frame
 * timings repeats on every cycle, processes one or two channels, copies streams, and manages
 * GCHandle slots that link native structs to managed readers and the document. Most remaining
 * methods are field accessors for native tree nodes: the node types shown keep their left, parent
 * and right links at offsets 0, 4 and 8, a key at 12 and a flag byte further out. Each container
 * keeps its head node pointer at offset 4, and that pointer also serves as its end iterator. The
 * Allocate methods share one growth routine over a byte vector at offset 12 of their owner and
 * hand back the start of its data, so pointers taken before a call must be re-read afterwards.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using ATL;
using DataManagement;
using FileReaders.FIBEX;
using InternalStorage.Common;
using InternalStorage.FlexRay;
using std;
using FrameTimingKey = FileReaders.FIBEX.FibexFrameScheduler.FrameTimingKey;

internal partial class Module1
{
	/// <summary>
	/// Returns true only when the dictionary does not hold exactly one entry and every key has
	/// mCycleRep 1 and mCycleOffset 0. For example, keys (rep 1, offset 0) and (rep 2, offset 0)
	/// give false once the second key is reached. The int values are never read; only the keys
	/// decide.
	/// </summary>
	internal static bool IsEveryCycleTiming(Dictionary<FrameTimingKey, int> timingList)
	{
		bool result;
		// A single timing entry is treated as not every-cycle, even if its repetition is 1 and its
		// offset is 0.
		if (timingList.Count == 1)
		{
			result = false;
		}
		else
		{
			bool allOffsetsZero = true;
			using (Dictionary<FrameTimingKey, int>.KeyCollection.Enumerator enumerator = timingList.Keys.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					FrameTimingKey frameTimingKey = enumerator.Current;
					if (frameTimingKey.mCycleOffset != 0)
					{
						// Once any offset is non-zero the flag stays false, so the check below
						// returns false on that same key.
						allOffsetsZero = false;
					}
					if (frameTimingKey.mCycleRep != 1 || !allOffsetsZero)
					{
						result = false;
						return result;
					}
				}
			}
			// Reached when the loop finds no failing key, including for an empty dictionary, which
			// therefore yields true.
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Channel 1 is always processed first, and channel 2 follows only when the document reports
	/// more than one channel. The document is reached through the GCHandle kept in the reader's
	/// native struct.
	/// </summary>
	internal static unsafe void ProcessChannels(FIBEXReader* self)
	{
		Module1.ProcessChannels(self, 1);
		// The int at offset 32 of the reader is a GCHandle value; its target must be a
		// FIBEXDocument or the cast throws.
		FIBEXDocument document = (FIBEXDocument)((GCHandle)new IntPtr(*(int*)((IntPtr)self + 32))).Target;
		if (document.Channels > 1)
		{
			Module1.ProcessChannels(self, 2);
		}
	}

	/// <summary>
	/// Copies everything from the current position of input to output in 32 KB chunks, until Read
	/// returns 0. Neither stream is rewound, flushed or closed here, so the caller owns positioning
	/// and disposal.
	/// </summary>
	internal static unsafe void CopyStream(FIBEXReader* self, Stream input, Stream output)
	{
		byte[] buffer = new byte[32768];
		int bytesRead = input.Read(buffer, 0, buffer.Length);
		// An input already at its end makes the first Read return 0, so nothing is written.
		if (bytesRead > 0)
		{
			do
			{
				// Only the bytesRead bytes just filled are written, so a short final read does not
				// copy stale buffer contents.
				output.Write(buffer, 0, bytesRead);
				bytesRead = input.Read(buffer, 0, buffer.Length);
			}
			while (bytesRead > 0);
		}
	}

	/// <summary>
	/// Prepares an empty container: offset 4 gets the head node returned by BuyNodeHeaderHead, and
	/// the word at offset 8 is cleared. Must run before any End or iterator accessor reads offset
	/// 4.
	/// </summary>
	internal static unsafe NodeHeader* InitNodeHeader(NodeHeader* self)
	{
		*(int*)((IntPtr)self + 4) = (int)Module1.BuyNodeHeaderHead(self);
		*(int*)((IntPtr)self + 8) = 0;
		return self;
	}

	/// <summary>
	/// Releases the container's contents through TidyNodeHeader; it does not free the NodeHeader
	/// struct itself.
	/// </summary>
	internal static unsafe void DestroyNodeHeader(NodeHeader* self)
	{
		Module1.TidyNodeHeader(self);
	}

	/// <summary>
	/// The first int of the struct holds a GCHandle value. It is freed and the slot is zeroed, so
	/// the box must not be freed or resolved again until a new handle is stored.
	/// </summary>
	[DebuggerStepThrough]
	internal static unsafe void FreeHandleBox(HandleBox* self)
	{
		GCHandle gchandle = (GCHandle)new IntPtr(*(int*)self);
		gchandle.Free();
		*(int*)self = 0;
	}

	[DebuggerStepThrough]
	internal static unsafe void FreeDocumentHandle(DocumentHandle* self)
	{
		GCHandle gchandle = (GCHandle)new IntPtr(*(int*)self);
		gchandle.Free();
		*(int*)self = 0;
	}

	/// <summary>
	/// Resolves the handle in the first int of the struct to its target. It does not free the
	/// handle, so it can be called any number of times while the handle is live.
	/// </summary>
	internal static unsafe FIBEXDocument GetDocument(DocumentHandle* self)
	{
		GCHandle gchandle = (GCHandle)new IntPtr(*(int*)self);
		return (FIBEXDocument)gchandle.Target;
	}

	/// <summary>
	/// Resolves the handle exactly as GetDocument does; both are safe to call repeatedly while the
	/// slot holds a live handle.
	/// </summary>
	internal static unsafe FIBEXDocument ToDocument(DocumentHandle* self)
	{
		GCHandle gchandle = (GCHandle)new IntPtr(*(int*)self);
		return (FIBEXDocument)gchandle.Target;
	}

	/// <summary>
	/// Same pattern as FreeHandleBox: the handle is freed, then the slot is zeroed so a stale value
	/// is not reused.
	/// </summary>
	[DebuggerStepThrough]
	internal static unsafe void FreeReaderHandle(ReaderHandle* self)
	{
		GCHandle gchandle = (GCHandle)new IntPtr(*(int*)self);
		gchandle.Free();
		*(int*)self = 0;
	}

	/// <summary>
	/// Casts the handle target to FrameReader; a target of another type throws
	/// InvalidCastException.
	/// </summary>
	internal static unsafe FrameReader GetFrameReader(ReaderHandle* self)
	{
		GCHandle gchandle = (GCHandle)new IntPtr(*(int*)self);
		return (FrameReader)gchandle.Target;
	}

	[DebuggerStepThrough]
	internal static unsafe void FreeScheduleHandle(ScheduleHandle* self)
	{
		GCHandle gchandle = (GCHandle)new IntPtr(*(int*)self);
		gchandle.Free();
		*(int*)self = 0;
	}

	internal static unsafe ScheduleReader GetScheduleReader(ScheduleHandle* self)
	{
		GCHandle gchandle = (GCHandle)new IntPtr(*(int*)self);
		return (ScheduleReader)gchandle.Target;
	}

	[DebuggerStepThrough]
	internal static unsafe void FreeNodeHandle(NodeHandle* self)
	{
		GCHandle gchandle = (GCHandle)new IntPtr(*(int*)self);
		gchandle.Free();
		*(int*)self = 0;
	}

	/// <summary>
	/// Repoints an already allocated handle at a new reader instead of allocating a handle, so the
	/// slot must already hold a live handle. It returns self so the call can be chained.
	/// </summary>
	[DebuggerStepThrough]
	internal static unsafe NodeHandle* AssignNodeReader(NodeHandle* self, NodeReader reader)
	{
		GCHandle gchandle = (GCHandle)new IntPtr(*(int*)self);
		gchandle.Target = reader;
		return self;
	}

	/// <summary>
	/// Pairs with AssignNodeReader: it returns whatever reader was last stored into the handle.
	/// </summary>
	internal static unsafe NodeReader GetNodeReader(NodeHandle* self)
	{
		GCHandle gchandle = (GCHandle)new IntPtr(*(int*)self);
		return (NodeReader)gchandle.Target;
	}

	[DebuggerStepThrough]
	internal static unsafe void FreeSignalHandle(SignalHandle* self)
	{
		GCHandle gchandle = (GCHandle)new IntPtr(*(int*)self);
		gchandle.Free();
		*(int*)self = 0;
	}

	/// <summary>
	/// Like AssignNodeReader, but for SignalReader targets; the existing handle is reused, not
	/// reallocated.
	/// </summary>
	[DebuggerStepThrough]
	internal static unsafe SignalHandle* AssignSignalReader(SignalHandle* self, SignalReader reader)
	{
		GCHandle gchandle = (GCHandle)new IntPtr(*(int*)self);
		gchandle.Target = reader;
		return self;
	}

	internal static unsafe SignalReader GetSignalReader(SignalHandle* self)
	{
		GCHandle gchandle = (GCHandle)new IntPtr(*(int*)self);
		return (SignalReader)gchandle.Target;
	}

	/// <summary>
	/// The Destroy methods only forward to their Tidy routine, which releases owned contents; the
	/// struct memory stays with the caller.
	/// </summary>
	internal static unsafe void DestroyNamedBuffer(NamedBuffer* self)
	{
		Module1.TidyNamedBuffer(self);
	}

	internal static unsafe void DestroyTextBuffer(TextBuffer* self)
	{
		Module1.TidyTextBuffer(self);
	}

	internal static unsafe void DestroyValueBuffer(ValueBuffer* self)
	{
		Module1.TidyValueBuffer(self);
	}

	/// <summary>
	/// Same setup as InitNodeHeader: head node from BuyNodeBufferHead at offset 4 and a cleared
	/// word at offset 8.
	/// </summary>
	internal static unsafe NodeBuffer* InitNodeBuffer(NodeBuffer* self)
	{
		*(int*)((IntPtr)self + 4) = (int)Module1.BuyNodeBufferHead(self);
		*(int*)((IntPtr)self + 8) = 0;
		return self;
	}

	internal static unsafe void DestroyNodeBuffer(NodeBuffer* self)
	{
		Module1.TidyNodeBuffer(self);
	}

	/// <summary>
	/// The end iterator wraps the head node pointer at offset 4, so comparing an iterator with it
	/// tests whether the traversal is past the last element.
	/// </summary>
	internal static unsafe FrameMap.iterator* FrameMapEnd(FrameMap* self, FrameMap.iterator* result)
	{
		*(int*)result = *(int*)((IntPtr)self + 4);
		return result;
	}

	internal static unsafe void DestroyByteBuffer(ByteBuffer* self)
	{
		Module1.TidyByteBuffer(self);
	}

	/// <summary>
	/// Two references differ when their stored node pointers differ; no node contents are compared.
	/// </summary>
	internal static unsafe bool NodeRefNotEqual(NodeHeader.NodeRef* self, NodeHeader.NodeRef* _Right)
	{
		return *(int*)self != *(int*)_Right;
	}

	/// <summary>
	/// Same setup as InitNodeHeader, with the head node obtained from BuyHandleListHead.
	/// </summary>
	internal static unsafe HandleList* InitHandleList(HandleList* self)
	{
		*(int*)((IntPtr)self + 4) = (int)Module1.BuyHandleListHead(self);
		*(int*)((IntPtr)self + 8) = 0;
		return self;
	}

	internal static unsafe void DestroyHandleList(HandleList* self)
	{
		Module1.TidyHandleList(self);
	}

	/// <summary>
	/// The entry embeds a HandleList at offset 4, after the pointer word at offset 0 that
	/// RootAsPduBuilder reads. Only the embedded list is tidied.
	/// </summary>
	internal static unsafe void DestroyHandleListEntry(HandleListEntry* self)
	{
		Module1.TidyHandleList((HandleList*)((IntPtr)self + 4));
	}

	/// <summary>
	/// Strict less-than ordering for int keys; the comparer instance is not used.
	/// </summary>
	internal static unsafe bool IntLess(IntLessComparer* self, int* _Left, int* _Right)
	{
		return *_Left < *_Right;
	}

	/// <summary>
	/// Orders C strings with _mbscmp and returns true when the left string sorts before the right.
	/// For example, "ABC" against "ABD" compares negative, so the result is true.
	/// </summary>
	internal static unsafe bool StringLess(StringLessComparer* self, CStringHandle* _Left, CStringHandle* _Right)
	{
		sbyte* rightString = (sbyte*)((void*)(*(int*)_Right));
		// Only the right pointer is checked: a null right string raises a COM error with a fixed
		// code, while the left pointer goes straight to _mbscmp.
		if (rightString == null)
		{
			Module1.ThrowComError(-2147467259);
		}
		return Module1._mbscmp((byte*)(*(int*)_Left), (byte*)rightString) < 0;
	}

	/// <summary>
	/// Keys of this node type sit at offset 12, directly after the three link pointers.
	/// </summary>
	internal static unsafe CStringHandle* SignalIndexNodeKey(SignalIndexTree._Node* _Pnode)
	{
		return (CStringHandle*)((IntPtr)_Pnode + 12);
	}

	internal static unsafe SignalTree.iterator* SignalTreeEnd(SignalTree* self, SignalTree.iterator* result)
	{
		*(int*)result = *(int*)((IntPtr)self + 4);
		return result;
	}

	/// <summary>
	/// Frame tree keys are uint values stored at offset 12 of the node.
	/// </summary>
	internal static unsafe uint* FrameNodeKey(FrameTree._Node* _Pnode)
	{
		return (uint*)((IntPtr)_Pnode + 12);
	}

	/// <summary>
	/// Grows the byte vector at offset 12 of the owner by additionalSpace bytes and writes the
	/// start of its data to pPoolObjectStruct. That pointer addresses the whole buffer, not only
	/// the added region. The vector's own fields are first (+4), last (+8) and end of storage
	/// (+12).
	/// </summary>
	internal static unsafe void AllocateDatabases(DatabaseStorage* self, uint additionalSpace, Database** pPoolObjectStruct)
	{
		ByteVector* buffer = (ByteVector*)((IntPtr)self + 12);
		uint first = (uint)(*(int*)((IntPtr)buffer + 4));
		int used;
		// A vector that has never allocated has a null first pointer, so used is taken as 0 rather
		// than computed from null pointers.
		if (first == 0u)
		{
			used = 0;
		}
		else
		{
			used = *(int*)((IntPtr)buffer + 8) - (int)first;
		}
		// Example: 100 bytes used and 40 requested give required = 140.
		uint required = (uint)used + additionalSpace;
		buffer = (ByteVector*)((IntPtr)self + 12);
		uint firstAgain = (uint)(*(int*)((IntPtr)buffer + 4));
		int capacity;
		if (firstAgain == 0u)
		{
			capacity = 0;
		}
		else
		{
			// Capacity is measured from first to end of storage, which is never less than used.
			capacity = *(int*)((IntPtr)buffer + 12) - (int)firstAgain;
		}
		// With capacity 128 and required 140, storage is reserved for 280 bytes. Doubling leaves
		// room so a series of small requests does not reallocate each time.
		if ((uint)capacity < required)
		{
			Module1.ReserveByteVector((ByteVector*)((IntPtr)self + 12), required << 1);
		}
		// The resize always runs, so the logical size becomes exactly required, with any new bytes
		// filled with 0.
		Module1.ResizeByteVector((ByteVector*)((IntPtr)self + 12), required, 0);
		// Offset 16 is the vector's first pointer, re-read after the reserve and resize because
		// either call can move the data. The same address is stored at offset 36 of the owner and
		// returned to the caller.
		int data = *(int*)((IntPtr)self + 16);
		*(int*)((IntPtr)self + 36) = data;
		*(int*)pPoolObjectStruct = data;
	}

	/// <summary>
	/// String tree keys are C string handles at offset 12, ordered by StringLess.
	/// </summary>
	internal static unsafe CStringHandle* StringNodeKey(StringTree._Node* _Pnode)
	{
		return (CStringHandle*)((IntPtr)_Pnode + 12);
	}

	internal static unsafe StringMap.iterator* StringMapEnd(StringMap* self, StringMap.iterator* result)
	{
		*(int*)result = *(int*)((IntPtr)self + 4);
		return result;
	}

	/// <summary>
	/// PduBuilder tree keys are PduBuilder pointers at offset 12, ordered by PduBuilderLess.
	/// </summary>
	internal static unsafe PduBuilder** PduBuilderNodeKey(PduBuilderTree._Node* _Pnode)
	{
		return (PduBuilder**)((IntPtr)_Pnode + 12);
	}

	internal static unsafe PduBuilderMap.iterator* PduBuilderMapEnd(PduBuilderMap* self, PduBuilderMap.iterator* result)
	{
		*(int*)result = *(int*)((IntPtr)self + 4);
		return result;
	}

	/// <summary>
	/// Orders by address, compared as unsigned: a builder at 0x1000 sorts before one at 0x2000. The
	/// order therefore follows allocation addresses, not builder contents.
	/// </summary>
	internal static unsafe bool PduBuilderLess(PduBuilderLessComparer* self, PduBuilder** _Left, PduBuilder** _Right)
	{
		return (uint)(*(int*)_Left) < (uint)(*(int*)_Right);
	}

	internal static unsafe CStringHandle* QzNodeKey(QzTree._Node* _Pnode)
	{
		return (CStringHandle*)((IntPtr)_Pnode + 12);
	}

	internal static unsafe PfSequence.iterator* PfSequenceEnd(PfSequence* self, PfSequence.iterator* result)
	{
		*(int*)result = *(int*)((IntPtr)self + 4);
		return result;
	}

	internal static unsafe int* IntNodeKey(IntTree._Node* _Pnode)
	{
		return (int*)((IntPtr)_Pnode + 12);
	}

	internal static unsafe IntKeyMap.iterator* IntKeyMapEnd(IntKeyMap* self, IntKeyMap.iterator* result)
	{
		*(int*)result = *(int*)((IntPtr)self + 4);
		return result;
	}

	/// <summary>
	/// The iterator Equal methods compare only the stored node pointers, so two iterators are equal
	/// exactly when they reference the same node, including the head node used as end.
	/// </summary>
	internal static unsafe bool FrameMapIteratorEqual(FrameMap.const_iterator* self, FrameMap.const_iterator* _Right)
	{
		return *(int*)self == *(int*)_Right;
	}

	/// <summary>
	/// Returns the node the iterator wraps; for the end iterator this is the head node, not an
	/// element.
	/// </summary>
	internal static unsafe FrameTree._Node* FrameMapIteratorNode(FrameMap.const_iterator* self)
	{
		return (FrameTree._Node*)(*(int*)self);
	}

	internal static unsafe bool IntKeyMapIteratorEqual(IntKeyMap.const_iterator* self, IntKeyMap.const_iterator* _Right)
	{
		return *(int*)self == *(int*)_Right;
	}

	internal static unsafe IntTree._Node* IntKeyMapIteratorNode(IntKeyMap.const_iterator* self)
	{
		return (IntTree._Node*)(*(int*)self);
	}

	internal static unsafe bool SignalTreeIteratorEqual(SignalTree.const_iterator* self, SignalTree.const_iterator* _Right)
	{
		return *(int*)self == *(int*)_Right;
	}

	internal static unsafe bool StringMapIteratorEqual(StringMap.const_iterator* self, StringMap.const_iterator* _Right)
	{
		return *(int*)self == *(int*)_Right;
	}

	internal static unsafe bool PduBuilderMapIteratorEqual(PduBuilderMap.const_iterator* self, PduBuilderMap.const_iterator* _Right)
	{
		return *(int*)self == *(int*)_Right;
	}

	internal static unsafe PduBuilderTree._Node* PduBuilderMapIteratorNode(PduBuilderMap.const_iterator* self)
	{
		return (PduBuilderTree._Node*)(*(int*)self);
	}

	internal static unsafe bool PfIteratorEqual(PfSequence.const_iterator* self, PfSequence.const_iterator* _Right)
	{
		return *(int*)self == *(int*)_Right;
	}

	/// <summary>
	/// Left link at offset 0, parent at 4 and right at 8. Every node accessor in this file uses
	/// this layout.
	/// </summary>
	internal static unsafe RdTree._Node** RdNodeLeft(RdTree._Node* _Pnode)
	{
		return (RdTree._Node**)_Pnode;
	}

	internal static unsafe RdTree._Node** RdNodeParent(RdTree._Node* _Pnode)
	{
		return (RdTree._Node**)((IntPtr)_Pnode + 4);
	}

	internal static unsafe RdTree._Node** RdNodeRight(RdTree._Node* _Pnode)
	{
		return (RdTree._Node**)((IntPtr)_Pnode + 8);
	}

	internal static unsafe PhSequence.iterator* PhSequenceEnd(PhSequence* self, PhSequence.iterator* result)
	{
		*(int*)result = *(int*)((IntPtr)self + 4);
		return result;
	}

	/// <summary>
	/// The Deallocate methods release one node with delete; the count and allocator arguments are
	/// not used.
	/// </summary>
	internal static unsafe void DeallocateRdNode(RdAllocator* self, RdTree._Node* _Ptr, uint count)
	{
		Module1.delete(_Ptr);
	}

	internal static unsafe void DeallocateQpNode(QpAllocator* self, QpTree._Node* _Ptr, uint count)
	{
		Module1.delete(_Ptr);
	}

	/// <summary>
	/// The flag byte sits at offset 21 for nodes with a 4-byte key. It is returned by address so
	/// callers can read or set it in place.
	/// </summary>
	internal static unsafe sbyte* SignalIndexNodeIsNil(SignalIndexTree._Node* _Pnode)
	{
		return (sbyte*)((IntPtr)_Pnode + 21);
	}

	internal static unsafe SignalIndexTree._Node** SignalIndexNodeLeft(SignalIndexTree._Node* _Pnode)
	{
		return (SignalIndexTree._Node**)_Pnode;
	}

	internal static unsafe SignalIndexTree._Node** SignalIndexNodeParent(SignalIndexTree._Node* _Pnode)
	{
		return (SignalIndexTree._Node**)((IntPtr)_Pnode + 4);
	}

	internal static unsafe SignalIndexTree._Node** SignalIndexNodeRight(SignalIndexTree._Node* _Pnode)
	{
		return (SignalIndexTree._Node**)((IntPtr)_Pnode + 8);
	}

	/// <summary>
	/// Reinterprets the view as a C string handle without copying, which relies on the handle being
	/// the view's first field.
	/// </summary>
	internal static unsafe CStringHandle* ViewAsCString(CharBufferView* _Val)
	{
		return (CStringHandle*)_Val;
	}

	internal static unsafe void DeallocateSignalIndexNode(SignalIndexAllocator* self, SignalIndexTree._Node* _Ptr, uint count)
	{
		Module1.delete(_Ptr);
	}

	internal static unsafe void DeallocateQrNode(QrAllocator* self, QrTree._Node* _Ptr, uint count)
	{
		Module1.delete(_Ptr);
	}

	internal static unsafe void DeallocateQsNode(QsAllocator* self, QsTree._Node* _Ptr, uint count)
	{
		Module1.delete(_Ptr);
	}

	internal static unsafe void DeallocateQtNode(QtAllocator* self, QtTree._Node* _Ptr, uint count)
	{
		Module1.delete(_Ptr);
	}

	internal static unsafe RlTree._Node** RlNodeLeft(RlTree._Node* _Pnode)
	{
		return (RlTree._Node**)_Pnode;
	}

	internal static unsafe RlTree._Node** RlNodeParent(RlTree._Node* _Pnode)
	{
		return (RlTree._Node**)((IntPtr)_Pnode + 4);
	}

	internal static unsafe RlTree._Node** RlNodeRight(RlTree._Node* _Pnode)
	{
		return (RlTree._Node**)((IntPtr)_Pnode + 8);
	}

	internal static unsafe FlatMapStore.iterator* FlatMapStoreEnd(FlatMapStore* self, FlatMapStore.iterator* result)
	{
		*(int*)result = *(int*)((IntPtr)self + 4);
		return result;
	}

	internal static unsafe void DeallocateRlNode(RlAllocator* self, RlTree._Node* _Ptr, uint count)
	{
		Module1.delete(_Ptr);
	}

	internal static unsafe void DeallocateQuNode(QuAllocator* self, QuTree._Node* _Ptr, uint count)
	{
		Module1.delete(_Ptr);
	}

	internal static unsafe RoTree._Node** RoNodeLeft(RoTree._Node* _Pnode)
	{
		return (RoTree._Node**)_Pnode;
	}

	internal static unsafe RoTree._Node** RoNodeParent(RoTree._Node* _Pnode)
	{
		return (RoTree._Node**)((IntPtr)_Pnode + 4);
	}

	internal static unsafe RoTree._Node** RoNodeRight(RoTree._Node* _Pnode)
	{
		return (RoTree._Node**)((IntPtr)_Pnode + 8);
	}

	internal static unsafe PjSequence.iterator* PjSequenceEnd(PjSequence* self, PjSequence.iterator* result)
	{
		*(int*)result = *(int*)((IntPtr)self + 4);
		return result;
	}

	internal static unsafe void DeallocateRoNode(RoAllocator* self, RoTree._Node* _Ptr, uint count)
	{
		Module1.delete(_Ptr);
	}

	/// <summary>
	/// Same flag offset 21 as the other nodes with 4-byte keys.
	/// </summary>
	internal static unsafe sbyte* FrameNodeIsNil(FrameTree._Node* _Pnode)
	{
		return (sbyte*)((IntPtr)_Pnode + 21);
	}

	internal static unsafe FrameTree._Node** FrameNodeLeft(FrameTree._Node* _Pnode)
	{
		return (FrameTree._Node**)_Pnode;
	}

	internal static unsafe FrameTree._Node** FrameNodeParent(FrameTree._Node* _Pnode)
	{
		return (FrameTree._Node**)((IntPtr)_Pnode + 4);
	}

	internal static unsafe FrameTree._Node** FrameNodeRight(FrameTree._Node* _Pnode)
	{
		return (FrameTree._Node**)((IntPtr)_Pnode + 8);
	}

	/// <summary>
	/// Reads the head node at offset 4 and returns the address of that head's right link at head +
	/// 8, the slot this method treats as the rightmost node.
	/// </summary>
	internal static unsafe FrameTree._Node** FrameMapRightmost(FrameMap* self)
	{
		return (FrameTree._Node**)(*(int*)((IntPtr)self + 4) + 8);
	}

	/// <summary>
	/// Reinterprets the view as a pointer to its first uint, with no copy or conversion.
	/// </summary>
	internal static unsafe uint* ViewAsUint(UintBufferView* _Val)
	{
		return (uint*)_Val;
	}

	internal static unsafe void DeallocateFrameNode(FrameAllocator* self, FrameTree._Node* _Ptr, uint count)
	{
		Module1.delete(_Ptr);
	}

	internal static unsafe void DeallocateQwNode(QwAllocator* self, QwTree._Node* _Ptr, uint count)
	{
		Module1.delete(_Ptr);
	}

	/// <summary>
	/// Same growth routine as AllocateDatabases, applied to this builder's byte vector. The
	/// returned pointer is the buffer start after any reallocation.
	/// </summary>
	internal static unsafe void AllocateSignals(SignalBuilder* self, uint additionalSpace, Signal** pPoolObjectStruct)
	{
		ByteVector* buffer = (ByteVector*)((IntPtr)self + 12);
		uint first = (uint)(*(int*)((IntPtr)buffer + 4));
		int used;
		if (first == 0u)
		{
			used = 0;
		}
		else
		{
			used = *(int*)((IntPtr)buffer + 8) - (int)first;
		}
		uint required = (uint)used + additionalSpace;
		buffer = (ByteVector*)((IntPtr)self + 12);
		uint firstAgain = (uint)(*(int*)((IntPtr)buffer + 4));
		int capacity;
		if (firstAgain == 0u)
		{
			capacity = 0;
		}
		else
		{
			capacity = *(int*)((IntPtr)buffer + 12) - (int)firstAgain;
		}
		if ((uint)capacity < required)
		{
			Module1.ReserveByteVector((ByteVector*)((IntPtr)self + 12), required << 1);
		}
		Module1.ResizeByteVector((ByteVector*)((IntPtr)self + 12), required, 0);
		int data = *(int*)((IntPtr)self + 16);
		*(int*)((IntPtr)self + 36) = data;
		*(int*)pPoolObjectStruct = data;
	}

	/// <summary>
	/// Same growth routine as AllocateDatabases; earlier FlexRayNode pointers into this buffer
	/// become invalid if the reserve moves it.
	/// </summary>
	internal static unsafe void AllocateFlexRayNodes(FlexRayNodeStorage* self, uint additionalSpace, FlexRayNode** pPoolObjectStruct)
	{
		ByteVector* buffer = (ByteVector*)((IntPtr)self + 12);
		uint first = (uint)(*(int*)((IntPtr)buffer + 4));
		int used;
		if (first == 0u)
		{
			used = 0;
		}
		else
		{
			used = *(int*)((IntPtr)buffer + 8) - (int)first;
		}
		uint required = (uint)used + additionalSpace;
		buffer = (ByteVector*)((IntPtr)self + 12);
		uint firstAgain = (uint)(*(int*)((IntPtr)buffer + 4));
		int capacity;
		if (firstAgain == 0u)
		{
			capacity = 0;
		}
		else
		{
			capacity = *(int*)((IntPtr)buffer + 12) - (int)firstAgain;
		}
		if ((uint)capacity < required)
		{
			Module1.ReserveByteVector((ByteVector*)((IntPtr)self + 12), required << 1);
		}
		Module1.ResizeByteVector((ByteVector*)((IntPtr)self + 12), required, 0);
		int data = *(int*)((IntPtr)self + 16);
		*(int*)((IntPtr)self + 36) = data;
		*(int*)pPoolObjectStruct = data;
	}

	/// <summary>
	/// Same growth routine as AllocateDatabases, over the byte vector inside the PduBuilder.
	/// </summary>
	internal static unsafe void AllocateFlexRayPdus(PduBuilder* self, uint additionalSpace, FlexRayPDU** pPoolObjectStruct)
	{
		ByteVector* buffer = (ByteVector*)((IntPtr)self + 12);
		uint first = (uint)(*(int*)((IntPtr)buffer + 4));
		int used;
		if (first == 0u)
		{
			used = 0;
		}
		else
		{
			used = *(int*)((IntPtr)buffer + 8) - (int)first;
		}
		uint required = (uint)used + additionalSpace;
		buffer = (ByteVector*)((IntPtr)self + 12);
		uint firstAgain = (uint)(*(int*)((IntPtr)buffer + 4));
		int capacity;
		if (firstAgain == 0u)
		{
			capacity = 0;
		}
		else
		{
			capacity = *(int*)((IntPtr)buffer + 12) - (int)firstAgain;
		}
		if ((uint)capacity < required)
		{
			Module1.ReserveByteVector((ByteVector*)((IntPtr)self + 12), required << 1);
		}
		Module1.ResizeByteVector((ByteVector*)((IntPtr)self + 12), required, 0);
		int data = *(int*)((IntPtr)self + 16);
		*(int*)((IntPtr)self + 36) = data;
		*(int*)pPoolObjectStruct = data;
	}

	/// <summary>
	/// Same growth routine as AllocateDatabases; additionalSpace counts bytes, because it is added
	/// to byte differences between pointers.
	/// </summary>
	internal static unsafe void AllocateSignalGroups(SignalGroupBuilder* self, uint additionalSpace, SignalGroup** pPoolObjectStruct)
	{
		ByteVector* buffer = (ByteVector*)((IntPtr)self + 12);
		uint first = (uint)(*(int*)((IntPtr)buffer + 4));
		int used;
		if (first == 0u)
		{
			used = 0;
		}
		else
		{
			used = *(int*)((IntPtr)buffer + 8) - (int)first;
		}
		uint required = (uint)used + additionalSpace;
		buffer = (ByteVector*)((IntPtr)self + 12);
		uint firstAgain = (uint)(*(int*)((IntPtr)buffer + 4));
		int capacity;
		if (firstAgain == 0u)
		{
			capacity = 0;
		}
		else
		{
			capacity = *(int*)((IntPtr)buffer + 12) - (int)firstAgain;
		}
		if ((uint)capacity < required)
		{
			Module1.ReserveByteVector((ByteVector*)((IntPtr)self + 12), required << 1);
		}
		Module1.ResizeByteVector((ByteVector*)((IntPtr)self + 12), required, 0);
		int data = *(int*)((IntPtr)self + 16);
		*(int*)((IntPtr)self + 36) = data;
		*(int*)pPoolObjectStruct = data;
	}

	/// <summary>
	/// Same growth routine as AllocateDatabases, for frame records.
	/// </summary>
	internal static unsafe void AllocateFlexRayFrames(FrameBuilder* self, uint additionalSpace, FlexRayFrame** pPoolObjectStruct)
	{
		ByteVector* buffer = (ByteVector*)((IntPtr)self + 12);
		uint first = (uint)(*(int*)((IntPtr)buffer + 4));
		int used;
		if (first == 0u)
		{
			used = 0;
		}
		else
		{
			used = *(int*)((IntPtr)buffer + 8) - (int)first;
		}
		uint required = (uint)used + additionalSpace;
		buffer = (ByteVector*)((IntPtr)self + 12);
		uint firstAgain = (uint)(*(int*)((IntPtr)buffer + 4));
		int capacity;
		if (firstAgain == 0u)
		{
			capacity = 0;
		}
		else
		{
			capacity = *(int*)((IntPtr)buffer + 12) - (int)firstAgain;
		}
		if ((uint)capacity < required)
		{
			Module1.ReserveByteVector((ByteVector*)((IntPtr)self + 12), required << 1);
		}
		Module1.ResizeByteVector((ByteVector*)((IntPtr)self + 12), required, 0);
		int data = *(int*)((IntPtr)self + 16);
		*(int*)((IntPtr)self + 36) = data;
		*(int*)pPoolObjectStruct = data;
	}

	/// <summary>
	/// Same growth routine as AllocateDatabases, for mapped signal records.
	/// </summary>
	internal static unsafe void AllocateMappedSignals(MappedSignalBuilder* self, uint additionalSpace, MappedSignal** pPoolObjectStruct)
	{
		ByteVector* buffer = (ByteVector*)((IntPtr)self + 12);
		uint first = (uint)(*(int*)((IntPtr)buffer + 4));
		int used;
		if (first == 0u)
		{
			used = 0;
		}
		else
		{
			used = *(int*)((IntPtr)buffer + 8) - (int)first;
		}
		uint required = (uint)used + additionalSpace;
		buffer = (ByteVector*)((IntPtr)self + 12);
		uint firstAgain = (uint)(*(int*)((IntPtr)buffer + 4));
		int capacity;
		if (firstAgain == 0u)
		{
			capacity = 0;
		}
		else
		{
			capacity = *(int*)((IntPtr)buffer + 12) - (int)firstAgain;
		}
		if ((uint)capacity < required)
		{
			Module1.ReserveByteVector((ByteVector*)((IntPtr)self + 12), required << 1);
		}
		Module1.ResizeByteVector((ByteVector*)((IntPtr)self + 12), required, 0);
		int data = *(int*)((IntPtr)self + 16);
		*(int*)((IntPtr)self + 36) = data;
		*(int*)pPoolObjectStruct = data;
	}

	/// <summary>
	/// Same growth routine as AllocateDatabases; the result is also cached at offset 36 of the
	/// owner.
	/// </summary>
	internal static unsafe void AllocateNodeTxFrames(NodeTxStorage* self, uint additionalSpace, NodeTxFrameOrPDU** pPoolObjectStruct)
	{
		ByteVector* buffer = (ByteVector*)((IntPtr)self + 12);
		uint first = (uint)(*(int*)((IntPtr)buffer + 4));
		int used;
		if (first == 0u)
		{
			used = 0;
		}
		else
		{
			used = *(int*)((IntPtr)buffer + 8) - (int)first;
		}
		uint required = (uint)used + additionalSpace;
		buffer = (ByteVector*)((IntPtr)self + 12);
		uint firstAgain = (uint)(*(int*)((IntPtr)buffer + 4));
		int capacity;
		if (firstAgain == 0u)
		{
			capacity = 0;
		}
		else
		{
			capacity = *(int*)((IntPtr)buffer + 12) - (int)firstAgain;
		}
		if ((uint)capacity < required)
		{
			Module1.ReserveByteVector((ByteVector*)((IntPtr)self + 12), required << 1);
		}
		Module1.ResizeByteVector((ByteVector*)((IntPtr)self + 12), required, 0);
		int data = *(int*)((IntPtr)self + 16);
		*(int*)((IntPtr)self + 36) = data;
		*(int*)pPoolObjectStruct = data;
	}

	/// <summary>
	/// Same growth routine as AllocateDatabases, for received-signal records.
	/// </summary>
	internal static unsafe void AllocateNodeRxSignals(NodeRxStorage* self, uint additionalSpace, NodeRxSignal** pPoolObjectStruct)
	{
		ByteVector* buffer = (ByteVector*)((IntPtr)self + 12);
		uint first = (uint)(*(int*)((IntPtr)buffer + 4));
		int used;
		if (first == 0u)
		{
			used = 0;
		}
		else
		{
			used = *(int*)((IntPtr)buffer + 8) - (int)first;
		}
		uint required = (uint)used + additionalSpace;
		buffer = (ByteVector*)((IntPtr)self + 12);
		uint firstAgain = (uint)(*(int*)((IntPtr)buffer + 4));
		int capacity;
		if (firstAgain == 0u)
		{
			capacity = 0;
		}
		else
		{
			capacity = *(int*)((IntPtr)buffer + 12) - (int)firstAgain;
		}
		if ((uint)capacity < required)
		{
			Module1.ReserveByteVector((ByteVector*)((IntPtr)self + 12), required << 1);
		}
		Module1.ResizeByteVector((ByteVector*)((IntPtr)self + 12), required, 0);
		int data = *(int*)((IntPtr)self + 16);
		*(int*)((IntPtr)self + 36) = data;
		*(int*)pPoolObjectStruct = data;
	}

	/// <summary>
	/// Same growth routine as AllocateDatabases, for mapped PDU records.
	/// </summary>
	internal static unsafe void AllocateMappedFlexRayPdus(MappedFlexRayPduStorage* self, uint additionalSpace, MappedFlexRayPDU** pPoolObjectStruct)
	{
		ByteVector* buffer = (ByteVector*)((IntPtr)self + 12);
		uint first = (uint)(*(int*)((IntPtr)buffer + 4));
		int used;
		if (first == 0u)
		{
			used = 0;
		}
		else
		{
			used = *(int*)((IntPtr)buffer + 8) - (int)first;
		}
		uint required = (uint)used + additionalSpace;
		buffer = (ByteVector*)((IntPtr)self + 12);
		uint firstAgain = (uint)(*(int*)((IntPtr)buffer + 4));
		int capacity;
		if (firstAgain == 0u)
		{
			capacity = 0;
		}
		else
		{
			capacity = *(int*)((IntPtr)buffer + 12) - (int)firstAgain;
		}
		if ((uint)capacity < required)
		{
			Module1.ReserveByteVector((ByteVector*)((IntPtr)self + 12), required << 1);
		}
		Module1.ResizeByteVector((ByteVector*)((IntPtr)self + 12), required, 0);
		int data = *(int*)((IntPtr)self + 16);
		*(int*)((IntPtr)self + 36) = data;
		*(int*)pPoolObjectStruct = data;
	}

	/// <summary>
	/// String tree nodes place the flag byte at offset 21, like the other nodes with 4-byte keys.
	/// </summary>
	internal static unsafe sbyte* StringNodeIsNil(StringTree._Node* _Pnode)
	{
		return (sbyte*)((IntPtr)_Pnode + 21);
	}

	internal static unsafe StringTree._Node** StringNodeLeft(StringTree._Node* _Pnode)
	{
		return (StringTree._Node**)_Pnode;
	}

	internal static unsafe StringTree._Node** StringNodeParent(StringTree._Node* _Pnode)
	{
		return (StringTree._Node**)((IntPtr)_Pnode + 4);
	}

	internal static unsafe StringTree._Node** StringNodeRight(StringTree._Node* _Pnode)
	{
		return (StringTree._Node**)((IntPtr)_Pnode + 8);
	}

	/// <summary>
	/// Like ViewAsCString, this reinterprets the reference in place without copying the characters.
	/// </summary>
	internal static unsafe CStringHandle* RefAsCString(CharBufferRef* _Val)
	{
		return (CStringHandle*)_Val;
	}

	internal static unsafe void DeallocateStringNode(StringAllocator* self, StringTree._Node* _Ptr, uint count)
	{
		Module1.delete(_Ptr);
	}

	internal static unsafe RvTree._Node** RvNodeLeft(RvTree._Node* _Pnode)
	{
		return (RvTree._Node**)_Pnode;
	}

	internal static unsafe RvTree._Node** RvNodeParent(RvTree._Node* _Pnode)
	{
		return (RvTree._Node**)((IntPtr)_Pnode + 4);
	}

	internal static unsafe RvTree._Node** RvNodeRight(RvTree._Node* _Pnode)
	{
		return (RvTree._Node**)((IntPtr)_Pnode + 8);
	}

	internal static unsafe PkSequence.iterator* PkSequenceEnd(PkSequence* self, PkSequence.iterator* result)
	{
		*(int*)result = *(int*)((IntPtr)self + 4);
		return result;
	}

	internal static unsafe void DeallocateRvNode(RvAllocator* self, RvTree._Node* _Ptr, uint count)
	{
		Module1.delete(_Ptr);
	}

	/// <summary>
	/// This node type keeps its flag byte at offset 29 rather than 21, so flag accessors are not
	/// interchangeable between tree types.
	/// </summary>
	internal static unsafe sbyte* PduBuilderNodeIsNil(PduBuilderTree._Node* _Pnode)
	{
		return (sbyte*)((IntPtr)_Pnode + 29);
	}

	internal static unsafe PduBuilderTree._Node** PduBuilderNodeLeft(PduBuilderTree._Node* _Pnode)
	{
		return (PduBuilderTree._Node**)_Pnode;
	}

	internal static unsafe PduBuilderTree._Node** PduBuilderNodeParent(PduBuilderTree._Node* _Pnode)
	{
		return (PduBuilderTree._Node**)((IntPtr)_Pnode + 4);
	}

	internal static unsafe PduBuilderTree._Node** PduBuilderNodeRight(PduBuilderTree._Node* _Pnode)
	{
		return (PduBuilderTree._Node**)((IntPtr)_Pnode + 8);
	}

	/// <summary>
	/// Same head-node lookup as FrameMapRightmost: the address of the head's right link at head +
	/// 8.
	/// </summary>
	internal static unsafe PduBuilderTree._Node** PduBuilderMapRightmost(PduBuilderMap* self)
	{
		return (PduBuilderTree._Node**)(*(int*)((IntPtr)self + 4) + 8);
	}

	/// <summary>
	/// Treats the first word of the entry as a PduBuilder pointer; the embedded HandleList starts
	/// at offset 4.
	/// </summary>
	internal static unsafe PduBuilder** RootAsPduBuilder(HandleListEntry* _Val)
	{
		return (PduBuilder**)_Val;
	}

	internal static unsafe void DeallocatePduBuilderNode(PduBuilderAllocator* self, PduBuilderTree._Node* _Ptr, uint count)
	{
		Module1.delete(_Ptr);
	}

	/// <summary>
	/// Flag byte at offset 21, matching the other nodes with 4-byte keys.
	/// </summary>
	internal static unsafe sbyte* QzNodeIsNil(QzTree._Node* _Pnode)
	{
		return (sbyte*)((IntPtr)_Pnode + 21);
	}

	internal static unsafe QzTree._Node** QzNodeLeft(QzTree._Node* _Pnode)
	{
		return (QzTree._Node**)_Pnode;
	}

	internal static unsafe QzTree._Node** QzNodeParent(QzTree._Node* _Pnode)
	{
		return (QzTree._Node**)((IntPtr)_Pnode + 4);
	}

	/// <summary>
	/// Right link at offset 8, the same layout as every other node type here.
	/// </summary>
	internal static unsafe QzTree._Node** QzNodeRight(QzTree._Node* _Pnode)
	{
		return (QzTree._Node**)((IntPtr)_Pnode + 8);
	}
}
