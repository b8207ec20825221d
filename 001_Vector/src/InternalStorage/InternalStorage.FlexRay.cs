using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using InternalStorage;

namespace InternalStorage.FlexRay
{
    // Pool record of a FlexRay cluster (factory 19), read by offset in NET/FlexRayClusterObjects.cs (FlexRayClusterBase).
    // OptionalProperties (+240): 1 ProtocolVersion, 2 NumberOfCycles, 4 SampleClockPeriod, 8 NMVectorLength,
    // 16 OffsetCorrectionMax, 32 CasRxLowMax, 64 CasRxLowMin, 128 Bit, 256 Medium.
    // Strings are CStrings (Module1.CreatePoolString), references handles, PoolObjectRepLists lists of handles; the FIBEX
    // reader (FileReaders.FIBEX) writes them in the gaps of the block read by offset.
    [StructLayout(LayoutKind.Explicit, Size = 244)]
    [NativeCppClass]
    internal struct FlexRayCluster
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
        [FieldOffset(60)] internal PoolObjectRepList PDUs;
        [FieldOffset(76)] internal PoolObjectRep WakeUp;
        [FieldOffset(120)] internal int Protocol;
        [FieldOffset(184)] internal int ProtocolVersion;
        [FieldOffset(236)] internal int ClusterID;
        [FieldOffset(68)] internal int Speed;
        [FieldOffset(72)] internal byte IsHighLowBitOrder;
        [FieldOffset(73)] internal byte BitCountingPolicy;
        [FieldOffset(80)] internal int MaxFrameLength;
        [FieldOffset(84)] internal int ColdStartAttempts;
        [FieldOffset(88)] internal int ActionPointOffset;
        [FieldOffset(92)] internal int DynamicSlotIdlePhase;
        [FieldOffset(96)] internal int Minislot;
        [FieldOffset(100)] internal int MinislotActionPointOffset;
        [FieldOffset(104)] internal int NIT;
        [FieldOffset(108)] internal int StaticSlot;
        [FieldOffset(112)] internal int SymbolWindow;
        [FieldOffset(116)] internal int TSSTransmitter;
        [FieldOffset(124)] internal int ListenNoise;
        [FieldOffset(128)] internal int MacroPerCycle;
        [FieldOffset(132)] internal double Macrotick;
        [FieldOffset(140)] internal double MaxInitializationError;
        [FieldOffset(148)] internal int MaxWithoutClockCorrectionFatal;
        [FieldOffset(152)] internal int MaxWithoutClockCorrectionPassive;
        [FieldOffset(156)] internal int NumberOfMinislots;
        [FieldOffset(160)] internal int NumberOfStaticSlots;
        [FieldOffset(164)] internal int OffsetCorrectionStart;
        [FieldOffset(168)] internal int PayloadLengthStatic;
        [FieldOffset(172)] internal int SyncNodeMax;
        [FieldOffset(176)] internal int Cycle;
        [FieldOffset(180)] internal int ClusterDriftDamping;
        [FieldOffset(188)] internal int NumberOfCycles;
        [FieldOffset(192)] internal double SampleClockPeriod;
        [FieldOffset(200)] internal int NetworkManagementVectorLength;
        [FieldOffset(204)] internal double OffsetCorrectionMax;
        [FieldOffset(212)] internal int CasRxLowMax;
        [FieldOffset(216)] internal int CasRxLowMin;
        [FieldOffset(220)] internal double Bit;
        [FieldOffset(228)] internal Vector.COMdbLib.FlexRayMedium Medium;
        [FieldOffset(232)] internal Vector.COMdbLib.FlexRayChannel ChannelMask;
        [FieldOffset(240)] internal int OptionalProperties;
    }

    // Pool record of a FlexRay wake-up (factory 20). OptionalProperties (+32): 1 WakeUpSymbolTxIdle, 2 WakeUpSymbolTxLow.
    [StructLayout(LayoutKind.Explicit, Size = 36)]
    [NativeCppClass]
    internal struct FlexRayWakeUp
    {
        [FieldOffset(0)] internal PoolObject poolObject;
        [FieldOffset(12)] internal int WakeUpSymbolRxIdle;
        [FieldOffset(16)] internal int WakeUpSymbolRxLow;
        [FieldOffset(20)] internal int WakeUpSymbolRxWindow;
        [FieldOffset(24)] internal int WakeUpSymbolTxIdle;
        [FieldOffset(28)] internal int WakeUpSymbolTxLow;
        [FieldOffset(32)] internal int OptionalProperties;
    }

    // Pool record of a FlexRay controller (factory 21), read by offset in NET/FlexRayClusterObjects.cs (FlexRayControllerBase).
    // OptionalProperties (+152): 1 VendorName, 2 ChipName, 4 TerminationImpedance, 8 Transceiver, 16 ListenTimeout,
    // 32 SamplesPerMicrotick, 64 MicroInitialOffsetA, 128 MicroInitialOffsetB, 256 IsLeadingColdStarter,
    // 512 ExternOffsetCorrection, 1024 AllowPassiveToActive, 2048 SingleSlotEnabled, 4096 ExternRateCorrection,
    // 8192 KeySlotId, 16384 Microtick, 32768 MicroPerMacroNom.
    [StructLayout(LayoutKind.Explicit, Size = 156)]
    [NativeCppClass]
    internal struct FlexRayController
    {
        [FieldOffset(0)] internal PoolObject poolObject;
        [FieldOffset(12)] internal int Name;
        [FieldOffset(80)] internal int VendorName;
        [FieldOffset(84)] internal int ChipName;
        [FieldOffset(92)] internal int Transceiver;
        [FieldOffset(16)] internal Vector.COMdbLib.FlexRayKeySlotUsage KeySlotUsage;
        [FieldOffset(20)] internal int MaxDynamicPayloadLength;
        [FieldOffset(24)] internal int ClusterDriftDamping;
        [FieldOffset(28)] internal int MaxDrift;
        [FieldOffset(32)] internal int LatestTx;
        [FieldOffset(36)] internal int MicroPerCycle;
        [FieldOffset(40)] internal int OffsetCorrectionOut;
        [FieldOffset(44)] internal int RateCorrectionOut;
        [FieldOffset(48)] internal int DelayCompensationA;
        [FieldOffset(52)] internal int DelayCompensationB;
        [FieldOffset(56)] internal int WakeUpPattern;
        [FieldOffset(60)] internal byte AllowHaltDueToClock;
        [FieldOffset(64)] internal int AcceptedStartupRange;
        [FieldOffset(68)] internal int DecodingCorrection;
        [FieldOffset(72)] internal int MacroInitialOffsetA;
        [FieldOffset(76)] internal int MacroInitialOffsetB;
        [FieldOffset(88)] internal int TerminationImpedance;
        [FieldOffset(96)] internal int ListenTimeout;
        [FieldOffset(100)] internal int SamplesPerMicrotick;
        [FieldOffset(104)] internal int MicroInitialOffsetA;
        [FieldOffset(108)] internal int MicroInitialOffsetB;
        [FieldOffset(112)] internal byte IsLeadingColdStarter;
        [FieldOffset(116)] internal int ExternOffsetCorrection;
        [FieldOffset(120)] internal int AllowPassiveToActive;
        [FieldOffset(124)] internal byte SingleSlotEnabled;
        [FieldOffset(128)] internal int ExternRateCorrection;
        [FieldOffset(132)] internal int KeySlotId;
        [FieldOffset(136)] internal double Microtick;
        [FieldOffset(144)] internal double MicroPerMacroNom;
        [FieldOffset(152)] internal int OptionalProperties;
    }

    // Pool record of a FlexRay node (factory 22). The reference lists are filled by the builders
    // (Module1.CreateTxFrameOrPdu, CreateRxMappedSignal, LinkTxFrameToNode ...). OptionalProperties (+84): 1 WakeUpChannel.
    // Tx/RxFrameOrPDUs hold frames and PDUs; Tx/RxSignals the signals of those.
    [StructLayout(LayoutKind.Explicit, Size = 104)]
    [NativeCppClass]
    internal struct FlexRayNode
    {
        [FieldOffset(0)] internal PoolObject poolObject;
        [FieldOffset(12)] internal int Name;
        [FieldOffset(16)] internal int LongName;
        [FieldOffset(20)] internal int Comment;
        [FieldOffset(24)] internal PoolObjectRep FlexRayCluster;
        [FieldOffset(28)] internal PoolObjectRepList NodeTxFrameOrPDUs;
        [FieldOffset(36)] internal PoolObjectRepList NodeRxSignals;
        [FieldOffset(44)] internal PoolObjectRepList RxFrameOrPDUs;
        [FieldOffset(52)] internal PoolObjectRep FlexRayController;
        [FieldOffset(56)] internal PoolObjectRep XCPECUExtension;
        [FieldOffset(60)] internal PoolObjectRepList TxFrameOrPDUs;
        [FieldOffset(68)] internal Vector.COMdbLib.FlexRayChannel ChannelMask;
        [FieldOffset(76)] internal Vector.COMdbLib.FlexRayChannel WakeUpChannel;
        [FieldOffset(84)] internal int OptionalProperties;
        [FieldOffset(88)] internal PoolObjectRepList TxSignals;
        [FieldOffset(96)] internal PoolObjectRepList RxSignals;
    }

    // Pool record of a FlexRay PDU (factory 25); a FlexRayFrame starts with the same part (NET.FlexRayPduBaseImpl reads
    // both through FlexRayPDU*). The reference lists are filled by the builders (Module1.CreateTxPduFromBuilder,
    // LinkTxPduToNode, CreateMappedSignalGroup..., Create*TimingUnderPdu / CreateEventControlledTiming ...).
    [StructLayout(LayoutKind.Explicit, Size = 128)]
    [NativeCppClass]
    internal struct FlexRayPDU
    {
        [FieldOffset(0)] internal PoolObject poolObject;
        [FieldOffset(12)] internal int Name;
        [FieldOffset(16)] internal int LongName;
        [FieldOffset(20)] internal int Comment;
        [FieldOffset(24)] internal PoolObjectRep FlexRayCluster;
        [FieldOffset(28)] internal PoolObjectRep XCPFrameExtension;
        [FieldOffset(32)] internal PoolObjectRepList MappedSignalGroups;
        [FieldOffset(40)] internal Vector.COMdbLib.FlexRayServiceType ServiceType;
        [FieldOffset(44)] internal PoolObjectRepList NodeTxFrameOrPDUs;
        [FieldOffset(52)] internal PoolObjectRepList MappedSignals;
        [FieldOffset(60)] internal Vector.COMdbLib.FlexRayChannel ChannelMask;
        [FieldOffset(64)] internal PoolObjectRepList TxNodes;
        [FieldOffset(72)] internal PoolObjectRepList EventControlledTimings;
        [FieldOffset(80)] internal PoolObjectRepList RequestControlledTimings;
        [FieldOffset(88)] internal PoolObjectRepList CyclicTimings;
        [FieldOffset(96)] internal PoolObjectRepList RxNodes;
        [FieldOffset(108)] internal int ID;
        [FieldOffset(112)] internal int Bitcount;
        // The MappedFlexRayPDUs: of a frame the PDUs in it, of a PDU the frames it is in.
        [FieldOffset(116)] internal PoolObjectRepList MappedFlexRayPDUs;
        [FieldOffset(124)] internal int Bytecount;
    }

    // Pool record of a FlexRay frame (factory 23): it starts with the part of a FlexRayPDU (same offsets; NET.FlexRayFrameBase
    // passes it to FlexRayPduBaseImpl as FlexRayPDU*), followed by the frame's slot and cycle data.
    [StructLayout(LayoutKind.Explicit, Size = 168)]
    [NativeCppClass]
    internal struct FlexRayFrame
    {
        [FieldOffset(0)] internal PoolObject poolObject;
        [FieldOffset(12)] internal int Name;
        [FieldOffset(16)] internal int LongName;
        [FieldOffset(20)] internal int Comment;
        [FieldOffset(24)] internal PoolObjectRep FlexRayCluster;
        [FieldOffset(28)] internal PoolObjectRep XCPFrameExtension;
        [FieldOffset(32)] internal PoolObjectRepList MappedSignalGroups;
        [FieldOffset(40)] internal Vector.COMdbLib.FlexRayServiceType ServiceType;
        [FieldOffset(44)] internal PoolObjectRepList NodeTxFrameOrPDUs;
        [FieldOffset(52)] internal PoolObjectRepList MappedSignals;
        [FieldOffset(60)] internal Vector.COMdbLib.FlexRayChannel ChannelMask;
        [FieldOffset(64)] internal PoolObjectRepList TxNodes;
        [FieldOffset(72)] internal PoolObjectRepList EventControlledTimings;
        [FieldOffset(80)] internal PoolObjectRepList RequestControlledTimings;
        [FieldOffset(88)] internal PoolObjectRepList CyclicTimings;
        [FieldOffset(96)] internal PoolObjectRepList RxNodes;
        [FieldOffset(108)] internal int ID;
        [FieldOffset(112)] internal int Bitcount;
        // The MappedFlexRayPDUs: of a frame the PDUs in it, of a PDU the frames it is in.
        [FieldOffset(116)] internal PoolObjectRepList MappedFlexRayPDUs;
        [FieldOffset(124)] internal int Bytecount;
        [FieldOffset(128)] internal int SlotID;
        [FieldOffset(132)] internal int BaseCycle;
        [FieldOffset(136)] internal int CycleRepetition;
        // The number of the frame's absolutely scheduled timings if it has more than one, else 0.
        [FieldOffset(140)] internal int AbsolutelyScheduledTimings;
        [FieldOffset(149)] internal byte PayloadPreambleIndicator;
        [FieldOffset(152)] internal PoolObjectRepList AbsolutelyScheduledTimingList;
        [FieldOffset(160)] internal PoolObjectRepList OriginalFlexRayFrameNames;
    }

    // Pool record of a PDU mapped into a FlexRay frame (factory 24). UpdateBitPosition: the file's PDU-UPDATE-BIT-POSITION
    // (HasUpdateBitPosition 1), shown when the open does not calculate the update bits.
    [StructLayout(LayoutKind.Sequential)]
    [NativeCppClass]
    internal struct MappedFlexRayPDU
    {
        internal PoolObject poolObject;
        internal uint Startbit;
        internal PoolObjectRep FlexRayPDU;
        internal PoolObjectRep FlexRayFrame;
        internal int UpdateBitPosition;
        internal int HasUpdateBitPosition;
    }

    // Pool record of an event controlled timing (factory 26): +16 FinalRepetitions, +20 the available optional
    // attributes (1: FinalRepetitions), written by Module1.CreateEventControlledTiming*.
    [StructLayout(LayoutKind.Explicit, Size = 32)]
    [NativeCppClass]
    internal struct EventControlledTiming
    {
        [FieldOffset(0)] internal PoolObject poolObject;
        [FieldOffset(12)] internal PoolObjectRep DebounceTimeRange;
        [FieldOffset(24)] internal PoolObjectRepList Conditions;
        [FieldOffset(16)] internal int FinalRepetitions;
        [FieldOffset(20)] internal int m_GenerationFlags;
    }

    // Pool record of a request controlled timing (factory 27): +16 FinalRepetitions, +20 the available optional
    // attributes (1: FinalRepetitions), written by Module1.CreateRequestControlledTiming*.
    [StructLayout(LayoutKind.Explicit, Size = 32)]
    [NativeCppClass]
    internal struct RequestControlledTiming
    {
        [FieldOffset(0)] internal PoolObject poolObject;
        [FieldOffset(12)] internal PoolObjectRep ResponseTimeRange;
        [FieldOffset(24)] internal PoolObjectRepList Conditions;
        [FieldOffset(16)] internal int FinalRepetitions;
        [FieldOffset(20)] internal int m_GenerationFlags;
    }

    // Pool record of a FlexRay time range (factory 28).
    // Value and AbsoluteTolerance: the FIBEX durations as written (xs:duration, e.g. "PT0.01S").
    [StructLayout(LayoutKind.Explicit, Size = 24)]
    [NativeCppClass]
    internal struct FlexRayTimeRange
    {
        [FieldOffset(0)] internal PoolObject poolObject;
        [FieldOffset(12)] internal int Value;
        [FieldOffset(16)] internal int RelativeTolerance;
        [FieldOffset(20)] internal int AbsoluteTolerance;
    }

    // Pool record of a cyclic timing (factory 29): +20 FinalRepetitions, +24 the available optional attributes
    // (1: FinalRepetitions), written by Module1.CreateCyclicTimingUnderFrame / UnderPdu.
    [StructLayout(LayoutKind.Explicit, Size = 36)]
    [NativeCppClass]
    internal struct CyclicTiming
    {
        [FieldOffset(0)] internal PoolObject poolObject;
        [FieldOffset(12)] internal PoolObjectRep RepeatingTimeRange;
        [FieldOffset(16)] internal PoolObjectRep StartingTimeRange;
        [FieldOffset(28)] internal PoolObjectRepList Conditions;
        [FieldOffset(20)] internal int FinalRepetitions;
        [FieldOffset(24)] internal int m_GenerationFlags;
    }

    // Pool record of the name a FlexRay frame had in the original file (factory 31).
    [StructLayout(LayoutKind.Sequential)]
    [NativeCppClass]
    internal struct OriginalFlexRayFrameName
    {
        internal PoolObject poolObject;
        internal int Cycle;
        internal int Repetition;
        internal int CycleOffset;
        internal int OriginalFrameName;
    }

    // Pool record of a timing condition (factory 32).
    [StructLayout(LayoutKind.Explicit, Size = 28)]
    [NativeCppClass]
    internal struct Condition
    {
        [FieldOffset(0)] internal PoolObject poolObject;
        [FieldOffset(12)] internal Vector.COMdbLib.TimingConditionType ConditionType;
        [FieldOffset(16)] internal PoolObjectRep SystemTrigger;
        [FieldOffset(20)] internal PoolObjectRepList SignalTriggers;
    }

    // Pool record of a signal trigger (factory 33).
    [StructLayout(LayoutKind.Sequential)]
    [NativeCppClass]
    internal struct SignalTrigger
    {
        internal PoolObject poolObject;
        internal Vector.COMdbLib.TimingSignalState m_SignalState;
        internal PoolObjectRep MappedSignal;
    }

    // Pool record of a system trigger (factory 34). OptionalProperties (+20): 1 StartStopSend, 2 Active.
    [StructLayout(LayoutKind.Explicit, Size = 24)]
    [NativeCppClass]
    internal struct SystemTrigger
    {
        [FieldOffset(0)] internal PoolObject poolObject;
        [FieldOffset(12)] internal Vector.COMdbLib.TriggerSystemState_StartStopSend StartStopSend;
        [FieldOffset(16)] internal Vector.COMdbLib.TriggerSystemState_Active Active;
        [FieldOffset(20)] internal int OptionalProperties;
    }

    // Pool record of a FIBEX+ signal type (factory 68).
    [StructLayout(LayoutKind.Sequential)]
    [NativeCppClass]
    internal struct FIBEXSignalType
    {
        internal PoolObject poolObject;
        internal int Method;
        internal int Type;
        internal PoolObjectRepList Attributes;
    }

    // Pool record of a FIBEX+ signal type attribute (factory 69).
    [StructLayout(LayoutKind.Sequential)]
    [NativeCppClass]
    internal struct FIBEXSignalTypeAttribute
    {
        internal PoolObject poolObject;
        internal int Name;
        internal int Value;
    }
}

// Pool record of an absolutely scheduled timing of a FlexRay frame (factory 30): a slot of the frame's triggerings.
// CycleCounterType: 0 the cycles are given by BaseCycle and CycleRepetition, 1 by a cycle counter (BaseCycle the cycle,
// CycleRepetition 64).
[StructLayout(LayoutKind.Sequential)]
internal partial struct AbsolutelyScheduledTiming
{
    internal PoolObject poolObject;
    internal int SlotID;
    internal int CycleCounterType;
    internal int BaseCycle;
    internal int CycleRepetition;
}

// The FIBEX part of the signal record (NET.VSignal.XMLSignalSpecialValues): the signal comes from a FIBEX file, its FIBEX+
// signal type (0: none).
internal partial struct Signal
{
    [FieldOffset(184)] internal PoolObjectRep FIBEXSignalType;
    [FieldOffset(188)] internal int IsXMLSignal;
}
