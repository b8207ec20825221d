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
	internal static bool IsEveryCycleTiming(Dictionary<FrameTimingKey, int> timingList)
	{
		bool result;
		if (timingList.Count == 1)
		{
			result = false;
		}
		else
		{
			bool flag = true;
			using (Dictionary<FrameTimingKey, int>.KeyCollection.Enumerator enumerator = timingList.Keys.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					FrameTimingKey frameTimingKey = enumerator.Current;
					if (frameTimingKey.mCycleOffset != 0)
					{
						flag = false;
					}
					if (frameTimingKey.mCycleRep != 1 || !flag)
					{
						result = false;
						return result;
					}
				}
			}
			result = true;
		}
		return result;
	}

	internal static unsafe void ProcessChannels(FIBEXReader* a)
	{
		Module1.ProcessChannels(a, 1);
		FIBEXDocument target = (FIBEXDocument)((GCHandle)new IntPtr(*(int*)((IntPtr)a + 32))).Target;
		if (target.Channels > 1)
		{
			Module1.ProcessChannels(a, 2);
		}
	}

	internal static unsafe void CopyStream(FIBEXReader* a, Stream input, Stream output)
	{
		byte[] array = new byte[32768];
		int num = input.Read(array, 0, array.Length);
		if (num > 0)
		{
			do
			{
				output.Write(array, 0, num);
				num = input.Read(array, 0, array.Length);
			}
			while (num > 0);
		}
	}

	internal static unsafe NodeHeader* InitNodeHeader(NodeHeader* a)
	{
		*(int*)((IntPtr)a + 4) = (int)Module1.BuyNodeHeaderHead(a);
		*(int*)((IntPtr)a + 8) = 0;
		return a;
	}

	internal static unsafe void DestroyNodeHeader(NodeHeader* a)
	{
		Module1.TidyNodeHeader(a);
	}

	[DebuggerStepThrough]
	internal static unsafe void FreeHandleBox(HandleBox* a)
	{
		GCHandle gchandle = (GCHandle)new IntPtr(*(int*)a);
		gchandle.Free();
		*(int*)a = 0;
	}

	[DebuggerStepThrough]
	internal static unsafe void FreeDocumentHandle(DocumentHandle* a)
	{
		GCHandle gchandle = (GCHandle)new IntPtr(*(int*)a);
		gchandle.Free();
		*(int*)a = 0;
	}

	internal static unsafe FIBEXDocument GetDocument(DocumentHandle* a)
	{
		GCHandle gchandle = (GCHandle)new IntPtr(*(int*)a);
		return (FIBEXDocument)gchandle.Target;
	}

	internal static unsafe FIBEXDocument ToDocument(DocumentHandle* a)
	{
		GCHandle gchandle = (GCHandle)new IntPtr(*(int*)a);
		return (FIBEXDocument)gchandle.Target;
	}

	[DebuggerStepThrough]
	internal static unsafe void FreeReaderHandle(ReaderHandle* a)
	{
		GCHandle gchandle = (GCHandle)new IntPtr(*(int*)a);
		gchandle.Free();
		*(int*)a = 0;
	}

	internal static unsafe FrameReader GetFrameReader(ReaderHandle* a)
	{
		GCHandle gchandle = (GCHandle)new IntPtr(*(int*)a);
		return (FrameReader)gchandle.Target;
	}

	[DebuggerStepThrough]
	internal static unsafe void FreeScheduleHandle(ScheduleHandle* a)
	{
		GCHandle gchandle = (GCHandle)new IntPtr(*(int*)a);
		gchandle.Free();
		*(int*)a = 0;
	}

	internal static unsafe ScheduleReader GetScheduleReader(ScheduleHandle* a)
	{
		GCHandle gchandle = (GCHandle)new IntPtr(*(int*)a);
		return (ScheduleReader)gchandle.Target;
	}

	[DebuggerStepThrough]
	internal static unsafe void FreeNodeHandle(NodeHandle* a)
	{
		GCHandle gchandle = (GCHandle)new IntPtr(*(int*)a);
		gchandle.Free();
		*(int*)a = 0;
	}

	[DebuggerStepThrough]
	internal static unsafe NodeHandle* AssignNodeReader(NodeHandle* a, NodeReader t)
	{
		GCHandle gchandle = (GCHandle)new IntPtr(*(int*)a);
		gchandle.Target = t;
		return a;
	}

	internal static unsafe NodeReader GetNodeReader(NodeHandle* a)
	{
		GCHandle gchandle = (GCHandle)new IntPtr(*(int*)a);
		return (NodeReader)gchandle.Target;
	}

	[DebuggerStepThrough]
	internal static unsafe void FreeSignalHandle(SignalHandle* a)
	{
		GCHandle gchandle = (GCHandle)new IntPtr(*(int*)a);
		gchandle.Free();
		*(int*)a = 0;
	}

	[DebuggerStepThrough]
	internal static unsafe SignalHandle* AssignSignalReader(SignalHandle* a, SignalReader t)
	{
		GCHandle gchandle = (GCHandle)new IntPtr(*(int*)a);
		gchandle.Target = t;
		return a;
	}

	internal static unsafe SignalReader GetSignalReader(SignalHandle* a)
	{
		GCHandle gchandle = (GCHandle)new IntPtr(*(int*)a);
		return (SignalReader)gchandle.Target;
	}

	internal static unsafe void DestroyNamedBuffer(NamedBuffer* a)
	{
		Module1.TidyNamedBuffer(a);
	}

	internal static unsafe void DestroyTextBuffer(TextBuffer* a)
	{
		Module1.TidyTextBuffer(a);
	}

	internal static unsafe void DestroyValueBuffer(ValueBuffer* a)
	{
		Module1.TidyValueBuffer(a);
	}

	internal static unsafe NodeBuffer* InitNodeBuffer(NodeBuffer* a)
	{
		*(int*)((IntPtr)a + 4) = (int)Module1.BuyNodeBufferHead(a);
		*(int*)((IntPtr)a + 8) = 0;
		return a;
	}

	internal static unsafe void DestroyNodeBuffer(NodeBuffer* a)
	{
		Module1.TidyNodeBuffer(a);
	}

	internal static unsafe EventQueue.iterator* EventQueueEnd(EventQueue* a, EventQueue.iterator* f)
	{
		*(int*)f = *(int*)((IntPtr)a + 4);
		return f;
	}

	internal static unsafe void DestroyByteBuffer(ByteBuffer* a)
	{
		Module1.TidyByteBuffer(a);
	}

	internal static unsafe bool NodeRefNotEqual(NodeHeader.NodeRef* a, NodeHeader.NodeRef* _Right)
	{
		return *(int*)a != *(int*)_Right;
	}

	internal static unsafe HandleTree* InitHandleTree(HandleTree* a)
	{
		*(int*)((IntPtr)a + 4) = (int)Module1.BuyHandleTreeHead(a);
		*(int*)((IntPtr)a + 8) = 0;
		return a;
	}

	internal static unsafe void DestroyHandleTree(HandleTree* a)
	{
		Module1.TidyHandleTree(a);
	}

	internal static unsafe void DestroyHandleTreeRoot(HandleTreeRoot* a)
	{
		Module1.TidyHandleTree((HandleTree*)((IntPtr)a + 4));
	}

	internal static unsafe bool IntLess(IntLessComparer* a, int* _Left, int* _Right)
	{
		return *_Left < *_Right;
	}

	internal static unsafe bool StringLess(StringLessComparer* a, CStringHandle* _Left, CStringHandle* _Right)
	{
		sbyte* changed = (sbyte*)((void*)(*(int*)_Right));
		if (changed == null)
		{
			Module1.ThrowComError(-2147467259);
		}
		return Module1._mbscmp((byte*)(*(int*)_Left), (byte*)changed) < 0;
	}

	internal static unsafe CStringHandle* SignalIndexNodeKey(SignalIndexTree._Node* _Pnode)
	{
		return (CStringHandle*)((IntPtr)_Pnode + 12);
	}

	internal static unsafe SignalTree.iterator* SignalTreeEnd(SignalTree* a, SignalTree.iterator* f)
	{
		*(int*)f = *(int*)((IntPtr)a + 4);
		return f;
	}

	internal static unsafe uint* FrameNodeKey(FrameTree._Node* _Pnode)
	{
		return (uint*)((IntPtr)_Pnode + 12);
	}

	internal static unsafe void AllocateDatabases(DatabaseStorage* a, uint additionalSpace, Database** pPoolObjectStruct)
	{
		ByteVector* ptr = (ByteVector*)((IntPtr)a + 12);
		uint num = (uint)(*(int*)((IntPtr)ptr + 4));
		int num2;
		if (num == 0u)
		{
			num2 = 0;
		}
		else
		{
			num2 = *(int*)((IntPtr)ptr + 8) - (int)num;
		}
		uint num3 = (uint)num2 + additionalSpace;
		ptr = (ByteVector*)((IntPtr)a + 12);
		uint num4 = (uint)(*(int*)((IntPtr)ptr + 4));
		int num5;
		if (num4 == 0u)
		{
			num5 = 0;
		}
		else
		{
			num5 = *(int*)((IntPtr)ptr + 12) - (int)num4;
		}
		if ((uint)num5 < num3)
		{
			Module1.ReserveByteVector((ByteVector*)((IntPtr)a + 12), num3 << 1);
		}
		Module1.ResizeByteVector((ByteVector*)((IntPtr)a + 12), num3, 0);
		int num6 = *(int*)((IntPtr)a + 16);
		*(int*)((IntPtr)a + 36) = num6;
		*(int*)pPoolObjectStruct = num6;
	}

	internal static unsafe CStringHandle* StringNodeKey(StringTree._Node* _Pnode)
	{
		return (CStringHandle*)((IntPtr)_Pnode + 12);
	}

	internal static unsafe StringMap.iterator* StringMapEnd(StringMap* a, StringMap.iterator* f)
	{
		*(int*)f = *(int*)((IntPtr)a + 4);
		return f;
	}

	internal static unsafe PduBuilder** PduBuilderNodeKey(PduBuilderTree._Node* _Pnode)
	{
		return (PduBuilder**)((IntPtr)_Pnode + 12);
	}

	internal static unsafe PduBuilderMap.iterator* PduBuilderMapEnd(PduBuilderMap* a, PduBuilderMap.iterator* f)
	{
		*(int*)f = *(int*)((IntPtr)a + 4);
		return f;
	}

	internal static unsafe bool PduBuilderLess(PduBuilderLessComparer* a, PduBuilder** _Left, PduBuilder** _Right)
	{
		return (uint)(*(int*)_Left) < (uint)(*(int*)_Right);
	}

	internal static unsafe CStringHandle* QzNodeKey(QzTree._Node* _Pnode)
	{
		return (CStringHandle*)((IntPtr)_Pnode + 12);
	}

	internal static unsafe PfSequence.iterator* PfSequenceEnd(PfSequence* a, PfSequence.iterator* f)
	{
		*(int*)f = *(int*)((IntPtr)a + 4);
		return f;
	}

	internal static unsafe int* IntNodeKey(IntTree._Node* _Pnode)
	{
		return (int*)((IntPtr)_Pnode + 12);
	}

	internal static unsafe IntKeyMap.iterator* IntKeyMapEnd(IntKeyMap* a, IntKeyMap.iterator* f)
	{
		*(int*)f = *(int*)((IntPtr)a + 4);
		return f;
	}

	internal static unsafe bool EventQueueIteratorEqual(EventQueue.const_iterator* a, EventQueue.const_iterator* _Right)
	{
		return *(int*)a == *(int*)_Right;
	}

	internal static unsafe FrameTree._Node* EventQueueIteratorNode(EventQueue.const_iterator* a)
	{
		return (FrameTree._Node*)(*(int*)a);
	}

	internal static unsafe bool IntKeyMapIteratorEqual(IntKeyMap.const_iterator* a, IntKeyMap.const_iterator* _Right)
	{
		return *(int*)a == *(int*)_Right;
	}

	internal static unsafe IntTree._Node* IntKeyMapIteratorNode(IntKeyMap.const_iterator* a)
	{
		return (IntTree._Node*)(*(int*)a);
	}

	internal static unsafe bool SignalTreeIteratorEqual(SignalTree.const_iterator* a, SignalTree.const_iterator* _Right)
	{
		return *(int*)a == *(int*)_Right;
	}

	internal static unsafe bool StringMapIteratorEqual(StringMap.const_iterator* a, StringMap.const_iterator* _Right)
	{
		return *(int*)a == *(int*)_Right;
	}

	internal static unsafe bool PduBuilderMapIteratorEqual(PduBuilderMap.const_iterator* a, PduBuilderMap.const_iterator* _Right)
	{
		return *(int*)a == *(int*)_Right;
	}

	internal static unsafe PduBuilderTree._Node* PduBuilderMapIteratorNode(PduBuilderMap.const_iterator* a)
	{
		return (PduBuilderTree._Node*)(*(int*)a);
	}

	internal static unsafe bool PfIteratorEqual(PfSequence.const_iterator* a, PfSequence.const_iterator* _Right)
	{
		return *(int*)a == *(int*)_Right;
	}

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

	internal static unsafe PhSequence.iterator* PhSequenceEnd(PhSequence* a, PhSequence.iterator* f)
	{
		*(int*)f = *(int*)((IntPtr)a + 4);
		return f;
	}

	internal static unsafe void DeallocateRdNode(RdAllocator* a, RdTree._Node* _Ptr, uint __unnamed001)
	{
		Module1.delete(_Ptr);
	}

	internal static unsafe void DeallocateQpNode(QpAllocator* a, QpTree._Node* _Ptr, uint __unnamed001)
	{
		Module1.delete(_Ptr);
	}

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

	internal static unsafe CStringHandle* ViewAsCString(CharBufferView* _Val)
	{
		return (CStringHandle*)_Val;
	}

	internal static unsafe void DeallocateSignalIndexNode(SignalIndexAllocator* a, SignalIndexTree._Node* _Ptr, uint __unnamed001)
	{
		Module1.delete(_Ptr);
	}

	internal static unsafe void DeallocateQrNode(QrAllocator* a, QrTree._Node* _Ptr, uint __unnamed001)
	{
		Module1.delete(_Ptr);
	}

	internal static unsafe void DeallocateQsNode(QsAllocator* a, QsTree._Node* _Ptr, uint __unnamed001)
	{
		Module1.delete(_Ptr);
	}

	internal static unsafe void DeallocateQtNode(QtAllocator* a, QtTree._Node* _Ptr, uint __unnamed001)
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

	internal static unsafe FlatMapStore.iterator* FlatMapStoreEnd(FlatMapStore* a, FlatMapStore.iterator* f)
	{
		*(int*)f = *(int*)((IntPtr)a + 4);
		return f;
	}

	internal static unsafe void DeallocateRlNode(RlAllocator* a, RlTree._Node* _Ptr, uint __unnamed001)
	{
		Module1.delete(_Ptr);
	}

	internal static unsafe void DeallocateQuNode(QuAllocator* a, QuTree._Node* _Ptr, uint __unnamed001)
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

	internal static unsafe PjSequence.iterator* PjSequenceEnd(PjSequence* a, PjSequence.iterator* f)
	{
		*(int*)f = *(int*)((IntPtr)a + 4);
		return f;
	}

	internal static unsafe void DeallocateRoNode(RoAllocator* a, RoTree._Node* _Ptr, uint __unnamed001)
	{
		Module1.delete(_Ptr);
	}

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

	internal static unsafe FrameTree._Node** EventQueueRightmost(EventQueue* a)
	{
		return (FrameTree._Node**)(*(int*)((IntPtr)a + 4) + 8);
	}

	internal static unsafe uint* ViewAsUint(UintBufferView* _Val)
	{
		return (uint*)_Val;
	}

	internal static unsafe void DeallocateFrameNode(FrameAllocator* a, FrameTree._Node* _Ptr, uint __unnamed001)
	{
		Module1.delete(_Ptr);
	}

	internal static unsafe void DeallocateQwNode(QwAllocator* a, QwTree._Node* _Ptr, uint __unnamed001)
	{
		Module1.delete(_Ptr);
	}

	internal static unsafe void AllocateSignals(SignalBuilder* a, uint additionalSpace, Signal** pPoolObjectStruct)
	{
		ByteVector* ptr = (ByteVector*)((IntPtr)a + 12);
		uint num = (uint)(*(int*)((IntPtr)ptr + 4));
		int num2;
		if (num == 0u)
		{
			num2 = 0;
		}
		else
		{
			num2 = *(int*)((IntPtr)ptr + 8) - (int)num;
		}
		uint num3 = (uint)num2 + additionalSpace;
		ptr = (ByteVector*)((IntPtr)a + 12);
		uint num4 = (uint)(*(int*)((IntPtr)ptr + 4));
		int num5;
		if (num4 == 0u)
		{
			num5 = 0;
		}
		else
		{
			num5 = *(int*)((IntPtr)ptr + 12) - (int)num4;
		}
		if ((uint)num5 < num3)
		{
			Module1.ReserveByteVector((ByteVector*)((IntPtr)a + 12), num3 << 1);
		}
		Module1.ResizeByteVector((ByteVector*)((IntPtr)a + 12), num3, 0);
		int num6 = *(int*)((IntPtr)a + 16);
		*(int*)((IntPtr)a + 36) = num6;
		*(int*)pPoolObjectStruct = num6;
	}

	internal static unsafe void AllocateFlexRayNodes(FlexRayNodeStorage* a, uint additionalSpace, FlexRayNode** pPoolObjectStruct)
	{
		ByteVector* ptr = (ByteVector*)((IntPtr)a + 12);
		uint num = (uint)(*(int*)((IntPtr)ptr + 4));
		int num2;
		if (num == 0u)
		{
			num2 = 0;
		}
		else
		{
			num2 = *(int*)((IntPtr)ptr + 8) - (int)num;
		}
		uint num3 = (uint)num2 + additionalSpace;
		ptr = (ByteVector*)((IntPtr)a + 12);
		uint num4 = (uint)(*(int*)((IntPtr)ptr + 4));
		int num5;
		if (num4 == 0u)
		{
			num5 = 0;
		}
		else
		{
			num5 = *(int*)((IntPtr)ptr + 12) - (int)num4;
		}
		if ((uint)num5 < num3)
		{
			Module1.ReserveByteVector((ByteVector*)((IntPtr)a + 12), num3 << 1);
		}
		Module1.ResizeByteVector((ByteVector*)((IntPtr)a + 12), num3, 0);
		int num6 = *(int*)((IntPtr)a + 16);
		*(int*)((IntPtr)a + 36) = num6;
		*(int*)pPoolObjectStruct = num6;
	}

	internal static unsafe void AllocateFlexRayPdus(PduBuilder* a, uint additionalSpace, FlexRayPDU** pPoolObjectStruct)
	{
		ByteVector* ptr = (ByteVector*)((IntPtr)a + 12);
		uint num = (uint)(*(int*)((IntPtr)ptr + 4));
		int num2;
		if (num == 0u)
		{
			num2 = 0;
		}
		else
		{
			num2 = *(int*)((IntPtr)ptr + 8) - (int)num;
		}
		uint num3 = (uint)num2 + additionalSpace;
		ptr = (ByteVector*)((IntPtr)a + 12);
		uint num4 = (uint)(*(int*)((IntPtr)ptr + 4));
		int num5;
		if (num4 == 0u)
		{
			num5 = 0;
		}
		else
		{
			num5 = *(int*)((IntPtr)ptr + 12) - (int)num4;
		}
		if ((uint)num5 < num3)
		{
			Module1.ReserveByteVector((ByteVector*)((IntPtr)a + 12), num3 << 1);
		}
		Module1.ResizeByteVector((ByteVector*)((IntPtr)a + 12), num3, 0);
		int num6 = *(int*)((IntPtr)a + 16);
		*(int*)((IntPtr)a + 36) = num6;
		*(int*)pPoolObjectStruct = num6;
	}

	internal static unsafe void AllocateSignalGroups(SignalGroupBuilder* a, uint additionalSpace, SignalGroup** pPoolObjectStruct)
	{
		ByteVector* ptr = (ByteVector*)((IntPtr)a + 12);
		uint num = (uint)(*(int*)((IntPtr)ptr + 4));
		int num2;
		if (num == 0u)
		{
			num2 = 0;
		}
		else
		{
			num2 = *(int*)((IntPtr)ptr + 8) - (int)num;
		}
		uint num3 = (uint)num2 + additionalSpace;
		ptr = (ByteVector*)((IntPtr)a + 12);
		uint num4 = (uint)(*(int*)((IntPtr)ptr + 4));
		int num5;
		if (num4 == 0u)
		{
			num5 = 0;
		}
		else
		{
			num5 = *(int*)((IntPtr)ptr + 12) - (int)num4;
		}
		if ((uint)num5 < num3)
		{
			Module1.ReserveByteVector((ByteVector*)((IntPtr)a + 12), num3 << 1);
		}
		Module1.ResizeByteVector((ByteVector*)((IntPtr)a + 12), num3, 0);
		int num6 = *(int*)((IntPtr)a + 16);
		*(int*)((IntPtr)a + 36) = num6;
		*(int*)pPoolObjectStruct = num6;
	}

	internal static unsafe void AllocateFlexRayFrames(FrameBuilder* a, uint additionalSpace, FlexRayFrame** pPoolObjectStruct)
	{
		ByteVector* ptr = (ByteVector*)((IntPtr)a + 12);
		uint num = (uint)(*(int*)((IntPtr)ptr + 4));
		int num2;
		if (num == 0u)
		{
			num2 = 0;
		}
		else
		{
			num2 = *(int*)((IntPtr)ptr + 8) - (int)num;
		}
		uint num3 = (uint)num2 + additionalSpace;
		ptr = (ByteVector*)((IntPtr)a + 12);
		uint num4 = (uint)(*(int*)((IntPtr)ptr + 4));
		int num5;
		if (num4 == 0u)
		{
			num5 = 0;
		}
		else
		{
			num5 = *(int*)((IntPtr)ptr + 12) - (int)num4;
		}
		if ((uint)num5 < num3)
		{
			Module1.ReserveByteVector((ByteVector*)((IntPtr)a + 12), num3 << 1);
		}
		Module1.ResizeByteVector((ByteVector*)((IntPtr)a + 12), num3, 0);
		int num6 = *(int*)((IntPtr)a + 16);
		*(int*)((IntPtr)a + 36) = num6;
		*(int*)pPoolObjectStruct = num6;
	}

	internal static unsafe void AllocateMappedSignals(MappedSignalBuilder* a, uint additionalSpace, MappedSignal** pPoolObjectStruct)
	{
		ByteVector* ptr = (ByteVector*)((IntPtr)a + 12);
		uint num = (uint)(*(int*)((IntPtr)ptr + 4));
		int num2;
		if (num == 0u)
		{
			num2 = 0;
		}
		else
		{
			num2 = *(int*)((IntPtr)ptr + 8) - (int)num;
		}
		uint num3 = (uint)num2 + additionalSpace;
		ptr = (ByteVector*)((IntPtr)a + 12);
		uint num4 = (uint)(*(int*)((IntPtr)ptr + 4));
		int num5;
		if (num4 == 0u)
		{
			num5 = 0;
		}
		else
		{
			num5 = *(int*)((IntPtr)ptr + 12) - (int)num4;
		}
		if ((uint)num5 < num3)
		{
			Module1.ReserveByteVector((ByteVector*)((IntPtr)a + 12), num3 << 1);
		}
		Module1.ResizeByteVector((ByteVector*)((IntPtr)a + 12), num3, 0);
		int num6 = *(int*)((IntPtr)a + 16);
		*(int*)((IntPtr)a + 36) = num6;
		*(int*)pPoolObjectStruct = num6;
	}

	internal static unsafe void AllocateNodeTxFrames(NodeTxStorage* a, uint additionalSpace, NodeTxFrameOrPDU** pPoolObjectStruct)
	{
		ByteVector* ptr = (ByteVector*)((IntPtr)a + 12);
		uint num = (uint)(*(int*)((IntPtr)ptr + 4));
		int num2;
		if (num == 0u)
		{
			num2 = 0;
		}
		else
		{
			num2 = *(int*)((IntPtr)ptr + 8) - (int)num;
		}
		uint num3 = (uint)num2 + additionalSpace;
		ptr = (ByteVector*)((IntPtr)a + 12);
		uint num4 = (uint)(*(int*)((IntPtr)ptr + 4));
		int num5;
		if (num4 == 0u)
		{
			num5 = 0;
		}
		else
		{
			num5 = *(int*)((IntPtr)ptr + 12) - (int)num4;
		}
		if ((uint)num5 < num3)
		{
			Module1.ReserveByteVector((ByteVector*)((IntPtr)a + 12), num3 << 1);
		}
		Module1.ResizeByteVector((ByteVector*)((IntPtr)a + 12), num3, 0);
		int num6 = *(int*)((IntPtr)a + 16);
		*(int*)((IntPtr)a + 36) = num6;
		*(int*)pPoolObjectStruct = num6;
	}

	internal static unsafe void AllocateNodeRxSignals(NodeRxStorage* a, uint additionalSpace, NodeRxSignal** pPoolObjectStruct)
	{
		ByteVector* ptr = (ByteVector*)((IntPtr)a + 12);
		uint num = (uint)(*(int*)((IntPtr)ptr + 4));
		int num2;
		if (num == 0u)
		{
			num2 = 0;
		}
		else
		{
			num2 = *(int*)((IntPtr)ptr + 8) - (int)num;
		}
		uint num3 = (uint)num2 + additionalSpace;
		ptr = (ByteVector*)((IntPtr)a + 12);
		uint num4 = (uint)(*(int*)((IntPtr)ptr + 4));
		int num5;
		if (num4 == 0u)
		{
			num5 = 0;
		}
		else
		{
			num5 = *(int*)((IntPtr)ptr + 12) - (int)num4;
		}
		if ((uint)num5 < num3)
		{
			Module1.ReserveByteVector((ByteVector*)((IntPtr)a + 12), num3 << 1);
		}
		Module1.ResizeByteVector((ByteVector*)((IntPtr)a + 12), num3, 0);
		int num6 = *(int*)((IntPtr)a + 16);
		*(int*)((IntPtr)a + 36) = num6;
		*(int*)pPoolObjectStruct = num6;
	}

	internal static unsafe void AllocateMappedFlexRayPdus(MappedFlexRayPduStorage* a, uint additionalSpace, MappedFlexRayPDU** pPoolObjectStruct)
	{
		ByteVector* ptr = (ByteVector*)((IntPtr)a + 12);
		uint num = (uint)(*(int*)((IntPtr)ptr + 4));
		int num2;
		if (num == 0u)
		{
			num2 = 0;
		}
		else
		{
			num2 = *(int*)((IntPtr)ptr + 8) - (int)num;
		}
		uint num3 = (uint)num2 + additionalSpace;
		ptr = (ByteVector*)((IntPtr)a + 12);
		uint num4 = (uint)(*(int*)((IntPtr)ptr + 4));
		int num5;
		if (num4 == 0u)
		{
			num5 = 0;
		}
		else
		{
			num5 = *(int*)((IntPtr)ptr + 12) - (int)num4;
		}
		if ((uint)num5 < num3)
		{
			Module1.ReserveByteVector((ByteVector*)((IntPtr)a + 12), num3 << 1);
		}
		Module1.ResizeByteVector((ByteVector*)((IntPtr)a + 12), num3, 0);
		int num6 = *(int*)((IntPtr)a + 16);
		*(int*)((IntPtr)a + 36) = num6;
		*(int*)pPoolObjectStruct = num6;
	}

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

	internal static unsafe CStringHandle* RefAsCString(CharBufferRef* _Val)
	{
		return (CStringHandle*)_Val;
	}

	internal static unsafe void DeallocateStringNode(StringAllocator* a, StringTree._Node* _Ptr, uint __unnamed001)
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

	internal static unsafe PkSequence.iterator* PkSequenceEnd(PkSequence* a, PkSequence.iterator* f)
	{
		*(int*)f = *(int*)((IntPtr)a + 4);
		return f;
	}

	internal static unsafe void DeallocateRvNode(RvAllocator* a, RvTree._Node* _Ptr, uint __unnamed001)
	{
		Module1.delete(_Ptr);
	}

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

	internal static unsafe PduBuilderTree._Node** PduBuilderMapRightmost(PduBuilderMap* a)
	{
		return (PduBuilderTree._Node**)(*(int*)((IntPtr)a + 4) + 8);
	}

	internal static unsafe PduBuilder** RootAsPduBuilder(HandleTreeRoot* _Val)
	{
		return (PduBuilder**)_Val;
	}

	internal static unsafe void DeallocatePduBuilderNode(PduBuilderAllocator* a, PduBuilderTree._Node* _Ptr, uint __unnamed001)
	{
		Module1.delete(_Ptr);
	}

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

	internal static unsafe QzTree._Node** QzNodeRight(QzTree._Node* _Pnode)
	{
		return (QzTree._Node**)((IntPtr)_Pnode + 8);
	}
}
