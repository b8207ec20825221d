/*
 * Helpers that build and wire FlexRay and FIBEX objects, in three groups. Create* functions take a
 * 52-byte block from the fast builder pool and construct a builder in it. They then fill fields of
 * the pooled object that the builder points to at offset 36, and append the builder's offset-32
 * word to a list in a parent frame or PDU. Allocate* routines grow a builder's byte buffer and
 * publish its new start as that same offset-36 object pointer. The remaining functions are small
 * accessors over pointer vectors and tree nodes. Tree nodes keep three links at 0, 4 and 8 and the
 * value at 12, and each iterator is a single node pointer.
 */
using System.Runtime.InteropServices;
using DataManagement;
using FileReaders.FIBEX;
using InternalStorage.Common;
using InternalStorage.FlexRay;

internal partial class Module1
{
	/// <summary>
	/// Builds an event-controlled timing for a frame. The builder is constructed from the factory's
	/// offset-8 word. finalRepetitions and the attribute mask go into the pooled timing object at
	/// offsets 16 and 20. The builder is then linked into the parent frame and returned.
	/// </summary>
	internal unsafe static EventControlledTimingBuilder* CreateEventControlledTiming(VBusinessObjectFactory* factory, FrameBuilder* pParentBuilder, int finalRepetitions, uint _AvailableOptionalAttributes)
	{
		EventControlledTimingBuilder* timingObject;
		EventControlledTimingBuilder* memory = (EventControlledTimingBuilder*)AllocatePoolMemory(CreateFastBuilderPool(), 52u);
		bool constructed = false;
		try
		{
			timingObject = memory != null ? ConstructEventControlledTimingBuilderForFrame(memory, *(int*)((byte*)factory + 8)) : null;
			constructed = true;
		}
		finally
		{
			// constructed becomes true only after the constructor returns, so if construction
			// throws, the pool block is released here and the exception still propagates.
			if (!constructed)
			{
				delete(memory, memory);
			}
		}
		// The builder's word at offset 36 points at the pooled timing object, so the fields are
		// written there rather than into the builder itself.
		EventControlledTiming* timing = (EventControlledTiming*)*(int*)((byte*)timingObject + 36);
		*(int*)((byte*)timing + 16) = finalRepetitions;
		*(int*)((byte*)timing + 20) = (int)_AvailableOptionalAttributes;
		// The list sits at offset 72 of the parent's pooled object, found as the parent's
		// offset-36 pointer plus 72. The request-controlled variant uses offset 80, so the two
		// timing kinds land in different lists.
		AppendToFrameList(pParentBuilder, *(int*)((byte*)pParentBuilder + 36) + 72, (uint)(*(int*)((byte*)timingObject + 32)));
		return timingObject;
	}

