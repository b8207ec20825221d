using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using InternalStorage;

// Pool records of a database, its CAN network, the signals, signal groups and multiplexor value ranges (written by the
// readers through Module1.CreateRecordBuilder, read by NET.VDatabase, VCANBus, VCANFrame, VCANNode, VSignal, VMappedSignal,
// VSignalGroup, VMappedSignalGroup, VMappedGroupSignal, VMultiplexorValueRange). Strings are CStrings (the pointer to the
// characters, Module1.CreatePoolString; 0 = empty), references are handles, PoolObjectRepLists lists of handles.
// The relation lists that the Module1 builder functions write keep the offsets those functions use:
//   frame +44 NodeTxFrameOrPDUs and node +28 NodeTxFrameOrPDUs (Module1.CreateTxFrameOrPdu),
//   frame +64 TxNodes and node +60 TxFrames (Module1.LinkTxFrameToNode),
//   node +36 NodeRxSignals and mapped signal +28 NodeRxSignals (Module1.CreateRxMappedSignal),
//   frame +32 MappedSignalGroups (Module1.CreateMappedSignalGroup).

// Pool record of a database (factory 3); created by the open pipeline (NET.VDBManagerImpl) before the reader runs.
[StructLayout(LayoutKind.Explicit)]
[NativeCppClass]
internal partial struct Database
{
    [FieldOffset(0)] internal PoolObject poolObject;
    [FieldOffset(12)] internal int DatabaseFile;
    [FieldOffset(16)] internal Vector.COMdbLib.DatabaseFileType FileType;
    [FieldOffset(20)] internal PoolObjectRep DBNetwork;
    [FieldOffset(24)] internal int OpenInfoString;
    // DBC: VERSION.
    [FieldOffset(28)] internal int Version;
    // LDF: LIN_language_version.
    [FieldOffset(32)] internal int LINLanguageVersion;
    [FieldOffset(36)] internal byte IsConvertedASRFile;
    // DBC: BA_DEF_, EV_, VAL_TABLE_.
    [FieldOffset(40)] internal PoolObjectRepList AttributeDefinitions;
    [FieldOffset(48)] internal PoolObjectRepList EnvVars;
    [FieldOffset(56)] internal PoolObjectRepList GlobalValueTables;
}

// Pool record of a signal (factory 0). +92..+132 are read by NET.SignalSpecialValues / SignalOptionalValues.
[StructLayout(LayoutKind.Explicit)]
[NativeCppClass]
internal partial struct Signal
{
    [FieldOffset(0)] internal PoolObject poolObject;
    [FieldOffset(12)] internal int Name;
    [FieldOffset(16)] internal int LongName;
    [FieldOffset(20)] internal int Comment;
    [FieldOffset(24)] internal PoolObjectRep DBNetwork;
    [FieldOffset(28)] internal uint Bitcount;
    [FieldOffset(32)] internal Vector.COMdbLib.SignalValueType ValueType;
    [FieldOffset(36)] internal byte IsSigned;
    [FieldOffset(40)] internal double Min;
    [FieldOffset(48)] internal double Max;
    [FieldOffset(56)] internal double Factor;
    [FieldOffset(64)] internal double Offset;
    [FieldOffset(72)] internal int Unit;
    [FieldOffset(76)] internal PoolObjectRepList TxNodes;
    [FieldOffset(84)] internal PoolObjectRepList RxNodes;
    [FieldOffset(92)] internal long DefaultValue;
    [FieldOffset(100)] internal long NotValidValueUpperLimit;
    [FieldOffset(108)] internal long NotValidValueLowerLimit;
    [FieldOffset(116)] internal int Clamp15Off;
    [FieldOffset(120)] internal PoolObjectRepList MappedSignals;
    // 1 DefaultValue, 2 NotValidValueUpperLimit, 4 NotValidValueLowerLimit, 8 Clamp15Off given.
    [FieldOffset(132)] internal uint OptionalValueFlags;
    // DBC: VAL_; the one linear encoding of SG_ (factor, offset, unit over the raw range); BA_.
    [FieldOffset(136)] internal PoolObjectRepList TextualEncodings;
    [FieldOffset(144)] internal PoolObjectRepList LinearEncodings;
    [FieldOffset(152)] internal PoolObjectRepList AttributeValues;
}

// Pool record of a signal in a frame or PDU (factory 1). Startbit as in the DBC file: Intel the LSB, Motorola the MSB.
[StructLayout(LayoutKind.Explicit)]
[NativeCppClass]
internal partial struct MappedSignal
{
    [FieldOffset(0)] internal PoolObject poolObject;
    [FieldOffset(12)] internal uint Startbit;
    [FieldOffset(16)] internal byte IsMotorola;
    // A multiplexor signal of the frame (DBC: M or m<value>M of SG_).
    [FieldOffset(17)] internal byte IsMultiplexor;
    [FieldOffset(20)] internal PoolObjectRep Signal;
    [FieldOffset(24)] internal PoolObjectRep FrameOrPDU;
    [FieldOffset(28)] internal PoolObjectRepList NodeRxSignals;
    // The multiplexor this signal is multiplexed by, 0: not multiplexed.
    [FieldOffset(36)] internal PoolObjectRep Multiplexor;
    // The multiplexor values that select this signal (DBC: m<value> of SG_, or the ranges of SG_MUL_VAL_).
    [FieldOffset(40)] internal PoolObjectRepList MultiplexorValueRanges;
    // Of a multiplexor: the signals it multiplexes.
    [FieldOffset(48)] internal PoolObjectRepList MultiplexedSignals;
}

