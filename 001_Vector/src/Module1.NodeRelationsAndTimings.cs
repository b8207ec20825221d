/*
 * Provides raw-memory helpers for several red-black-tree containers and for the builder objects
 * that link nodes, frames, PDUs, signals and timings. The tree helpers read node fields at fixed
 * byte offsets, free nodes, walk iterators and tear down subtrees. The Create* methods allocate 52
 * bytes from a pool, construct a storage object in place, fill its record with the ids of the
 * builders involved, and append its id to those builders' lists. The Allocate* methods grow a byte
 * vector kept at offset 12 of a list object, then hand back the buffer start. Pointers are read
 * and written as int throughout, so every offset assumes 4-byte pointers.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

internal partial class Module1
{
	/// <summary>
	/// Reinterprets the string pointer as the handle type without copying or converting, so the two
	/// types must share the same leading layout.
	/// </summary>
	internal unsafe static ATL.CStringHandle* CastToAtlBu(std.QoString* _Val)
	{
		return (ATL.CStringHandle*)_Val;
	}

	/// <summary>
	/// Frees one node by handing the pointer to delete; the allocator and count arguments are not
	/// read.
	/// </summary>
	internal unsafe static void ReleaseQzNode(std.QzAllocator* allocator, std.QzTree._Node* _Ptr, uint count)
	{
		Module1.delete(_Ptr);
	}

	/// <summary>
	/// Same as ReleaseQzNode: only the node pointer goes to delete, and the allocator and count are
	/// ignored.
	/// </summary>
	internal unsafe static void ReleaseRaNode(std.RaAllocator* allocator, std.RaTree._Node* _Ptr, uint count)
	{
		Module1.delete(_Ptr);
	}

	/// <summary>
	/// Returns the byte at offset 21 of the node. DestroyIntSubtree reads this same byte and stops
	/// descending once it is nonzero.
	/// </summary>
	internal unsafe static sbyte* GetIntNodeIsNil(std.IntTree._Node* _Pnode)
	{
		return (sbyte*)((byte*)_Pnode + 21);
	}

	/// <summary>
	/// The child link at offset 0 of the node. DestroyIntSubtree follows this word after it has
	/// cleared the subtree at offset 8.
	/// </summary>
	internal unsafe static std.IntTree._Node** GetIntNodeLeft(std.IntTree._Node* _Pnode)
	{
		return (std.IntTree._Node**)_Pnode;
	}

	/// <summary>
	/// Returns the word at offset 4 of the node. The container helpers below read this same offset
	/// from the node stored in a container.
	/// </summary>
	internal unsafe static std.IntTree._Node** GetIntNodeParent(std.IntTree._Node* _Pnode)
	{
		return (std.IntTree._Node**)((byte*)_Pnode + 4);
	}

	/// <summary>
	/// The link at offset 8, which DestroyIntSubtree recurses into first.
	/// </summary>
	internal unsafe static std.IntTree._Node** GetIntNodeRight(std.IntTree._Node* _Pnode)
	{
		return (std.IntTree._Node**)((byte*)_Pnode + 8);
	}

	/// <summary>
	/// Two reads: the word at offset 4 of the map gives a node, and the address of that node's
	/// offset-8 field is returned. Callers get a slot they can read or overwrite in place.
	/// </summary>
	internal unsafe static std.IntTree._Node** GetIntKeyMapRightmost(std.IntKeyMap* sequence)
	{
		return (std.IntTree._Node**)((byte*)*(int*)((byte*)sequence + 4) + 8);
	}

	/// <summary>
	/// Reads the value's first 4 bytes as an int through a reinterpreting cast; nothing is
	/// converted.
	/// </summary>
	internal unsafe static int* CastToQhInt(std.QhValue* _Val)
	{
		return (int*)_Val;
	}

	/// <summary>
	/// Frees one IntTree node with delete; allocator and count are unused.
	/// </summary>
	internal unsafe static void ReleaseIntNode(std.IntAllocator* allocator, std.IntTree._Node* _Ptr, uint count)
	{
		Module1.delete(_Ptr);
	}

	/// <summary>
	/// For RcTree nodes the links sit at 0, 4 and 8, as in the other trees. Their flag bytes,
	/// though, are at 16 and 17 rather than 20 and 21.
	/// </summary>
	internal unsafe static std.RcTree._Node** GetRcNodeLeft(std.RcTree._Node* _Pnode)
	{
		return (std.RcTree._Node**)_Pnode;
	}

	internal unsafe static std.RcTree._Node** GetRcNodeParent(std.RcTree._Node* _Pnode)
	{
		return (std.RcTree._Node**)((byte*)_Pnode + 4);
	}

	internal unsafe static std.RcTree._Node** GetRcNodeRight(std.RcTree._Node* _Pnode)
	{
		return (std.RcTree._Node**)((byte*)_Pnode + 8);
	}

	/// <summary>
	/// Frees one RcTree node with delete; allocator and count are unused.
	/// </summary>
	internal unsafe static void ReleaseRcNode(std.RcAllocator* allocator, std.RcTree._Node* _Ptr, uint count)
	{
		Module1.delete(_Ptr);
	}

	/// <summary>
	/// Advances the iterator in place by treating it as a const_iterator. This only works if both
	/// iterator types share one layout. The same pointer is returned so calls can be chained.
	/// </summary>
	internal unsafe static std.FrameMap.iterator* AdvanceFrameMapIterator(std.FrameMap.iterator* position)
	{
		Module1.IncrementFrameMapConstIterator((std.FrameMap.const_iterator*)position);
		return position;
	}

	/// <summary>
	/// Steps the iterator back in place through the const_iterator decrement, then returns the
	/// pointer that was passed in.
	/// </summary>
	internal unsafe static std.FrameMap.iterator* RetreatFrameMapIterator(std.FrameMap.iterator* position)
	{
		Module1.DecrementFrameMapConstIterator((std.FrameMap.const_iterator*)position);
		return position;
	}

	/// <summary>
	/// Advances in place through the const_iterator increment and returns the argument.
	/// </summary>
	internal unsafe static std.IntKeyMap.iterator* AdvanceIntKeyMapIterator(std.IntKeyMap.iterator* position)
	{
		Module1.IncrementIntKeyMapConstIterator((std.IntKeyMap.const_iterator*)position);
		return position;
	}

	/// <summary>
	/// Moves back in place through the const_iterator decrement and returns the argument.
	/// </summary>
	internal unsafe static std.IntKeyMap.iterator* RetreatIntKeyMapIterator(std.IntKeyMap.iterator* position)
	{
		Module1.DecrementIntKeyMapConstIterator((std.IntKeyMap.const_iterator*)position);
		return position;
	}

	/// <summary>
	/// Forward-only step in place. This helper set has no matching retreat for this tree.
	/// </summary>
	internal unsafe static std.SignalTree.iterator* AdvanceSignalTreeIterator(std.SignalTree.iterator* position)
	{
		Module1.IncrementSignalTreeConstIterator((std.SignalTree.const_iterator*)position);
		return position;
	}

	internal unsafe static std.StringMap.iterator* AdvanceStringMapIterator(std.StringMap.iterator* position)
	{
		Module1.IncrementStringMapConstIterator((std.StringMap.const_iterator*)position);
		return position;
	}

	internal unsafe static std.PduBuilderMap.iterator* AdvancePduBuilderMapIterator(std.PduBuilderMap.iterator* position)
	{
		Module1.IncrementPduBuilderMapConstIterator((std.PduBuilderMap.const_iterator*)position);
		return position;
	}

	internal unsafe static std.PduBuilderMap.iterator* RetreatPduBuilderMapIterator(std.PduBuilderMap.iterator* position)
	{
		Module1.DecrementPduBuilderMapConstIterator((std.PduBuilderMap.const_iterator*)position);
		return position;
	}

	/// <summary>
	/// Advances a PfSequence iterator in place and returns it unchanged as a pointer.
	/// </summary>
	internal unsafe static std.PfSequence.iterator* AdvancePfIterator(std.PfSequence.iterator* position)
	{
		Module1.IncrementPfConstIterator((std.PfSequence.const_iterator*)position);
		return position;
	}

	/// <summary>
	/// The byte at offset 21 of an RdTree node. It has the same offset as in IntTree, FrameTree and
	/// RvTree nodes.
	/// </summary>
	internal unsafe static sbyte* GetRdNodeIsNil(std.RdTree._Node* _Pnode)
	{
		return (sbyte*)((byte*)_Pnode + 21);
	}

	/// <summary>
	/// Reads the node pointer at offset 4 of the sequence, then returns the address of that node's
	/// offset-4 word.
	/// </summary>
	internal unsafe static std.RdTree._Node** GetPhSentinel(std.PhSequence* sequence)
	{
		return (std.RdTree._Node**)((byte*)*(int*)((byte*)sequence + 4) + 4);
	}

	/// <summary>
	/// The byte at offset 20, one byte before the offset-21 byte that the destroy loops test.
	/// </summary>
	internal unsafe static sbyte* GetSignalIndexNodeColorFlag(std.SignalIndexTree._Node* _Pnode)
	{
		return (sbyte*)((byte*)_Pnode + 20);
	}

	/// <summary>
	/// Follows the same two-step read as GetPhSentinel, from the tree's word at offset 4 to that
	/// node's offset-4 field.
	/// </summary>
	internal unsafe static std.SignalIndexTree._Node** GetSignalTreeSentinel(std.SignalTree* tree)
	{
		return (std.SignalIndexTree._Node**)((byte*)*(int*)((byte*)tree + 4) + 4);
	}

	internal unsafe static sbyte* GetRlNodeIsNil(std.RlTree._Node* _Pnode)
	{
		return (sbyte*)((byte*)_Pnode + 21);
	}

	internal unsafe static std.RlTree._Node** GetFlatMapStoreSentinel(std.FlatMapStore* store)
	{
		return (std.RlTree._Node**)((byte*)*(int*)((byte*)store + 4) + 4);
	}

	internal unsafe static sbyte* GetRoNodeIsNil(std.RoTree._Node* _Pnode)
	{
		return (sbyte*)((byte*)_Pnode + 21);
	}

	internal unsafe static std.RoTree._Node** GetPjSentinel(std.PjSequence* sequence)
	{
		return (std.RoTree._Node**)((byte*)*(int*)((byte*)sequence + 4) + 4);
	}

	internal unsafe static sbyte* GetFrameNodeColorFlag(std.FrameTree._Node* _Pnode)
	{
		return (sbyte*)((byte*)_Pnode + 20);
	}

	/// <summary>
	/// Two-step read: the node at offset 4 of the map, then the address of its offset-4 field.
	/// </summary>
	internal unsafe static std.FrameTree._Node** GetFrameMapSentinel(std.FrameMap* queue)
	{
		return (std.FrameTree._Node**)((byte*)*(int*)((byte*)queue + 4) + 4);
	}

	internal unsafe static sbyte* GetStringNodeColorFlag(std.StringTree._Node* _Pnode)
	{
		return (sbyte*)((byte*)_Pnode + 20);
	}

	internal unsafe static std.StringTree._Node** GetStringMapSentinel(std.StringMap* sequence)
	{
		return (std.StringTree._Node**)((byte*)*(int*)((byte*)sequence + 4) + 4);
	}

	internal unsafe static sbyte* GetRvNodeIsNil(std.RvTree._Node* _Pnode)
	{
		return (sbyte*)((byte*)_Pnode + 21);
	}

	/// <summary>
	/// Same first step as GetPkSentinel, but it returns the node's offset-8 field instead of its
	/// offset-4 field.
	/// </summary>
	internal unsafe static std.RvTree._Node** GetPkRightSentinel(std.PkSequence* sequence)
	{
		return (std.RvTree._Node**)((byte*)*(int*)((byte*)sequence + 4) + 8);
	}

	internal unsafe static std.RvTree._Node** GetPkSentinel(std.PkSequence* sequence)
	{
		return (std.RvTree._Node**)((byte*)*(int*)((byte*)sequence + 4) + 4);
	}

	/// <summary>
	/// The flag byte sits at offset 28 here, not 20, because these nodes carry a larger value
	/// starting at offset 12 (see DestroyPduBuilderNodeValue).
	/// </summary>
	internal unsafe static sbyte* GetPduBuilderNodeColorFlag(std.PduBuilderTree._Node* _Pnode)
	{
		return (sbyte*)((byte*)_Pnode + 28);
	}

	internal unsafe static std.PduBuilderTree._Node** GetPduBuilderMapSentinel(std.PduBuilderMap* sequence)
	{
		return (std.PduBuilderTree._Node**)((byte*)*(int*)((byte*)sequence + 4) + 4);
	}

	/// <summary>
	/// The byte at offset 20 of a QzTree node.
	/// </summary>
	internal unsafe static sbyte* GetQzNodeFlag(std.QzTree._Node* _Pnode)
	{
		return (sbyte*)((byte*)_Pnode + 20);
	}

	internal unsafe static std.QzTree._Node** GetPfSentinel(std.PfSequence* sequence)
	{
		return (std.QzTree._Node**)((byte*)*(int*)((byte*)sequence + 4) + 4);
	}

	internal unsafe static sbyte* GetIntNodeColorFlag(std.IntTree._Node* _Pnode)
	{
		return (sbyte*)((byte*)_Pnode + 20);
	}

	internal unsafe static std.IntTree._Node** GetIntKeyMapSentinel(std.IntKeyMap* sequence)
	{
		return (std.IntTree._Node**)((byte*)*(int*)((byte*)sequence + 4) + 4);
	}

	internal unsafe static std.RcTree._Node** GetPlSentinel(std.PlSequence* sequence)
	{
		return (std.RcTree._Node**)((byte*)*(int*)((byte*)sequence + 4) + 4);
	}

	/// <summary>
	/// Two iterators are unequal exactly when their first words, the node pointers, differ; no
	/// other field is compared.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool StringMapConstIteratorNotEquals(std.StringMap.const_iterator* left, std.StringMap.const_iterator* _Right)
	{
		// The result is built as a byte and then turned into bool. The U1 attribute marshals that
		// bool as a single byte.
		byte result;
		if (*(int*)left != *(int*)_Right)
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return result != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool PfConstIteratorNotEquals(std.PfSequence.const_iterator* left, std.PfSequence.const_iterator* _Right)
	{
		byte result;
		if (*(int*)left != *(int*)_Right)
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return result != 0;
	}

	/// <summary>
	/// Equality compares only the node pointer held in the first word of each iterator.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool PhConstIteratorEquals(std.PhSequence.const_iterator* left, std.PhSequence.const_iterator* _Right)
	{
		byte result;
		if (*(int*)left == *(int*)_Right)
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return result != 0;
	}

	/// <summary>
	/// Compares the first word of each iterator, so two iterators on the same node are equal.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool FlatMapStoreConstIteratorEquals(std.FlatMapStore.const_iterator* left, std.FlatMapStore.const_iterator* _Right)
	{
		byte result;
		if (*(int*)left == *(int*)_Right)
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return result != 0;
	}

	/// <summary>
	/// The negation of FlatMapStoreConstIteratorEquals, again on the first word only.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool FlatMapStoreConstIteratorNotEquals(std.FlatMapStore.const_iterator* left, std.FlatMapStore.const_iterator* _Right)
	{
		byte result;
		if (*(int*)left != *(int*)_Right)
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return result != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool PjConstIteratorEquals(std.PjSequence.const_iterator* left, std.PjSequence.const_iterator* _Right)
	{
		byte result;
		if (*(int*)left == *(int*)_Right)
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return result != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool PkConstIteratorEquals(std.PkSequence.const_iterator* left, std.PkSequence.const_iterator* _Right)
	{
		byte result;
		if (*(int*)left == *(int*)_Right)
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return result != 0;
	}

	/// <summary>
	/// The byte at offset 20 of an RdTree node.
	/// </summary>
	internal unsafe static sbyte* GetRdNodeFlag(std.RdTree._Node* _Pnode)
	{
		return (sbyte*)((byte*)_Pnode + 20);
	}

	internal unsafe static sbyte* GetRlNodeFlag(std.RlTree._Node* _Pnode)
	{
		return (sbyte*)((byte*)_Pnode + 20);
	}

	internal unsafe static sbyte* GetRoNodeFlag(std.RoTree._Node* _Pnode)
	{
		return (sbyte*)((byte*)_Pnode + 20);
	}

	/// <summary>
	/// Deletes every node below and including _Rootnode. It recurses into the offset-8 child and
	/// loops down the offset-0 child, so recursion depth follows only the offset-8 chain. If
	/// _Rootnode's offset-21 byte is nonzero, nothing is freed.
	/// </summary>
	internal unsafe static void DestroyFrameSubtree(std.FrameMap* queue, std.FrameTree._Node* _Rootnode)
	{
		std.FrameTree._Node* node = _Rootnode;
		// A nonzero byte at offset 21 marks a node to stop at. Such a node is neither descended
		// into nor deleted here.
		if (*((sbyte*)_Rootnode + 21) == 0)
		{
			do
			{
				// Clears the subtree at offset 8 first, before this node is freed and its links
				// become unreadable.
				Module1.DestroyFrameSubtree(queue, (std.FrameTree._Node*)*(int*)((byte*)node + 8));
				// Saves the offset-0 child before delete. Example: for root R with offset-0 child
				// A, R's offset-8 subtree is cleared, node becomes A, R is deleted, and the loop
				// repeats on A.
				node = (std.FrameTree._Node*)*(int*)node;
				// _Rootnode still points at the node just emptied; node already holds the next one
				// to visit.
				Module1.delete(_Rootnode);
				_Rootnode = node;
			}
			while (*((sbyte*)node + 21) == 0);
		}
	}

	internal unsafe static sbyte* GetRvNodeFlag(std.RvTree._Node* _Pnode)
	{
		return (sbyte*)((byte*)_Pnode + 20);
	}

	/// <summary>
	/// Same teardown as DestroyFrameSubtree for RvTree nodes: recurse on offset 8, iterate on
	/// offset 0, and stop at a nonzero byte at 21.
	/// </summary>
	internal unsafe static void DestroyRvSubtree(std.PkSequence* sequence, std.RvTree._Node* _Rootnode)
	{
		std.RvTree._Node* node = _Rootnode;
		if (*((sbyte*)_Rootnode + 21) == 0)
		{
			do
			{
				Module1.DestroyRvSubtree(sequence, (std.RvTree._Node*)*(int*)((byte*)node + 8));
				node = (std.RvTree._Node*)*(int*)node;
				Module1.delete(_Rootnode);
				_Rootnode = node;
			}
			while (*((sbyte*)node + 21) == 0);
		}
	}

	/// <summary>
	/// Treats offset 12 of the node as the start of the stored value. It destroys the handle list
	/// at value offset 4, which is node offset 16. The allocator is not used, and the node memory
	/// itself is not freed here.
	/// </summary>
	internal unsafe static void DestroyPduBuilderNodeValue(std.PduBuilderAllocator* allocator, std.PduBuilderTree._Node* _Ptr)
	{
		std.HandleListEntry* root = (std.HandleListEntry*)((byte*)_Ptr + 12);
		Module1.DestroyHandleList((std.HandleList*)((byte*)root + 4));
	}

	/// <summary>
	/// Teardown for IntTree nodes, matching DestroyFrameSubtree: right-side recursion at offset 8,
	/// a loop down offset 0, and a stop on the offset-21 byte.
	/// </summary>
	internal unsafe static void DestroyIntSubtree(std.IntKeyMap* sequence, std.IntTree._Node* _Rootnode)
	{
		std.IntTree._Node* node = _Rootnode;
		if (*((sbyte*)_Rootnode + 21) == 0)
		{
			do
			{
				Module1.DestroyIntSubtree(sequence, (std.IntTree._Node*)*(int*)((byte*)node + 8));
				node = (std.IntTree._Node*)*(int*)node;
				Module1.delete(_Rootnode);
				_Rootnode = node;
			}
			while (*((sbyte*)node + 21) == 0);
		}
	}

	/// <summary>
	/// RcTree nodes keep this byte at offset 16, four bytes earlier than the other trees.
	/// </summary>
	internal unsafe static sbyte* GetRcNodeFlag(std.RcTree._Node* _Pnode)
	{
		return (sbyte*)((byte*)_Pnode + 16);
	}

	/// <summary>
	/// Same teardown shape as the other Destroy*Subtree methods, but the stop byte is at offset 17,
	/// matching the smaller RcTree node layout.
	/// </summary>
	internal unsafe static void DestroyRcSubtree(std.PlSequence* sequence, std.RcTree._Node* _Rootnode)
	{
		std.RcTree._Node* node = _Rootnode;
		if (*((sbyte*)_Rootnode + 17) == 0)
		{
			do
			{
				Module1.DestroyRcSubtree(sequence, (std.RcTree._Node*)*(int*)((byte*)node + 8));
				node = (std.RcTree._Node*)*(int*)node;
				Module1.delete(_Rootnode);
				_Rootnode = node;
			}
			while (*((sbyte*)node + 17) == 0);
		}
	}

	internal unsafe static std.PhSequence.iterator* AdvancePhIterator(std.PhSequence.iterator* position)
	{
		Module1.IncrementPhConstIterator((std.PhSequence.const_iterator*)position);
		return position;
	}

	internal unsafe static std.FlatMapStore.iterator* AdvanceFlatMapStoreIterator(std.FlatMapStore.iterator* position)
	{
		Module1.IncrementFlatMapStoreConstIterator((std.FlatMapStore.const_iterator*)position);
		return position;
	}

	internal unsafe static std.PjSequence.iterator* AdvancePjIterator(std.PjSequence.iterator* position)
	{
		Module1.IncrementPjConstIterator((std.PjSequence.const_iterator*)position);
		return position;
	}

	internal unsafe static std.PkSequence.iterator* AdvancePkIterator(std.PkSequence.iterator* position)
	{
		Module1.IncrementPkConstIterator((std.PkSequence.const_iterator*)position);
		return position;
	}

	/// <summary>
	/// Returns the node pointer stored in the iterator's first word, the same word the equality
	/// helpers compare.
	/// </summary>
	internal unsafe static std.RvTree._Node* GetPkIteratorNode(std.PkSequence.const_iterator* position)
	{
		return (std.RvTree._Node*)*(int*)position;
	}

	/// <summary>
	/// Creates a transmit record linking a node and a frame. Both builders then list the new
	/// object's id: the frame at list offset 44 and the node at list offset 28. The id is the word
	/// at int slot 8 of the new storage.
	/// </summary>
	internal unsafe static DataManagement.NodeTxStorage* CreateTxFrameOrPdu(DataManagement.VBusinessObjectFactory* factory, DataManagement.FlexRayNodeStorage* pNodeBuilder, DataManagement.FrameBuilder* pFrameBuilder)
	{
		// Each call asks for a pool, and the 52-byte block for the storage object comes from it.
		DataManagement.FastBuilderPool* pool = Module1.CreateFastBuilderPool();
		DataManagement.NodeTxStorage* memory = (DataManagement.NodeTxStorage*)Module1.AllocateFromPool(pool, 52U);
		DataManagement.NodeTxStorage* storage;
		// The flag is set only after construction returns. If the constructor throws, the finally
		// block sees false and releases the raw block.
		bool constructed = false;
		try
		{
			if (memory != null)
			{
				// The constructor gets the factory's int at slot 2 (offset 8) and returns the
				// object that is used from here on.
				storage = Module1.ConstructNodeTxStorage(memory, *((int*)factory + 2));
			}
			else
			{
				storage = null;
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				Module1.delete(memory, memory);
			}
		}
		// The record pointer is read from int slot 9 (offset 36) of the storage object. Its int
		// slots 3 and 4 (offsets 12 and 16) receive the node id and the frame id.
		InternalStorage.Common.NodeTxFrameOrPDU* record = (InternalStorage.Common.NodeTxFrameOrPDU*)*(int*)((int*)storage + 9);
		uint nodeId;
		uint frameId;
		// A builder's id is its int at slot 8 (offset 32). A null builder records id 0.
		if (pNodeBuilder != null)
		{
			nodeId = (uint)(*((int*)pNodeBuilder + 8));
		}
		else
		{
			nodeId = 0U;
		}
		*((int*)record + 3) = (int)nodeId;
		if (pFrameBuilder != null)
		{
			frameId = (uint)(*((int*)pFrameBuilder + 8));
		}
		else
		{
			frameId = 0U;
		}
		*((int*)record + 4) = (int)frameId;
		// The frame builder's list sits at its slot-9 pointer plus 44. The node builder's list
		// sits at its slot-9 pointer plus 28.
		Module1.AddToFrameList(pFrameBuilder, *((int*)pFrameBuilder + 9) + 44, (uint)(*((int*)storage + 8)));
		Module1.AddToNodeList(pNodeBuilder, *((int*)pNodeBuilder + 9) + 28, (uint)(*((int*)storage + 8)));
		return storage;
	}

	/// <summary>
	/// Creates a receive record for a node and a mapped signal. Record slot 3 holds the node id and
	/// slot 4 the signal id, each 0 when its builder is null.
	/// </summary>
	internal unsafe static DataManagement.NodeRxStorage* CreateRxMappedSignal(DataManagement.VBusinessObjectFactory* factory, DataManagement.MappedSignalBuilder* pMappedSignalBuilder, DataManagement.FlexRayNodeStorage* pNodeBuilder)
	{
		DataManagement.FastBuilderPool* pool = Module1.CreateFastBuilderPool();
		DataManagement.NodeRxStorage* memory = (DataManagement.NodeRxStorage*)Module1.AllocateFromPool(pool, 52U);
		DataManagement.NodeRxStorage* storage;
		bool constructed = false;
		try
		{
			if (memory != null)
			{
				storage = Module1.ConstructNodeRxStorage(memory, *((int*)factory + 2));
			}
			else
			{
				storage = null;
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				Module1.delete(memory, memory);
			}
		}
		InternalStorage.Common.NodeRxSignal* record = (InternalStorage.Common.NodeRxSignal*)*(int*)((int*)storage + 9);
		uint nodeId;
		uint signalId;
		if (pNodeBuilder != null)
		{
			nodeId = (uint)(*((int*)pNodeBuilder + 8));
		}
		else
		{
			nodeId = 0U;
		}
		*((int*)record + 3) = (int)nodeId;
		if (pMappedSignalBuilder != null)
		{
			signalId = (uint)(*((int*)pMappedSignalBuilder + 8));
		}
		else
		{
			signalId = 0U;
		}
		*((int*)record + 4) = (int)signalId;
		// For receive records the node list is at offset 36 of the node's data, not the 28 used
		// for transmit. The signal list is at offset 28 of the signal builder's data.
		Module1.AddToNodeList(pNodeBuilder, *((int*)pNodeBuilder + 9) + 36, (uint)(*((int*)storage + 8)));
		Module1.AddToMappedSignalList(pMappedSignalBuilder, *((int*)pMappedSignalBuilder + 9) + 28, (uint)(*((int*)storage + 8)));
		return storage;
	}

	/// <summary>
	/// Records the link in both directions: the frame's list at offset 64 gets the node id, and the
	/// node's list at offset 60 gets the frame id. No storage object is created.
	/// </summary>
	internal unsafe static void LinkTxFrameToNode(DataManagement.VBusinessObjectFactory* factory, DataManagement.FrameBuilder* pFrameOrPDUBuilder, DataManagement.FlexRayNodeStorage* pNodeBuilder)
	{
		Module1.AddToFrameList(pFrameOrPDUBuilder, *((int*)pFrameOrPDUBuilder + 9) + 64, (uint)(*((int*)pNodeBuilder + 8)));
		Module1.AddToNodeList(pNodeBuilder, *((int*)pNodeBuilder + 9) + 60, (uint)(*((int*)pFrameOrPDUBuilder + 8)));
	}

	/// <summary>
	/// Same steps as CreateTxFrameOrPdu, but the second builder is a PDU builder and the id goes
	/// into its list through AddToPduList at offset 44.
	/// </summary>
	internal unsafe static DataManagement.NodeTxStorage* CreateTxPduFromBuilder(DataManagement.VBusinessObjectFactory* factory, DataManagement.FlexRayNodeStorage* pNodeBuilder, DataManagement.PduBuilder* pFrameBuilder)
	{
		DataManagement.FastBuilderPool* pool = Module1.CreateFastBuilderPool();
		DataManagement.NodeTxStorage* memory = (DataManagement.NodeTxStorage*)Module1.AllocateFromPool(pool, 52U);
		DataManagement.NodeTxStorage* storage;
		bool constructed = false;
		try
		{
			if (memory != null)
			{
				storage = Module1.ConstructNodeTxStorage(memory, *((int*)factory + 2));
			}
			else
			{
				storage = null;
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				Module1.delete(memory, memory);
			}
		}
		InternalStorage.Common.NodeTxFrameOrPDU* record = (InternalStorage.Common.NodeTxFrameOrPDU*)*(int*)((int*)storage + 9);
		uint nodeId;
		uint pduId;
		if (pNodeBuilder != null)
		{
			nodeId = (uint)(*((int*)pNodeBuilder + 8));
		}
		else
		{
			nodeId = 0U;
		}
		*((int*)record + 3) = (int)nodeId;
		if (pFrameBuilder != null)
		{
			pduId = (uint)(*((int*)pFrameBuilder + 8));
		}
		else
		{
			pduId = 0U;
		}
		*((int*)record + 4) = (int)pduId;
		Module1.AddToPduList(pFrameBuilder, *((int*)pFrameBuilder + 9) + 44, (uint)(*((int*)storage + 8)));
		Module1.AddToNodeList(pNodeBuilder, *((int*)pNodeBuilder + 9) + 28, (uint)(*((int*)storage + 8)));
		return storage;
	}

	/// <summary>
	/// The PDU counterpart of LinkTxFrameToNode. It uses the same offsets, 64 on the PDU side and
	/// 60 on the node side.
	/// </summary>
	internal unsafe static void LinkTxPduToNode(DataManagement.VBusinessObjectFactory* factory, DataManagement.PduBuilder* pFrameOrPDUBuilder, DataManagement.FlexRayNodeStorage* pNodeBuilder)
	{
		Module1.AddToPduList(pFrameOrPDUBuilder, *((int*)pFrameOrPDUBuilder + 9) + 64, (uint)(*((int*)pNodeBuilder + 8)));
		Module1.AddToNodeList(pNodeBuilder, *((int*)pNodeBuilder + 9) + 60, (uint)(*((int*)pFrameOrPDUBuilder + 8)));
	}

	/// <summary>
	/// Forwards to InsertRangeWithTag. The default forward_iterator_tag picks the overload meant
	/// for forward iterators.
	/// </summary>
	internal unsafe static void InsertHandleListRange(std.HandleList* list, std.HandleList.InsertPosition _Where, std.HandleList.SourceIterator _First, std.HandleList.SourceIterator _Last)
	{
		Module1.InsertRangeWithTag(list, _Where, _First, _Last, default(std.forward_iterator_tag));
	}

	/// <summary>
	/// Two source iterators are equal when their first words match.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HandleListIteratorEquals(std.HandleList.SourceIterator* left, std.HandleList.SourceIterator* _Right)
	{
		byte result;
		if (*(int*)left == *(int*)_Right)
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return result != 0;
	}

	/// <summary>
	/// Grows the byte vector at offset 12 of list by additionalSpace bytes, zero-filling the new
	/// bytes. The buffer start is then stored at int slot 9 of list and written to
	/// *pPoolObjectStruct.
	/// </summary>
	internal unsafe static void AllocateXcpFrameExtension(DataManagement.XcpFrameExtensionList* list, uint additionalSpace, InternalStorage.FlexRay.XCPFrameExtension** pPoolObjectStruct)
	{
		// Within the vector, offsets 4, 8 and 12 are read as begin, end of data and end of
		// capacity. These are list offsets 16, 20 and 24.
		std.ByteVector* buffer = (std.ByteVector*)((byte*)list + 12);
		uint first = (uint)(*((int*)buffer + 1));
		int used;
		// A zero begin pointer means nothing has been allocated yet, so the used size is 0.
		if (first == 0U)
		{
			used = 0;
		}
		else
		{
			used = *((int*)buffer + 2) - (int)first;
		}
		// Example: used 40 and additionalSpace 20 give required 60.
		uint required = (uint)used + additionalSpace;
		std.ByteVector* storage = (std.ByteVector*)((byte*)list + 12);
		uint storageFirst = (uint)(*((int*)storage + 1));
		int capacity;
		if (storageFirst == 0U)
		{
			capacity = 0;
		}
		else
		{
			// Capacity is the end-of-capacity pointer minus begin. An unallocated vector counts as
			// 0.
			capacity = *((int*)storage + 3) - (int)storageFirst;
		}
		// With capacity 48 and required 60, this reserves 120. Doubling keeps repeated small
		// additions from reallocating every time.
		if ((uint)capacity < required)
		{
			Module1.ReserveByteVector((std.ByteVector*)((byte*)list + 12), required << 1);
		}
		// Resizing sets the used size to required and fills the added bytes with 0.
		Module1.ResizeByteVector((std.ByteVector*)((byte*)list + 12), required, 0);
		// Reads begin only after the resize, because reserving may move the buffer. Any pointer
		// taken before this call may no longer be valid. The value is the start of the whole
		// buffer, not of the bytes just added.
		int data = *((int*)list + 4);
		*((int*)list + 9) = data;
		*((int*)pPoolObjectStruct) = data;
	}

	/// <summary>
	/// Same growth, zero-fill and buffer-start publishing as AllocateXcpFrameExtension, applied to
	/// the vector at offset 12 of an ECU extension list.
	/// </summary>
	internal unsafe static void AllocateXcpEcuExtension(DataManagement.XcpEcuExtensionList* list, uint additionalSpace, InternalStorage.FlexRay.XCPECUExtension** pPoolObjectStruct)
	{
		std.ByteVector* buffer = (std.ByteVector*)((byte*)list + 12);
		uint first = (uint)(*((int*)buffer + 1));
		int used;
		if (first == 0U)
		{
			used = 0;
		}
		else
		{
			used = *((int*)buffer + 2) - (int)first;
		}
		uint required = (uint)used + additionalSpace;
		std.ByteVector* storage = (std.ByteVector*)((byte*)list + 12);
		uint storageFirst = (uint)(*((int*)storage + 1));
		int capacity;
		if (storageFirst == 0U)
		{
			capacity = 0;
		}
		else
		{
			capacity = *((int*)storage + 3) - (int)storageFirst;
		}
		if ((uint)capacity < required)
		{
			Module1.ReserveByteVector((std.ByteVector*)((byte*)list + 12), required << 1);
		}
		Module1.ResizeByteVector((std.ByteVector*)((byte*)list + 12), required, 0);
		int data = *((int*)list + 4);
		*((int*)list + 9) = data;
		*((int*)pPoolObjectStruct) = data;
	}

	/// <summary>
	/// Identical growth steps for a cyclic timing list. The buffer start lands in list slot 9 and
	/// in *pPoolObjectStruct.
	/// </summary>
	internal unsafe static void AllocateCyclicTiming(DataManagement.CyclicTimingObject* list, uint additionalSpace, InternalStorage.FlexRay.CyclicTiming** pPoolObjectStruct)
	{
		std.ByteVector* buffer = (std.ByteVector*)((byte*)list + 12);
		uint first = (uint)(*((int*)buffer + 1));
		int used;
		if (first == 0U)
		{
			used = 0;
		}
		else
		{
			used = *((int*)buffer + 2) - (int)first;
		}
		uint required = (uint)used + additionalSpace;
		std.ByteVector* storage = (std.ByteVector*)((byte*)list + 12);
		uint storageFirst = (uint)(*((int*)storage + 1));
		int capacity;
		if (storageFirst == 0U)
		{
			capacity = 0;
		}
		else
		{
			capacity = *((int*)storage + 3) - (int)storageFirst;
		}
		if ((uint)capacity < required)
		{
			Module1.ReserveByteVector((std.ByteVector*)((byte*)list + 12), required << 1);
		}
		Module1.ResizeByteVector((std.ByteVector*)((byte*)list + 12), required, 0);
		int data = *((int*)list + 4);
		*((int*)list + 9) = data;
		*((int*)pPoolObjectStruct) = data;
	}

	/// <summary>
	/// Same vector growth as the other Allocate* methods, for the event-controlled timing builder.
	/// </summary>
	internal unsafe static void AllocateEventControlledTiming(DataManagement.EventControlledTimingBuilder* list, uint additionalSpace, InternalStorage.FlexRay.EventControlledTiming** pPoolObjectStruct)
	{
		std.ByteVector* buffer = (std.ByteVector*)((byte*)list + 12);
		uint first = (uint)(*((int*)buffer + 1));
		int used;
		if (first == 0U)
		{
			used = 0;
		}
		else
		{
			used = *((int*)buffer + 2) - (int)first;
		}
		uint required = (uint)used + additionalSpace;
		std.ByteVector* storage = (std.ByteVector*)((byte*)list + 12);
		uint storageFirst = (uint)(*((int*)storage + 1));
		int capacity;
		if (storageFirst == 0U)
		{
			capacity = 0;
		}
		else
		{
			capacity = *((int*)storage + 3) - (int)storageFirst;
		}
		if ((uint)capacity < required)
		{
			Module1.ReserveByteVector((std.ByteVector*)((byte*)list + 12), required << 1);
		}
		Module1.ResizeByteVector((std.ByteVector*)((byte*)list + 12), required, 0);
		int data = *((int*)list + 4);
		*((int*)list + 9) = data;
		*((int*)pPoolObjectStruct) = data;
	}

	/// <summary>
	/// Same vector growth as the other Allocate* methods, for the request-controlled timing
	/// builder.
	/// </summary>
	internal unsafe static void AllocateRequestControlledTiming(DataManagement.RequestControlledTimingBuilder* list, uint additionalSpace, InternalStorage.FlexRay.RequestControlledTiming** pPoolObjectStruct)
	{
		std.ByteVector* buffer = (std.ByteVector*)((byte*)list + 12);
		uint first = (uint)(*((int*)buffer + 1));
		int used;
		if (first == 0U)
		{
			used = 0;
		}
		else
		{
			used = *((int*)buffer + 2) - (int)first;
		}
		uint required = (uint)used + additionalSpace;
		std.ByteVector* storage = (std.ByteVector*)((byte*)list + 12);
		uint storageFirst = (uint)(*((int*)storage + 1));
		int capacity;
		if (storageFirst == 0U)
		{
			capacity = 0;
		}
		else
		{
			capacity = *((int*)storage + 3) - (int)storageFirst;
		}
		if ((uint)capacity < required)
		{
			Module1.ReserveByteVector((std.ByteVector*)((byte*)list + 12), required << 1);
		}
		Module1.ResizeByteVector((std.ByteVector*)((byte*)list + 12), required, 0);
		int data = *((int*)list + 4);
		*((int*)list + 9) = data;
		*((int*)pPoolObjectStruct) = data;
	}

	/// <summary>
	/// Builds a cyclic timing object in pool memory with the same guarded construction as the
	/// Create* methods. It fills its record and lists its id in the parent PDU's list at offset 88.
	/// </summary>
	internal unsafe static DataManagement.CyclicTimingObject* CreateCyclicTimingUnderPdu(DataManagement.VBusinessObjectFactory* factory, DataManagement.PduBuilder* pParentBuilder, int finalRepetitions, uint _AvailableOptionalAttributes)
	{
		DataManagement.FastBuilderPool* pool = Module1.CreateFastBuilderPool();
		DataManagement.CyclicTimingObject* memory = (DataManagement.CyclicTimingObject*)Module1.AllocateFromPool(pool, 52U);
		DataManagement.CyclicTimingObject* timingObject;
		bool constructed = false;
		try
		{
			if (memory != null)
			{
				timingObject = Module1.ConstructCyclicTimingObject(memory, *((int*)factory + 2));
			}
			else
			{
				timingObject = null;
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				Module1.delete(memory, memory);
			}
		}
		// The record comes from int slot 9 of the timing object. Cyclic records take
		// finalRepetitions at slot 5 and the attribute mask at slot 6, one slot later than the
		// event and request records.
		InternalStorage.FlexRay.CyclicTiming* timing = (InternalStorage.FlexRay.CyclicTiming*)*(int*)((int*)timingObject + 9);
		*((int*)timing + 5) = finalRepetitions;
		*((int*)timing + 6) = (int)_AvailableOptionalAttributes;
		// Offset 88 of the PDU's data holds cyclic timings; the event and request creators use 72
		// and 80.
		Module1.AddToPduList(pParentBuilder, *((int*)pParentBuilder + 9) + 88, (uint)(*((int*)timingObject + 8)));
		return timingObject;
	}

	/// <summary>
	/// Like CreateCyclicTimingUnderPdu, but the record stores finalRepetitions at slot 4 and the
	/// attributes at slot 5, and the id joins the PDU list at offset 72.
	/// </summary>
	internal unsafe static DataManagement.EventControlledTimingBuilder* CreateEventControlledTimingUnderPdu(DataManagement.VBusinessObjectFactory* factory, DataManagement.PduBuilder* pParentBuilder, int finalRepetitions, uint _AvailableOptionalAttributes)
	{
		DataManagement.FastBuilderPool* pool = Module1.CreateFastBuilderPool();
		DataManagement.EventControlledTimingBuilder* memory = (DataManagement.EventControlledTimingBuilder*)Module1.AllocateFromPool(pool, 52U);
		DataManagement.EventControlledTimingBuilder* timingObject;
		bool constructed = false;
		try
		{
			if (memory != null)
			{
				timingObject = Module1.ConstructEventControlledTimingBuilder(memory, *((int*)factory + 2));
			}
			else
			{
				timingObject = null;
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				Module1.delete(memory, memory);
			}
		}
		InternalStorage.FlexRay.EventControlledTiming* timing = (InternalStorage.FlexRay.EventControlledTiming*)*(int*)((int*)timingObject + 9);
		*((int*)timing + 4) = finalRepetitions;
		*((int*)timing + 5) = (int)_AvailableOptionalAttributes;
		Module1.AddToPduList(pParentBuilder, *((int*)pParentBuilder + 9) + 72, (uint)(*((int*)timingObject + 8)));
		return timingObject;
	}

	/// <summary>
	/// Request-controlled variant: the record gets slots 4 and 5, and the id joins the PDU list at
	/// offset 80.
	/// </summary>
	internal unsafe static DataManagement.RequestControlledTimingBuilder* CreateRequestControlledTimingUnderPdu(DataManagement.VBusinessObjectFactory* factory, DataManagement.PduBuilder* pParentBuilder, int finalRepetitions, uint _AvailableOptionalAttributes)
	{
		DataManagement.FastBuilderPool* pool = Module1.CreateFastBuilderPool();
		DataManagement.RequestControlledTimingBuilder* memory = (DataManagement.RequestControlledTimingBuilder*)Module1.AllocateFromPool(pool, 52U);
		DataManagement.RequestControlledTimingBuilder* timingObject;
		bool constructed = false;
		try
		{
			if (memory != null)
			{
				timingObject = Module1.ConstructRequestControlledTimingBuilder(memory, *((int*)factory + 2));
			}
			else
			{
				timingObject = null;
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				Module1.delete(memory, memory);
			}
		}
		InternalStorage.FlexRay.RequestControlledTiming* timing = (InternalStorage.FlexRay.RequestControlledTiming*)*(int*)((int*)timingObject + 9);
		*((int*)timing + 4) = finalRepetitions;
		*((int*)timing + 5) = (int)_AvailableOptionalAttributes;
		Module1.AddToPduList(pParentBuilder, *((int*)pParentBuilder + 9) + 80, (uint)(*((int*)timingObject + 8)));
		return timingObject;
	}

	/// <summary>
	/// Returns whatever GetTimeRangeCount reports for the list, unchanged.
	/// </summary>
	internal unsafe static uint GetTimeRangeListSize(DataManagement.TimeRangeList* list)
	{
		return Module1.GetTimeRangeCount(list);
	}

	/// <summary>
	/// Vector growth as in AllocateXcpFrameExtension, for assigned-frame lists; the result is the
	/// buffer start after resizing.
	/// </summary>
	internal unsafe static void AllocateXcpAssignedFrame(DataManagement.AssignedFrameList* list, uint additionalSpace, InternalStorage.FlexRay.XCPAssignedFrame** pPoolObjectStruct)
	{
		std.ByteVector* buffer = (std.ByteVector*)((byte*)list + 12);
		uint first = (uint)(*((int*)buffer + 1));
		int used;
		if (first == 0U)
		{
			used = 0;
		}
		else
		{
			used = *((int*)buffer + 2) - (int)first;
		}
		uint required = (uint)used + additionalSpace;
		std.ByteVector* storage = (std.ByteVector*)((byte*)list + 12);
		uint storageFirst = (uint)(*((int*)storage + 1));
		int capacity;
		if (storageFirst == 0U)
		{
			capacity = 0;
		}
		else
		{
			capacity = *((int*)storage + 3) - (int)storageFirst;
		}
		if ((uint)capacity < required)
		{
			Module1.ReserveByteVector((std.ByteVector*)((byte*)list + 12), required << 1);
		}
		Module1.ResizeByteVector((std.ByteVector*)((byte*)list + 12), required, 0);
		int data = *((int*)list + 4);
		*((int*)list + 9) = data;
		*((int*)pPoolObjectStruct) = data;
	}

	/// <summary>
	/// Same growth and buffer-start handoff, for a logging configuration object.
	/// </summary>
	internal unsafe static void AllocateXcpLoggingConfiguration(DataManagement.XcpLoggingConfigurationObject* list, uint additionalSpace, InternalStorage.FlexRay.XCPLoggingConfiguration** pPoolObjectStruct)
	{
		std.ByteVector* buffer = (std.ByteVector*)((byte*)list + 12);
		uint first = (uint)(*((int*)buffer + 1));
		int used;
		if (first == 0U)
		{
			used = 0;
		}
		else
		{
			used = *((int*)buffer + 2) - (int)first;
		}
		uint required = (uint)used + additionalSpace;
		std.ByteVector* storage = (std.ByteVector*)((byte*)list + 12);
		uint storageFirst = (uint)(*((int*)storage + 1));
		int capacity;
		if (storageFirst == 0U)
		{
			capacity = 0;
		}
		else
		{
			capacity = *((int*)storage + 3) - (int)storageFirst;
		}
		if ((uint)capacity < required)
		{
			Module1.ReserveByteVector((std.ByteVector*)((byte*)list + 12), required << 1);
		}
		Module1.ResizeByteVector((std.ByteVector*)((byte*)list + 12), required, 0);
		int data = *((int*)list + 4);
		*((int*)list + 9) = data;
		*((int*)pPoolObjectStruct) = data;
	}

	/// <summary>
	/// Same growth steps for a time-range list. GetTimeRangeListSize reads the count of this list
	/// separately.
	/// </summary>
	internal unsafe static void AllocateFlexRayTimeRange(DataManagement.TimeRangeList* list, uint additionalSpace, InternalStorage.FlexRay.FlexRayTimeRange** pPoolObjectStruct)
	{
		std.ByteVector* buffer = (std.ByteVector*)((byte*)list + 12);
		uint first = (uint)(*((int*)buffer + 1));
		int used;
		if (first == 0U)
		{
			used = 0;
		}
		else
		{
			used = *((int*)buffer + 2) - (int)first;
		}
		uint required = (uint)used + additionalSpace;
		std.ByteVector* storage = (std.ByteVector*)((byte*)list + 12);
		uint storageFirst = (uint)(*((int*)storage + 1));
		int capacity;
		if (storageFirst == 0U)
		{
			capacity = 0;
		}
		else
		{
			capacity = *((int*)storage + 3) - (int)storageFirst;
		}
		if ((uint)capacity < required)
		{
			Module1.ReserveByteVector((std.ByteVector*)((byte*)list + 12), required << 1);
		}
		Module1.ResizeByteVector((std.ByteVector*)((byte*)list + 12), required, 0);
		int data = *((int*)list + 4);
		*((int*)list + 9) = data;
		*((int*)pPoolObjectStruct) = data;
	}

	/// <summary>
	/// Same growth steps for a condition object's vector at offset 12.
	/// </summary>
	internal unsafe static void AllocateCondition(DataManagement.ConditionObject* list, uint additionalSpace, InternalStorage.FlexRay.Condition** pPoolObjectStruct)
	{
		std.ByteVector* buffer = (std.ByteVector*)((byte*)list + 12);
		uint first = (uint)(*((int*)buffer + 1));
		int used;
		if (first == 0U)
		{
			used = 0;
		}
		else
		{
			used = *((int*)buffer + 2) - (int)first;
		}
		uint required = (uint)used + additionalSpace;
		std.ByteVector* storage = (std.ByteVector*)((byte*)list + 12);
		uint storageFirst = (uint)(*((int*)storage + 1));
		int capacity;
		if (storageFirst == 0U)
		{
			capacity = 0;
		}
		else
		{
			capacity = *((int*)storage + 3) - (int)storageFirst;
		}
		if ((uint)capacity < required)
		{
			Module1.ReserveByteVector((std.ByteVector*)((byte*)list + 12), required << 1);
		}
		Module1.ResizeByteVector((std.ByteVector*)((byte*)list + 12), required, 0);
		int data = *((int*)list + 4);
		*((int*)list + 9) = data;
		*((int*)pPoolObjectStruct) = data;
	}

	/// <summary>
	/// Frame-side twin of CreateCyclicTimingUnderPdu. It sets record slots 5 and 6 the same way.
	/// </summary>
	internal unsafe static DataManagement.CyclicTimingObject* CreateCyclicTimingUnderFrame(DataManagement.VBusinessObjectFactory* factory, DataManagement.FrameBuilder* pParentBuilder, int finalRepetitions, uint _AvailableOptionalAttributes)
	{
		DataManagement.FastBuilderPool* pool = Module1.CreateFastBuilderPool();
		DataManagement.CyclicTimingObject* memory = (DataManagement.CyclicTimingObject*)Module1.AllocateFromPool(pool, 52U);
		DataManagement.CyclicTimingObject* timingObject;
		bool constructed = false;
		try
		{
			if (memory != null)
			{
				timingObject = Module1.ConstructCyclicTimingObject(memory, *((int*)factory + 2));
			}
			else
			{
				timingObject = null;
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				Module1.delete(memory, memory);
			}
		}
		InternalStorage.FlexRay.CyclicTiming* timing = (InternalStorage.FlexRay.CyclicTiming*)*(int*)((int*)timingObject + 9);
		*((int*)timing + 5) = finalRepetitions;
		*((int*)timing + 6) = (int)_AvailableOptionalAttributes;
		// Frame builders also keep cyclic timings at offset 88, so the id is added through
		// AddToFrameList there.
		Module1.AddToFrameList(pParentBuilder, *((int*)pParentBuilder + 9) + 88, (uint)(*((int*)timingObject + 8)));
		return timingObject;
	}
}
