using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace InternalStorage.Common
{
    // Pool record of a frame or PDU sent by a node (factory 5). Written by Module1.CreateTxFrameOrPdu /
    // CreateTxPduFromBuilder: +12 the node's handle, +16 the frame's or PDU's handle.
    [StructLayout(LayoutKind.Explicit, Size = 20)]
    [NativeCppClass]
    internal struct NodeTxFrameOrPDU
    {
        [FieldOffset(0)] internal PoolObject poolObject;
        [FieldOffset(12)] internal PoolObjectRep Node;
        [FieldOffset(16)] internal PoolObjectRep FrameOrPDU;
    }

    // Pool record of a mapped signal received by a node (factory 6). Written by Module1.CreateRxMappedSignal:
    // +12 the node's handle, +16 the mapped signal's handle.
    [StructLayout(LayoutKind.Explicit, Size = 20)]
    [NativeCppClass]
    internal struct NodeRxSignal
    {
        [FieldOffset(0)] internal PoolObject poolObject;
        [FieldOffset(12)] internal PoolObjectRep Node;
        [FieldOffset(16)] internal PoolObjectRep MappedSignal;
    }

    // Pool record of a linear encoding (factory 10).
    [StructLayout(LayoutKind.Sequential)]
    [NativeCppClass]
    internal struct LinearEncoding
    {
        internal PoolObject poolObject;
    }

    // Pool record of a textual encoding (factory 11).
    [StructLayout(LayoutKind.Sequential)]
    [NativeCppClass]
    internal struct TextualEncoding
    {
        internal PoolObject poolObject;
    }

    // Pool record of an attribute definition (factory 13), read by NET.AttributeDefinitionBase.
    [StructLayout(LayoutKind.Sequential)]
    [NativeCppClass]
    internal struct AttributeDefinition
    {
        internal PoolObject poolObject;
        internal Vector.COMdbLib.COMdbLibObjectType ObjectType;
        internal Vector.COMdbLib.COMdbLibDataType DataType;
        internal double Min;
        internal double Max;
        internal double DefaultNumber;
    }

    // Pool record of an attribute value (factory 14), read by NET.AttributeValueBase.
    [StructLayout(LayoutKind.Sequential)]
    [NativeCppClass]
    internal struct AttributeValue
    {
        internal PoolObject poolObject;
        internal double NumberValue;
    }
}