// Pool record of a signal group (factory 9; DBC: SIG_GROUP_). Bitcount: the sum of its signals' bitcounts.
[StructLayout(LayoutKind.Explicit)]
[NativeCppClass]
internal partial struct SignalGroup
{
    [FieldOffset(0)] internal PoolObject poolObject;
    [FieldOffset(12)] internal int Name;
    [FieldOffset(16)] internal int Comment;
    [FieldOffset(20)] internal uint Bitcount;
    [FieldOffset(24)] internal PoolObjectRep DBNetwork;
    [FieldOffset(28)] internal PoolObjectRepList MappedGroupSignals;
}

// Pool record of a signal group in a frame or PDU (factory 8): +12..+20 written by Module1.CreateMappedSignalGroup.
[StructLayout(LayoutKind.Explicit)]
[NativeCppClass]
internal partial struct MappedSignalGroup
{
    [FieldOffset(0)] internal PoolObject poolObject;
    [FieldOffset(12)] internal uint Startbit;
    [FieldOffset(16)] internal PoolObjectRep FrameOrPDU;
    [FieldOffset(20)] internal PoolObjectRep SignalGroup;
    [FieldOffset(24)] internal PoolObjectRepList MappedSignals;
}

// Pool record of a signal of a signal group (factory 7).
[StructLayout(LayoutKind.Explicit)]
[NativeCppClass]
internal partial struct MappedGroupSignal
{
    [FieldOffset(0)] internal PoolObject poolObject;
    [FieldOffset(12)] internal PoolObjectRep SignalGroup;
    [FieldOffset(16)] internal PoolObjectRep Signal;
}

// Pool record of the multiplexor values LowerBound..UpperBound that select a multiplexed signal (factory 12).
[StructLayout(LayoutKind.Explicit)]
[NativeCppClass]
internal partial struct MultiplexorValueRange
{
    [FieldOffset(0)] internal PoolObject poolObject;
    [FieldOffset(12)] internal uint LowerBound;
    [FieldOffset(16)] internal uint UpperBound;
    [FieldOffset(20)] internal int SubFrameName;
}

namespace InternalStorage.CAN
{
    // Pool record of a CAN network (factory 16).
    [StructLayout(LayoutKind.Explicit)]
    [NativeCppClass]
    internal struct CANBus
    {
        [FieldOffset(0)] internal PoolObject poolObject;
        [FieldOffset(12)] internal int Name;
        [FieldOffset(16)] internal int LongName;
        [FieldOffset(20)] internal int Comment;
        [FieldOffset(24)] internal PoolObjectRep Database;
        [FieldOffset(28)] internal PoolObjectRepList Nodes;
        [FieldOffset(36)] internal PoolObjectRepList Frames;
        [FieldOffset(44)] internal PoolObjectRepList Signals;
        [FieldOffset(52)] internal PoolObjectRepList MappedSignals;
        [FieldOffset(60)] internal PoolObjectRepList SignalGroups;
        [FieldOffset(68)] internal PoolObjectRepList AttributeValues;
    }

    // Pool record of a CAN frame (factory 17). ID as in the DBC file (bit 31 set: extended id); Bytecount the frame's
    // size, DLC its data length code.
    [StructLayout(LayoutKind.Explicit)]
    [NativeCppClass]
    internal struct CANFrame
    {
        [FieldOffset(0)] internal PoolObject poolObject;
        [FieldOffset(12)] internal int Name;
        [FieldOffset(16)] internal int LongName;
        [FieldOffset(20)] internal int Comment;
        [FieldOffset(24)] internal uint ID;
        [FieldOffset(28)] internal PoolObjectRep DBNetwork;
        [FieldOffset(32)] internal PoolObjectRepList MappedSignalGroups;
        [FieldOffset(40)] internal uint Bytecount;
        [FieldOffset(44)] internal PoolObjectRepList NodeTxFrameOrPDUs;
        [FieldOffset(52)] internal PoolObjectRepList MappedSignals;
        [FieldOffset(60)] internal ushort DLC;
        // The DBC pseudo frame VECTOR__INDEPENDENT_SIG_MSG that holds the signals of no frame.
        [FieldOffset(62)] internal byte IsHelperMessageVectorIndependentSigMsg;
        [FieldOffset(64)] internal PoolObjectRepList TxNodes;
        [FieldOffset(72)] internal PoolObjectRepList RxNodes;
        [FieldOffset(80)] internal PoolObjectRepList AttributeValues;
    }

    // Pool record of a CAN node (factory 18).
    [StructLayout(LayoutKind.Explicit)]
    [NativeCppClass]
    internal struct CANNode
    {
        [FieldOffset(0)] internal PoolObject poolObject;
        [FieldOffset(12)] internal int Name;
        [FieldOffset(16)] internal int LongName;
        [FieldOffset(20)] internal int Comment;
        [FieldOffset(24)] internal PoolObjectRep DBNetwork;
        [FieldOffset(28)] internal PoolObjectRepList NodeTxFrameOrPDUs;
        [FieldOffset(36)] internal PoolObjectRepList NodeRxSignals;
        [FieldOffset(44)] internal PoolObjectRepList RxFrames;
        [FieldOffset(52)] internal PoolObjectRepList TxSignals;
        [FieldOffset(60)] internal PoolObjectRepList TxFrames;
        [FieldOffset(68)] internal PoolObjectRepList RxSignals;
        // DBC: the env vars the node accesses (EV_) and the relations.
        [FieldOffset(76)] internal PoolObjectRepList EnvVars;
        [FieldOffset(84)] internal PoolObjectRepList EnvVarNodes;
        [FieldOffset(92)] internal PoolObjectRepList AttributeValues;
    }
}
