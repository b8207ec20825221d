using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace InternalStorage.Common
{
    // Pool record of a frame or PDU sent by a node (factory 5). Written by Module1.CreateTxFrameOrPdu /
    // CreateTxPduFromBuilder: +12 the node's handle, +16 the frame's or PDU's handle.
    [StructLayout(LayoutKind.Explicit, Size = 28)]
    [NativeCppClass]
    internal struct NodeTxFrameOrPDU
    {
        [FieldOffset(0)] internal PoolObject poolObject;
        [FieldOffset(12)] internal PoolObjectRep Node;
        [FieldOffset(16)] internal PoolObjectRep FrameOrPDU;
        // DBC: BA_REL_ BU_BO_REL_.
        [FieldOffset(20)] internal PoolObjectRepList AttributeValues;
    }

    // Pool record of a mapped signal received by a node (factory 6). Written by Module1.CreateRxMappedSignal:
    // +12 the node's handle, +16 the mapped signal's handle.
    [StructLayout(LayoutKind.Explicit, Size = 28)]
    [NativeCppClass]
    internal struct NodeRxSignal
    {
        [FieldOffset(0)] internal PoolObject poolObject;
        [FieldOffset(12)] internal PoolObjectRep Node;
        [FieldOffset(16)] internal PoolObjectRep MappedSignal;
        // DBC: BA_REL_ BU_SG_REL_.
        [FieldOffset(20)] internal PoolObjectRepList AttributeValues;
    }

    // Pool record of a linear encoding (factory 10): phys = raw * Factor + Offset for the raw values LowerBound..UpperBound.
    [StructLayout(LayoutKind.Sequential)]
    [NativeCppClass]
    internal struct LinearEncoding
    {
        internal PoolObject poolObject;
        internal long LowerBound;
        internal long UpperBound;
        internal double Factor;
        internal double Offset;
        internal int Unit;
    }

    // Pool record of a textual encoding (factory 11): Text for the raw values LowerBound..UpperBound (DBC: one value).
    [StructLayout(LayoutKind.Sequential)]
    [NativeCppClass]
    internal struct TextualEncoding
    {
        internal PoolObject poolObject;
        internal long LowerBound;
        internal long UpperBound;
        internal int Text;
    }

    // Pool record of an attribute definition (factory 13), read by NET.AttributeDefinitionBase. TextualEncodings: the
    // values of an enum attribute (index = raw value).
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
        internal int Name;
        internal int Comment;
        internal int DefaultString;
        internal PoolObjectRep Database;
        internal PoolObjectRepList TextualEncodings;
    }

    // Pool record of an attribute value (factory 14), read by NET.AttributeValueBase; listed in its object's
    // AttributeValues. Numbers (enum: the index) in NumberValue, strings in StringValue.
    [StructLayout(LayoutKind.Sequential)]
    [NativeCppClass]
    internal struct AttributeValue
    {
        internal PoolObject poolObject;
        internal double NumberValue;
        internal int StringValue;
        internal PoolObjectRep AttributeDefinition;
    }

    // Pool record of an environment variable (factory 2). DataType and AccessType as IEnvVar gives them.
    [StructLayout(LayoutKind.Sequential)]
    [NativeCppClass]
    internal struct EnvVar
    {
        internal PoolObject poolObject;
        internal int Name;
        internal int Comment;
        internal int Unit;
        internal Vector.COMdbLib.EnvVarDataType DataType;
        internal uint DataLength;
        internal double Min;
        internal double Max;
        internal double StartValue;
        internal Vector.COMdbLib.EnvVarAccessType AccessType;
        internal PoolObjectRep Database;
        internal PoolObjectRepList TextualEncodings;
        internal PoolObjectRepList Nodes;
        internal PoolObjectRepList EnvVarNodes;
        internal PoolObjectRepList AttributeValues;
    }

    // Pool record of a node's access to an environment variable (factory 4).
    [StructLayout(LayoutKind.Sequential)]
    [NativeCppClass]
    internal struct EnvVarNode
    {
        internal PoolObject poolObject;
        internal PoolObjectRep EnvVar;
        internal PoolObjectRep Node;
        internal PoolObjectRepList AttributeValues;
    }

    // Pool record of a global value table (factory 15).
    [StructLayout(LayoutKind.Sequential)]
    [NativeCppClass]
    internal struct GlobalValueTable
    {
        internal PoolObject poolObject;
        internal int Name;
        internal PoolObjectRep Database;
        internal PoolObjectRepList TextualEncodings;
    }
}