	/// <summary>
	/// Same steps as CreateEventControlledTiming for a request-controlled timing; only the builder
	/// type, its constructor and the parent list offset (80) differ.
	/// </summary>
	internal unsafe static RequestControlledTimingBuilder* CreateRequestControlledTiming(VBusinessObjectFactory* factory, FrameBuilder* pParentBuilder, int finalRepetitions, uint _AvailableOptionalAttributes)
	{
		RequestControlledTimingBuilder* timingObject;
		RequestControlledTimingBuilder* memory = (RequestControlledTimingBuilder*)AllocatePoolMemory(CreateFastBuilderPool(), 52u);
		bool constructed = false;
		try
		{
			timingObject = memory != null ? ConstructRequestControlledTimingBuilderForFrame(memory, *(int*)((byte*)factory + 8)) : null;
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete(memory, memory);
			}
		}
		RequestControlledTiming* timing = (RequestControlledTiming*)*(int*)((byte*)timingObject + 36);
		*(int*)((byte*)timing + 16) = finalRepetitions;
		*(int*)((byte*)timing + 20) = (int)_AvailableOptionalAttributes;
		AppendToFrameList(pParentBuilder, *(int*)((byte*)pParentBuilder + 36) + 80, (uint)(*(int*)((byte*)timingObject + 32)));
		return timingObject;
	}

	/// <summary>
	/// Returns the result of GetObjectBufferByteCount unchanged.
	/// </summary>
	internal unsafe static uint GetBufferCount(ObjectBufferBuilder* builder)
	{
		return GetObjectBufferByteCount(builder);
	}

	/// <summary>
	/// Grows the builder's record buffer by additionalSpace bytes and then hands out the buffer
	/// start as the pooled object pointer. Every Allocate* routine below repeats these steps for
	/// its own builder type.
	/// </summary>
	internal unsafe static void AllocateAbsolutelyScheduledTiming(AbsolutelyScheduledTimingBuilder* builder, uint additionalSpace, AbsolutelyScheduledTiming** pPoolObjectStruct)
	{
		// The record buffer is embedded at builder offset 12. Its begin, end and capacity-end
		// words are at offsets 4, 8 and 12 of the buffer, and a null begin means no storage yet,
		// so size and capacity both count as 0.
		std.ByteVector* buffer = (std.ByteVector*)((byte*)builder + 12);
		int first = *(int*)((byte*)buffer + 4);
		uint required = (uint)(first != 0 ? *(int*)((byte*)buffer + 8) - first : 0) + additionalSpace;
		uint capacity = (uint)(first != 0 ? *(int*)((byte*)buffer + 12) - first : 0);
		// Example: with 40 bytes used, room for 48 and additionalSpace 16, required is 56 and
		// exceeds 48, so 112 bytes are reserved. Doubling leaves slack so repeated growth does not
		// reserve on every call.
		if (capacity < required)
		{
			ReserveRecordBuffer(buffer, required << 1);
		}
		ResizeRecordBuffer(buffer, required, 0);
		// Builder offset 16 is the buffer's begin word (12 + 4). It is read only after reserve and
		// resize because either may move the storage. The value becomes both the builder's object
		// pointer at 36 and the caller's out value.
		int result = *(int*)((byte*)builder + 16);
		*(int*)((byte*)builder + 36) = result;
		*(int*)pPoolObjectStruct = result;
	}

	/// <summary>
	/// Same grow-and-publish steps as AllocateAbsolutelyScheduledTiming, for an original frame name
	/// record.
	/// </summary>
	internal unsafe static void AllocateOriginalFlexRayFrameName(ObjectBufferBuilder* builder, uint additionalSpace, OriginalFlexRayFrameName** pPoolObjectStruct)
	{
		std.ByteVector* buffer = (std.ByteVector*)((byte*)builder + 12);
		int first = *(int*)((byte*)buffer + 4);
		uint required = (uint)(first != 0 ? *(int*)((byte*)buffer + 8) - first : 0) + additionalSpace;
		uint capacity = (uint)(first != 0 ? *(int*)((byte*)buffer + 12) - first : 0);
		if (capacity < required)
		{
			ReserveRecordBuffer(buffer, required << 1);
		}
		ResizeRecordBuffer(buffer, required, 0);
		int result = *(int*)((byte*)builder + 16);
		*(int*)((byte*)builder + 36) = result;
		*(int*)pPoolObjectStruct = result;
	}

	/// <summary>
	/// The node value starts at offset 12, after the left, parent and right links at 0, 4 and 8.
	/// Every node-value and iterator-element accessor in this class uses the same offset.
	/// </summary>
	internal unsafe static ATL.CStringHandle* GetValueBlockPointer(std.RdTree._Node* _Pnode)
	{
		return (ATL.CStringHandle*)((byte*)_Pnode + 12);
	}

	/// <summary>
	/// Pure reinterpretation of the holder's bytes as a string handle; nothing is copied or
	/// checked.
	/// </summary>
	internal unsafe static ATL.CStringHandle* AsValueHolderPointer(std.ValueHolder* _Val)
	{
		return (ATL.CStringHandle*)_Val;
	}

	/// <summary>
	/// Same grow-and-publish steps as AllocateAbsolutelyScheduledTiming, for a controller record.
	/// </summary>
	internal unsafe static void AllocateFlexRayController(FlexRayControllerBuilder* builder, uint additionalSpace, FlexRayController** pPoolObjectStruct)
	{
		std.ByteVector* buffer = (std.ByteVector*)((byte*)builder + 12);
		int first = *(int*)((byte*)buffer + 4);
		uint required = (uint)(first != 0 ? *(int*)((byte*)buffer + 8) - first : 0) + additionalSpace;
		uint capacity = (uint)(first != 0 ? *(int*)((byte*)buffer + 12) - first : 0);
		if (capacity < required)
		{
			ReserveRecordBuffer(buffer, required << 1);
		}
		ResizeRecordBuffer(buffer, required, 0);
		int result = *(int*)((byte*)builder + 16);
		*(int*)((byte*)builder + 36) = result;
		*(int*)pPoolObjectStruct = result;
	}

	/// <summary>
	/// Same grow-and-publish steps as AllocateAbsolutelyScheduledTiming, for a signal trigger
	/// record.
	/// </summary>
	internal unsafe static void AllocateSignalTrigger(SignalTriggerBuilder* builder, uint additionalSpace, SignalTrigger** pPoolObjectStruct)
	{
		std.ByteVector* buffer = (std.ByteVector*)((byte*)builder + 12);
		int first = *(int*)((byte*)buffer + 4);
		uint required = (uint)(first != 0 ? *(int*)((byte*)buffer + 8) - first : 0) + additionalSpace;
		uint capacity = (uint)(first != 0 ? *(int*)((byte*)buffer + 12) - first : 0);
		if (capacity < required)
		{
			ReserveRecordBuffer(buffer, required << 1);
		}
		ResizeRecordBuffer(buffer, required, 0);
		int result = *(int*)((byte*)builder + 16);
		*(int*)((byte*)builder + 36) = result;
		*(int*)pPoolObjectStruct = result;
	}

	/// <summary>
	/// Same grow-and-publish steps as AllocateAbsolutelyScheduledTiming, for a system trigger
	/// record.
	/// </summary>
	internal unsafe static void AllocateSystemTrigger(SystemTriggerBuilder* builder, uint additionalSpace, SystemTrigger** pPoolObjectStruct)
	{
		std.ByteVector* buffer = (std.ByteVector*)((byte*)builder + 12);
		int first = *(int*)((byte*)buffer + 4);
		uint required = (uint)(first != 0 ? *(int*)((byte*)buffer + 8) - first : 0) + additionalSpace;
		uint capacity = (uint)(first != 0 ? *(int*)((byte*)buffer + 12) - first : 0);
		if (capacity < required)
		{
			ReserveRecordBuffer(buffer, required << 1);
		}
		ResizeRecordBuffer(buffer, required, 0);
		int result = *(int*)((byte*)builder + 16);
		*(int*)((byte*)builder + 36) = result;
		*(int*)pPoolObjectStruct = result;
	}

	/// <summary>
	/// Fills the four fields in place and returns the same pointer, so construction can be used
	/// inside an expression. The bool takes one byte at offset 8, and the builder pointer is stored
	/// as a 32-bit word at 12.
	/// </summary>
	internal unsafe static SignalGroupPosMapping* InitializeSignalGroupPosMapping(SignalGroupPosMapping* mapping, int p1, int p2, [MarshalAs(UnmanagedType.U1)] bool p3, MappedSignalBuilder* p4)
	{
		*(int*)mapping = p1;
		*(int*)((byte*)mapping + 4) = p2;
		*(bool*)((byte*)mapping + 8) = p3;
		*(int*)((byte*)mapping + 12) = (int)p4;
		return mapping;
	}

	/// <summary>
	/// Releases only the vector's storage block, not the builders it points to. It then zeroes
	/// begin, end and capacity so the vector reads as empty; an already empty vector (null begin)
	/// skips the delete.
	/// </summary>
	internal unsafe static void ClearSignalBuilderPtrVector(std.SignalBuilderPtrVector* vector)
	{
		void* first = (void*)*(int*)((byte*)vector + 4);
		if (first != null)
		{
			delete(first);
		}
		*(int*)((byte*)vector + 4) = 0;
		*(int*)((byte*)vector + 8) = 0;
		*(int*)((byte*)vector + 12) = 0;
	}

	/// <summary>
	/// The size is the byte distance from begin to end divided by four, the width of one stored
	/// pointer: 12 bytes give 3, and a null begin gives 0.
	/// </summary>
	internal unsafe static uint GetSignalBuilderPtrVectorSize(std.SignalBuilderPtrVector* vector)
	{
		int first = *(int*)((byte*)vector + 4);
		return (uint)(first != 0 ? *(int*)((byte*)vector + 8) - first >> 2 : 0);
	}

	/// <summary>
	/// The iterator's single word is the node pointer, and the element lies 12 bytes into that
	/// node.
	/// </summary>
	internal unsafe static std.ValueSlot* GetFlatMapIteratorNode(std.FlatMapStore.const_iterator* iterator)
	{
		return (std.ValueSlot*)(*(int*)iterator + 12);
	}

	/// <summary>
	/// The end position is the container's head node, read from container offset 4, written into
	/// result and returned.
	/// </summary>
	internal unsafe static std.ValueBlockMap.iterator* EndValueBlockMapIterator(std.ValueBlockMap* list, std.ValueBlockMap.iterator* result)
	{
		*(int*)result = *(int*)((byte*)list + 4);
		return result;
	}

	/// <summary>
	/// Same end-position rule as EndValueBlockMapIterator: the head node at container offset 4.
	/// </summary>
	internal unsafe static std.TreeStore.const_iterator* EndTreeConstIterator(std.TreeStore* tree, std.TreeStore.const_iterator* result)
	{
		*(int*)result = *(int*)((byte*)tree + 4);
		return result;
	}

	internal unsafe static std.ValueBlock* GetValueBlockMapIteratorNode(std.ValueBlockMap.const_iterator* iterator)
	{
		return (std.ValueBlock*)(*(int*)iterator + 12);
	}

	/// <summary>
	/// Iterators compare by node pointer alone, so two iterators are equal exactly when they hold
	/// the same node.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool NotEqualValueBlockMapConstIterator(std.ValueBlockMap.const_iterator* iterator, std.ValueBlockMap.const_iterator* _Right)
	{
		return *(int*)iterator != *(int*)_Right;
	}

	internal unsafe static std.PairSlot* GetFlatSetIteratorNode(std.PjSequence.const_iterator* iterator)
	{
		return (std.PairSlot*)(*(int*)iterator + 12);
	}

	internal unsafe static std.IntHolder* GetTreeIteratorNode(std.TreeStore.const_iterator* iterator)
	{
		return (std.IntHolder*)(*(int*)iterator + 12);
	}

	/// <summary>
	/// Advances in place and returns the same iterator, so the call can be chained like a prefix
	/// increment.
	/// </summary>
	internal unsafe static std.TreeStore.const_iterator* IncrementTreeConstIterator(std.TreeStore.const_iterator* iterator)
	{
		IncrementTreeStoreConstIterator(iterator);
		return iterator;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool NotEqualTreeConstIterator(std.TreeStore.const_iterator* iterator, std.TreeStore.const_iterator* _Right)
	{
		return *(int*)iterator != *(int*)_Right;
	}

	/// <summary>
	/// Returns GetMappedSignalGroupByteCount's result unchanged.
	/// </summary>
	internal unsafe static uint GetSignalGroupCount(MappedSignalGroupBuilder* builder)
	{
		return GetMappedSignalGroupByteCount(builder);
	}

	/// <summary>
	/// Reads the pooled object pointer at builder offset 36, the word the Allocate* routines set.
	/// </summary>
	internal unsafe static MappedSignalGroup* GetMappedSignalGroup(MappedSignalGroupBuilder* builder)
	{
		return (MappedSignalGroup*)*(int*)((byte*)builder + 36);
	}

	internal unsafe static SignalGroup* GetSignalGroup(SignalGroupBuilder* builder)
	{
		return (SignalGroup*)*(int*)((byte*)builder + 36);
	}

	internal unsafe static ATL.CStringHandle* GetLinkNodeValueBlock(std.RlTree._Node* _Pnode)
	{
		return (ATL.CStringHandle*)((byte*)_Pnode + 12);
	}

	internal unsafe static int* GetIntNodeValue(std.RvTree._Node* _Pnode)
	{
		return (int*)((byte*)_Pnode + 12);
	}

	/// <summary>
	/// Fills _Count consecutive slots from _Ptr with the one pointer *_Val and returns one past the
	/// last slot. With _Count 3, three slots receive the same builder and the result is _Ptr plus
	/// 12 bytes; a zero count writes nothing and returns _Ptr.
	/// </summary>
	internal unsafe static SignalBuilder** CopySignalBuilderPointers(std.SignalBuilderPtrVector* vector, SignalBuilder** _Ptr, uint _Count, SignalBuilder** _Val)
	{
		SignalBuilder** cursor = _Ptr;
		uint remaining = _Count;
		if (0u < _Count)
		{
			do
			{
				*(int*)cursor = *(int*)_Val;
				remaining = remaining - 1u;
				cursor = (SignalBuilder**)((byte*)cursor + 4);
			}
			while (remaining > 0u);
		}
		return (SignalBuilder**)((byte*)_Ptr + (int)(_Count * 4u));
	}

	internal unsafe static ATL.CStringHandle* GetValueBlockNodeValue(std.ValueBlockTree._Node* _Pnode)
	{
		return (ATL.CStringHandle*)((byte*)_Pnode + 12);
	}

	internal unsafe static int* GetTreeNodeIntValue(std.th._Node* _Pnode)
	{
		return (int*)((byte*)_Pnode + 12);
	}

	internal unsafe static std.TreeStore.iterator* EndTreeIterator(std.TreeStore* tree, std.TreeStore.iterator* result)
	{
		*(int*)result = *(int*)((byte*)tree + 4);
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool EqualValueBlockMapConstIterator(std.ValueBlockMap.const_iterator* iterator, std.ValueBlockMap.const_iterator* _Right)
	{
		return *(int*)iterator == *(int*)_Right;
	}

	internal unsafe static ATL.CStringHandle* GetOrderNodeValueBlock(std.RoTree._Node* _Pnode)
	{
		return (ATL.CStringHandle*)((byte*)_Pnode + 12);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool EqualTreeConstIterator(std.TreeStore.const_iterator* iterator, std.TreeStore.const_iterator* _Right)
	{
		return *(int*)iterator == *(int*)_Right;
	}

	/// <summary>
	/// Exposes the raw node so callers can reach its links, color and nil bytes directly.
	/// </summary>
	internal unsafe static std.th._Node* DereferenceTreeIterator(std.TreeStore.const_iterator* iterator)
	{
		return (std.th._Node*)*(int*)iterator;
	}

	internal unsafe static ATL.CStringHandle* CastValueSlotToBlock(std.ValueSlot* _Val)
	{
		return (ATL.CStringHandle*)_Val;
	}

	/// <summary>
	/// Same grow-and-publish steps as AllocateAbsolutelyScheduledTiming, for a signal type
	/// attribute record.
	/// </summary>
	internal unsafe static void AllocateFIBEXSignalTypeAttribute(FIBEXSignalTypeAttributeBuilder* builder, uint additionalSpace, FIBEXSignalTypeAttribute** pPoolObjectStruct)
	{
		std.ByteVector* buffer = (std.ByteVector*)((byte*)builder + 12);
		int first = *(int*)((byte*)buffer + 4);
		uint required = (uint)(first != 0 ? *(int*)((byte*)buffer + 8) - first : 0) + additionalSpace;
		uint capacity = (uint)(first != 0 ? *(int*)((byte*)buffer + 12) - first : 0);
		if (capacity < required)
		{
			ReserveRecordBuffer(buffer, required << 1);
		}
		ResizeRecordBuffer(buffer, required, 0);
		int result = *(int*)((byte*)builder + 16);
		*(int*)((byte*)builder + 36) = result;
		*(int*)pPoolObjectStruct = result;
	}

	/// <summary>
	/// Same grow-and-publish steps as AllocateAbsolutelyScheduledTiming, for a signal type record.
	/// </summary>
	internal unsafe static void AllocateFIBEXSignalType(FIBEXSignalTypeBuilder* builder, uint additionalSpace, FIBEXSignalType** pPoolObjectStruct)
	{
		std.ByteVector* buffer = (std.ByteVector*)((byte*)builder + 12);
		int first = *(int*)((byte*)buffer + 4);
		uint required = (uint)(first != 0 ? *(int*)((byte*)buffer + 8) - first : 0) + additionalSpace;
		uint capacity = (uint)(first != 0 ? *(int*)((byte*)buffer + 12) - first : 0);
		if (capacity < required)
		{
			ReserveRecordBuffer(buffer, required << 1);
		}
		ResizeRecordBuffer(buffer, required, 0);
		int result = *(int*)((byte*)builder + 16);
		*(int*)((byte*)builder + 36) = result;
		*(int*)pPoolObjectStruct = result;
	}

	/// <summary>
	/// Releases the whole pointer block with a single delete.
	/// </summary>
	internal unsafe static void FreeSignalBuilderBuffer(std.ValueAllocator* allocator, SignalBuilder** _Ptr, uint count)
	{
		delete(_Ptr);
	}

	internal unsafe static int* CastIntRefToPointer(std.IntRef* _Val)
	{
		return (int*)_Val;
	}

	/// <summary>
	/// In this tree's nodes the nil byte is at 29, right after the color byte at 28. th nodes place
	/// the pair at 32 and 33 instead, so the space after the value differs between the two node
	/// types.
	/// </summary>
	internal unsafe static sbyte* GetValueBlockNodeIsNilFlag(std.ValueBlockTree._Node* _Pnode)
	{
		return (sbyte*)((byte*)_Pnode + 29);
	}

	/// <summary>
	/// Returns the address of the link rather than its value, so callers can rewire the tree by
	/// writing through it; the parent and right links follow at 4 and 8.
	/// </summary>
	internal unsafe static std.ValueBlockTree._Node** GetValueBlockNodeLeftLink(std.ValueBlockTree._Node* _Pnode)
	{
		return (std.ValueBlockTree._Node**)_Pnode;
	}

	internal unsafe static std.ValueBlockTree._Node** GetValueBlockNodeParentLink(std.ValueBlockTree._Node* _Pnode)
	{
		return (std.ValueBlockTree._Node**)((byte*)_Pnode + 4);
	}

	internal unsafe static std.ValueBlockTree._Node** GetValueBlockNodeRightLink(std.ValueBlockTree._Node* _Pnode)
	{
		return (std.ValueBlockTree._Node**)((byte*)_Pnode + 8);
	}

	internal unsafe static ATL.CStringHandle* CastValueBlockToBlock(std.ValueBlock* _Val)
	{
		return (ATL.CStringHandle*)_Val;
	}

	/// <summary>
	/// Frees one node with delete.
	/// </summary>
	internal unsafe static void FreeValueBlockNode(std.ValueBlockNodeAllocator* allocator, std.ValueBlockTree._Node* _Ptr, uint count)
	{
		delete(_Ptr);
	}

	internal unsafe static sbyte* GetTreeNodeIsNilFlag(std.th._Node* _Pnode)
	{
		return (sbyte*)((byte*)_Pnode + 33);
	}

	/// <summary>
	/// Link addresses for th nodes, at the same 0, 4 and 8 offsets as the value-block tree.
	/// </summary>
	internal unsafe static std.th._Node** GetTreeNodeLeftLink(std.th._Node* _Pnode)
	{
		return (std.th._Node**)_Pnode;
	}

	internal unsafe static std.th._Node** GetTreeNodeParentLink(std.th._Node* _Pnode)
	{
		return (std.th._Node**)((byte*)_Pnode + 4);
	}

	internal unsafe static std.th._Node** GetTreeNodeRightLink(std.th._Node* _Pnode)
	{
		return (std.th._Node**)((byte*)_Pnode + 8);
	}

	/// <summary>
	/// The head node is read from container offset 4, and its link at offset 8 is returned as an
	/// address, the same offset GetTreeNodeRightLink uses.
	/// </summary>
	internal unsafe static std.th._Node** GetTreeRightmostLink(std.TreeStore* tree)
	{
		return (std.th._Node**)(*(int*)((byte*)tree + 4) + 8);
	}

	internal unsafe static int* CastIntHolderToPointer(std.IntHolder* _Val)
	{
		return (int*)_Val;
	}

	/// <summary>
	/// Mutable and const iterators share one layout, so the const increment is reused through a
	/// cast and the same iterator is returned.
	/// </summary>
	internal unsafe static std.ValueBlockMap.iterator* IncrementValueBlockMapIterator(std.ValueBlockMap.iterator* iterator)
	{
		IncrementValueBlockMapConstIterator((std.ValueBlockMap.const_iterator*)iterator);
		return iterator;
	}

	internal unsafe static ATL.CStringHandle* CastPairSlotToBlock(std.PairSlot* _Val)
	{
		return (ATL.CStringHandle*)_Val;
	}

	internal unsafe static void AllocateMappedSignalGroup(MappedSignalGroupBuilder* builder, uint additionalSpace, MappedSignalGroup** pPoolObjectStruct)
	{
		std.ByteVector* buffer = (std.ByteVector*)((byte*)builder + 12);
		int first = *(int*)((byte*)buffer + 4);
		uint required = (uint)(first != 0 ? *(int*)((byte*)buffer + 8) - first : 0) + additionalSpace;
		uint capacity = (uint)(first != 0 ? *(int*)((byte*)buffer + 12) - first : 0);
		if (capacity < required)
		{
			ReserveRecordBuffer(buffer, required << 1);
		}
		ResizeRecordBuffer(buffer, required, 0);
		int result = *(int*)((byte*)builder + 16);
		*(int*)((byte*)builder + 36) = result;
		*(int*)pPoolObjectStruct = result;
	}

	internal unsafe static void AllocateMappedGroupSignal(MappedGroupSignalBuilder* builder, uint additionalSpace, MappedGroupSignal** pPoolObjectStruct)
	{
		std.ByteVector* buffer = (std.ByteVector*)((byte*)builder + 12);
		int first = *(int*)((byte*)buffer + 4);
		uint required = (uint)(first != 0 ? *(int*)((byte*)buffer + 8) - first : 0) + additionalSpace;
		uint capacity = (uint)(first != 0 ? *(int*)((byte*)buffer + 12) - first : 0);
		if (capacity < required)
		{
			ReserveRecordBuffer(buffer, required << 1);
		}
		ResizeRecordBuffer(buffer, required, 0);
		int result = *(int*)((byte*)builder + 16);
		*(int*)((byte*)builder + 36) = result;
		*(int*)pPoolObjectStruct = result;
	}

	internal unsafe static void AllocateMultiplexorValueRange(MultiplexorValueRangeBuilder* builder, uint additionalSpace, MultiplexorValueRange** pPoolObjectStruct)
	{
		std.ByteVector* buffer = (std.ByteVector*)((byte*)builder + 12);
		int first = *(int*)((byte*)buffer + 4);
		uint required = (uint)(first != 0 ? *(int*)((byte*)buffer + 8) - first : 0) + additionalSpace;
		uint capacity = (uint)(first != 0 ? *(int*)((byte*)buffer + 12) - first : 0);
		if (capacity < required)
		{
			ReserveRecordBuffer(buffer, required << 1);
		}
		ResizeRecordBuffer(buffer, required, 0);
		int result = *(int*)((byte*)builder + 16);
		*(int*)((byte*)builder + 36) = result;
		*(int*)pPoolObjectStruct = result;
	}

	/// <summary>
	/// Same cast-and-reuse pattern as IncrementValueBlockMapIterator, for the PkSequence iterator.
	/// </summary>
	internal unsafe static std.PkSequence.iterator* IncrementTreeMapIterator(std.PkSequence.iterator* iterator)
	{
		IncrementTreeMapConstIterator((std.PkSequence.const_iterator*)iterator);
		return iterator;
	}

	internal unsafe static std.TreeStore.iterator* IncrementTreeIterator2(std.TreeStore.iterator* iterator)
	{
		IncrementTreeStoreConstIterator((std.TreeStore.const_iterator*)iterator);
		return iterator;
	}

	/// <summary>
	/// Steps the iterator back in place through the const decrement and returns it for chaining.
	/// </summary>
	internal unsafe static std.TreeStore.iterator* DecrementTreeIterator(std.TreeStore.iterator* iterator)
	{
		DecrementTreeStoreConstIterator((std.TreeStore.const_iterator*)iterator);
		return iterator;
	}

	internal unsafe static sbyte* GetValueBlockNodeColorField(std.ValueBlockTree._Node* _Pnode)
	{
		return (sbyte*)((byte*)_Pnode + 28);
	}

	/// <summary>
	/// Address of the link at offset 4 of the head node, which is the parent slot in the node
	/// layout.
	/// </summary>
	internal unsafe static std.ValueBlockTree._Node** GetValueBlockMapHeadLink(std.ValueBlockMap* list)
	{
		return (std.ValueBlockTree._Node**)(*(int*)((byte*)list + 4) + 4);
	}

	internal unsafe static sbyte* GetTreeNodeColorField(std.th._Node* _Pnode)
	{
		return (sbyte*)((byte*)_Pnode + 32);
	}

	internal unsafe static std.th._Node** GetTreeHeadLink(std.TreeStore* tree)
	{
		return (std.th._Node**)(*(int*)((byte*)tree + 4) + 4);
	}

	internal unsafe static void FreeTreeNode(std.TreeNodeAllocator* allocator, std.th._Node* _Ptr, uint count)
	{
		delete(_Ptr);
	}

	/// <summary>
	/// Frees _Rootnode and every node below it. Each right subtree is handled by recursion while
	/// the loop walks down left links, so recursion depth grows only with right-going steps. A node
	/// whose nil byte at 33 is set ends the walk, so passing the head node erases nothing.
	/// </summary>
	internal unsafe static void EraseTreeSubtree(std.TreeStore* tree, std.th._Node* _Rootnode)
	{
		std.th._Node* node = _Rootnode;
		if (*(sbyte*)((byte*)_Rootnode + 33) == 0)
		{
			do
			{
				EraseTreeSubtree(tree, (std.th._Node*)*(int*)((byte*)node + 8));
				// The left link must be read before the node is deleted; after delete its memory
				// can no longer be used.
				node = (std.th._Node*)*(int*)node;
				delete(_Rootnode);
				_Rootnode = node;
			}
			while (*(sbyte*)((byte*)node + 33) == 0);
		}
	}

	/// <summary>
	/// Stores pObjectBuilder's offset-32 word into the rep, or 0 when pObjectBuilder is null.
	/// </summary>
	internal unsafe static void SetPoolObjectRepFromNw(MappedSignalBuilder* builder, InternalStorage.PoolObjectRep* poolObjectRep, MappedSignalBuilder* pObjectBuilder, [MarshalAs(UnmanagedType.U1)] bool bOverwriteLink)
	{
		uint objectId = pObjectBuilder != null ? (uint)(*(int*)((byte*)pObjectBuilder + 32)) : 0u;
		*(int*)poolObjectRep = (int)objectId;
	}

	/// <summary>
	/// Pool-and-construct steps as in CreateEventControlledTiming. The start bit and the offset-32
	/// words of the frame and signal-group builders (0 for a null builder) are recorded at offsets
	/// 12, 16 and 20 of the pooled object.
	/// </summary>
	internal unsafe static MappedSignalGroupBuilder* CreateMappedSignalGroup(VBusinessObjectFactory* factory, FrameBuilder* pFrameBuilder, uint startbit, SignalGroupBuilder* pSignalGroupBuilder)
	{
		MappedSignalGroupBuilder* mappedGroupBuilder;
		MappedSignalGroupBuilder* memory = (MappedSignalGroupBuilder*)AllocatePoolMemory(CreateFastBuilderPool(), 52u);
		bool constructed = false;
		try
		{
			mappedGroupBuilder = memory != null ? ConstructMappedSignalGroupBuilder(memory, *(int*)((byte*)factory + 8)) : null;
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete(memory, memory);
			}
		}
		MappedSignalGroup* mappedGroup = (MappedSignalGroup*)*(int*)((byte*)mappedGroupBuilder + 36);
		*(int*)((byte*)mappedGroup + 12) = (int)startbit;
		*(int*)((byte*)mappedGroup + 16) = pFrameBuilder != null ? *(int*)((byte*)pFrameBuilder + 32) : 0;
		*(int*)((byte*)mappedGroup + 20) = pSignalGroupBuilder != null ? *(int*)((byte*)pSignalGroupBuilder + 32) : 0;
		// Requires a non-null pFrameBuilder: its pooled object at offset 36 is read to find the
		// list at offset 32, even though the field writes above accept null.
		AppendToFrameList(pFrameBuilder, *(int*)((byte*)pFrameBuilder + 36) + 32, (uint)(*(int*)((byte*)mappedGroupBuilder + 32)));
		return mappedGroupBuilder;
	}

	/// <summary>
	/// Keys the appended rep on the signal builder's offset-32 word; pObjectBuilder is read without
	/// a null check, so it must be non-null.
	/// </summary>
	internal unsafe static uint AppendSignalGroupRep(MappedSignalGroupBuilder* builder, InternalStorage.PoolObjectRepList* poolObjectRepList, MappedSignalBuilder* pObjectBuilder)
	{
		uint key = (uint)(*(int*)((byte*)pObjectBuilder + 32));
		return AppendMappedSignalGroupRep(builder, poolObjectRepList, key);
	}

	/// <summary>
	/// Twin of CreateMappedSignalGroup for a PDU parent; the fields are set the same way, but the
	/// builder goes into the PDU's list through AppendToPduList.
	/// </summary>
	internal unsafe static MappedSignalGroupBuilder* CreateMappedSignalGroupForFrame(VBusinessObjectFactory* factory, PduBuilder* pFrameBuilder, uint startbit, SignalGroupBuilder* pSignalGroupBuilder)
	{
		MappedSignalGroupBuilder* mappedGroupBuilder;
		MappedSignalGroupBuilder* memory = (MappedSignalGroupBuilder*)AllocatePoolMemory(CreateFastBuilderPool(), 52u);
		bool constructed = false;
		try
		{
			mappedGroupBuilder = memory != null ? ConstructMappedSignalGroupBuilder(memory, *(int*)((byte*)factory + 8)) : null;
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete(memory, memory);
			}
		}
		MappedSignalGroup* mappedGroup = (MappedSignalGroup*)*(int*)((byte*)mappedGroupBuilder + 36);
		*(int*)((byte*)mappedGroup + 12) = (int)startbit;
		*(int*)((byte*)mappedGroup + 16) = pFrameBuilder != null ? *(int*)((byte*)pFrameBuilder + 32) : 0;
		*(int*)((byte*)mappedGroup + 20) = pSignalGroupBuilder != null ? *(int*)((byte*)pSignalGroupBuilder + 32) : 0;
		AppendToPduList(pFrameBuilder, *(int*)((byte*)pFrameBuilder + 36) + 32, (uint)(*(int*)((byte*)mappedGroupBuilder + 32)));
		return mappedGroupBuilder;
	}

	/// <summary>
	/// Copies [_First, _Last) to _Ptr with memmove_s, which tolerates overlap, and returns the slot
	/// after the last copy. Two pointers give _Ptr plus 8 bytes; an empty range copies nothing and
	/// returns _Ptr.
	/// </summary>
	internal unsafe static SignalBuilder** CopySignalBuilderRangeTo(std.SignalBuilderPtrVector* vector, SignalBuilder** _First, SignalBuilder** _Last, SignalBuilder** _Ptr)
	{
		uint count = (uint)(int)(((byte*)_Last - (byte*)_First) >> 2);
		int byteCount = (int)count * 4;
		SignalBuilder** result = (SignalBuilder**)((byte*)_Ptr + byteCount);
		if (0u < count)
		{
			memmove_s(_Ptr, (uint)byteCount, _First, (uint)byteCount);
		}
		return result;
	}

	/// <summary>
	/// Places the range so that it ends at _Dest and returns the new start. With three pointers the
	/// start is _Dest minus 12 bytes; memmove_s lets source and destination overlap.
	/// </summary>
	internal unsafe static SignalBuilder** CopySignalBuilderRangeBefore(SignalBuilder** _First, SignalBuilder** _Last, SignalBuilder** _Dest)
	{
		int count = (int)(((byte*)_Last - (byte*)_First) >> 2);
		int byteCount = count * 4;
		_Dest = (SignalBuilder**)((byte*)_Dest - byteCount);
		if (0 < count)
		{
			memmove_s(_Dest, (uint)byteCount, _First, (uint)byteCount);
		}
		return _Dest;
	}

	/// <summary>
	/// Allocates and constructs a signal builder with the same pool block and throw cleanup as the
	/// other Create* helpers, but sets no fields and links it into no list.
	/// </summary>
	internal unsafe static SignalBuilder* CreateSignalBuilder(VBusinessObjectFactory* factory)
	{
		SignalBuilder* result;
		SignalBuilder* memory = (SignalBuilder*)AllocatePoolMemory(CreateFastBuilderPool(), 52u);
		bool constructed = false;
		try
		{
			result = memory != null ? ConstructSignalBuilder(memory, *(int*)((byte*)factory + 8)) : null;
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete(memory, memory);
			}
		}
		return result;
	}

	/// <summary>
	/// Same as SetPoolObjectRepFromNw for a cluster store pointer: its offset-32 word, or 0 when
	/// null.
	/// </summary>
	internal unsafe static void SetPoolObjectRepFromLi(SignalBuilder* builder, InternalStorage.PoolObjectRep* poolObjectRep, FlexRayClusterStore* pObjectBuilder, [MarshalAs(UnmanagedType.U1)] bool bOverwriteLink)
	{
		uint objectId = pObjectBuilder != null ? (uint)(*(int*)((byte*)pObjectBuilder + 32)) : 0u;
		*(int*)poolObjectRep = (int)objectId;
	}

	/// <summary>
	/// Same grow-and-publish steps as AllocateAbsolutelyScheduledTiming, for a protected resource
	/// record.
	/// </summary>
	internal unsafe static void AllocateXCPProtectedResource(XCPProtectedResourceBuilder* builder, uint additionalSpace, XCPProtectedResource** pPoolObjectStruct)
	{
		std.ByteVector* buffer = (std.ByteVector*)((byte*)builder + 12);
		int first = *(int*)((byte*)buffer + 4);
		uint required = (uint)(first != 0 ? *(int*)((byte*)buffer + 8) - first : 0) + additionalSpace;
		uint capacity = (uint)(first != 0 ? *(int*)((byte*)buffer + 12) - first : 0);
		if (capacity < required)
		{
			ReserveRecordBuffer(buffer, required << 1);
		}
		ResizeRecordBuffer(buffer, required, 0);
		int result = *(int*)((byte*)builder + 16);
		*(int*)((byte*)builder + 36) = result;
		*(int*)pPoolObjectStruct = result;
	}

	/// <summary>
	/// Same grow-and-publish steps as AllocateAbsolutelyScheduledTiming, for a frame type extension
	/// record.
	/// </summary>
	internal unsafe static void AllocateXCPFrameTypeExtension(XCPFrameTypeExtensionBuilder* builder, uint additionalSpace, XCPFrameTypeExtension** pPoolObjectStruct)
	{
		std.ByteVector* buffer = (std.ByteVector*)((byte*)builder + 12);
		int first = *(int*)((byte*)buffer + 4);
		uint required = (uint)(first != 0 ? *(int*)((byte*)buffer + 8) - first : 0) + additionalSpace;
		uint capacity = (uint)(first != 0 ? *(int*)((byte*)buffer + 12) - first : 0);
		if (capacity < required)
		{
			ReserveRecordBuffer(buffer, required << 1);
		}
		ResizeRecordBuffer(buffer, required, 0);
		int result = *(int*)((byte*)builder + 16);
		*(int*)((byte*)builder + 36) = result;
		*(int*)pPoolObjectStruct = result;
	}

	/// <summary>
	/// Same grow-and-publish steps as AllocateAbsolutelyScheduledTiming, for a DAQ configuration
	/// record.
	/// </summary>
	internal unsafe static void AllocateXCPDAQConfiguration(XCPDAQConfigurationBuilder* builder, uint additionalSpace, XCPDAQConfiguration** pPoolObjectStruct)
	{
		std.ByteVector* buffer = (std.ByteVector*)((byte*)builder + 12);
		int first = *(int*)((byte*)buffer + 4);
		uint required = (uint)(first != 0 ? *(int*)((byte*)buffer + 8) - first : 0) + additionalSpace;
		uint capacity = (uint)(first != 0 ? *(int*)((byte*)buffer + 12) - first : 0);
		if (capacity < required)
		{
			ReserveRecordBuffer(buffer, required << 1);
		}
		ResizeRecordBuffer(buffer, required, 0);
		int result = *(int*)((byte*)builder + 16);
		*(int*)((byte*)builder + 36) = result;
		*(int*)pPoolObjectStruct = result;
	}
}
