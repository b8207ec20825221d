using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using InternalStorage;

// The LDF part of the Signal record (+160.., behind the common and DBC parts, InternalStorage.CAN.cs), read by
// NET.VLDFSignalSpecialValues: the init value (a number or, IsLDFByteArray, LDFByteArrayLength bytes, byte 0 the lowest),
// the encoding type of Signal_representation and the publisher. IsLDFSignal: the record was written by the LDF reader.
internal partial struct Signal
{
    /// <summary>
    /// The offsets must match the native layout. This part starts at 160, right behind the DBC
    /// part, so resizing an earlier part moves every field here.
    /// </summary>
    [FieldOffset(160)] internal uint LDFInitValue;
    [FieldOffset(164)] internal byte IsLDFSignal;
    [FieldOffset(165)] internal byte IsLDFByteArray;
    [FieldOffset(166)] internal byte LDFByteArrayLength;
    /// <summary>
    /// Aligned to 8, so byte 167 is unused. The ulong has room for at most 8 init bytes, byte 0
    /// lowest: bytes 0x12, 0x34 read as 0x3412.
    /// </summary>
    [FieldOffset(168)] internal ulong LDFByteArrayInitValue;
    [FieldOffset(176)] internal PoolObjectRep LDFEncodingType;
    [FieldOffset(180)] internal PoolObjectRep LDFPublisher;
}

// The LIN records (written by FileReaders.LDF.LDFReader). Strings are CStrings (Module1.CreatePoolString; 0 = empty or,
// where said, not given), references handles, PoolObjectRepLists lists of handles. The LIN nodes and frames keep the
// relation lists at the offsets of the Module1 builder functions (as the CAN records, InternalStorage.CAN.cs):
//   frame +44 NodeTxFrameOrPDUs and node +28 NodeTxFrameOrPDUs (Module1.CreateTxFrameOrPdu),
//   frame +64 TxNodes and node +60 TxFrames (Module1.LinkTxFrameToNode), node +36 NodeRxSignals (Module1.CreateRxMappedSignal).
namespace InternalStorage.LIN
{
    // Pool record of a LIN schedule table slot; every slot record (AssignNADSlot, FreeFormatSlot ...) starts with it
    // (the NET slot classes pass their record to LINScheduleTableSlotBase.InitializeDataLink).
    [StructLayout(LayoutKind.Sequential)]
    [NativeCppClass]
    internal struct LINScheduleTableSlot
    {
        /// <summary>
        /// Must stay the first field: every slot record embeds this struct at offset 0, and the
        /// pool reads the PoolObject header there.
        /// </summary>
        internal PoolObject poolObject;
        internal uint SlotType;
        // ms
        internal double SlotDelay;
        internal PoolObjectRep LINScheduleTable;
        // The frame sent in the slot: the slot's frame, MasterReq for the node configuration commands.
        internal PoolObjectRep LINFrame;
    }

    // Pool record of an AssignFrameIdRange slot (factory 35). IsAvailable: bit n = FrameID(n + 1) given.
    [StructLayout(LayoutKind.Sequential)]
    [NativeCppClass]
    internal struct AssignFrameIdRangeSlot
    {
        internal LINScheduleTableSlot m_LINScheduleTableSlot;
        internal uint FrameIndex;
        internal ushort FrameID1;
        internal ushort FrameID2;
        internal ushort FrameID3;
        internal ushort FrameID4;
        /// <summary>
        /// Bit 0 stands for FrameID1 up to bit 3 for FrameID4: 0b0101 means FrameID1 and FrameID3
        /// are given, and FrameID2 and FrameID4 are not.
        /// </summary>
        internal int IsAvailable;
        internal PoolObjectRep LINSlaveNode;
    }

    // Pool record of an AssignFrameId slot (factory 36).
    [StructLayout(LayoutKind.Sequential)]
    [NativeCppClass]
    internal struct AssignFrameIdSlot
    {
        internal LINScheduleTableSlot m_LINScheduleTableSlot;
        internal PoolObjectRep LINSlaveNode;
        internal PoolObjectRep FrameToAssign;
    }

    // Pool record of an AssignNAD slot (factory 37).
    [StructLayout(LayoutKind.Sequential)]
    [NativeCppClass]
    internal struct AssignNADSlot
    {
        internal LINScheduleTableSlot m_LINScheduleTableSlot;
        internal uint m_OldNAD;
        internal uint m_NewNAD;
        internal uint m_SupplierID;
        internal uint m_FunctionID;
        internal NET.PropertyFlags m_optionalPropertiesFlags;
        internal PoolObjectRep LINSlaveNode;
    }

    // Pool record of a ConditionalChangeNAD slot (factory 38).
    [StructLayout(LayoutKind.Sequential)]
    [NativeCppClass]
    internal struct ConditionalChangeNADSlot
    {
        internal LINScheduleTableSlot m_LINScheduleTableSlot;
        internal uint m_NAD;
        internal uint m_ID;
        internal uint m_ByteIndex;
        internal uint m_NewNAD;
        internal byte m_Mask;
        internal byte m_Invert;
    }

    // Pool record of a configurable frame of a LIN slave node (factory 39).
    [StructLayout(LayoutKind.Sequential)]
    [NativeCppClass]
    internal struct ConfigurableFrame
    {
        internal PoolObject poolObject;
        internal uint m_PositionIndex;
        internal uint m_MessageID;
        internal NET.PropertyFlags m_optionalPropertiesFlags;
        internal PoolObjectRep LINFrame;
    }

    // Pool record of a DataDump slot (factory 40).
    [StructLayout(LayoutKind.Sequential)]
    [NativeCppClass]
    internal struct DataDumpSlot
    {
        internal LINScheduleTableSlot m_LINScheduleTableSlot;
        internal byte m_D1;
        internal byte m_D2;
        internal byte m_D3;
        internal byte m_D4;
        internal byte m_D5;
        internal PoolObjectRep LINSlaveNode;
    }

    // Pool record of a diagnostic frame slot (factory 41).
    [StructLayout(LayoutKind.Sequential)]
    [NativeCppClass]
    internal struct DiagnosticFrameSlot
    {
        internal LINScheduleTableSlot m_LINScheduleTableSlot;
    }

    // Pool record of an event triggered frame slot (factory 42).
    [StructLayout(LayoutKind.Sequential)]
    [NativeCppClass]
    internal struct EventTriggeredFrameSlot
    {
        internal LINScheduleTableSlot m_LINScheduleTableSlot;
    }

    // Pool record of a FreeFormat slot (factory 43).
    [StructLayout(LayoutKind.Sequential)]
    [NativeCppClass]
    internal struct FreeFormatSlot
    {
        internal LINScheduleTableSlot m_LINScheduleTableSlot;
        internal byte m_Data0;
        internal byte m_Data1;
        internal byte m_Data2;
        internal byte m_Data3;
        internal byte m_Data4;
        internal byte m_Data5;
        internal byte m_Data6;
        internal byte m_Data7;
    }

    // Pool record of a LIN bus (factory 44), read by offset in NET/LinBusBase.cs: +68 BaudRate (bit/s),
    // +80 BaseProtocolVersion. LINChannelPostfix: Channel_name, 0 if the file has none. Nodes: the master, then the slaves.
    // SignalGroups and AttributeValues: none in an LDF.
    [StructLayout(LayoutKind.Explicit, Size = 148)]
    [NativeCppClass]
    internal struct LINBus
    {
        [FieldOffset(0)] internal PoolObject poolObject;
        [FieldOffset(12)] internal int Name;
        [FieldOffset(16)] internal int LongName;
        [FieldOffset(20)] internal int Comment;
        [FieldOffset(24)] internal PoolObjectRep Database;
        /// <summary>
        /// Entry 0 is the master and the slaves follow, so the order of appending matters.
        /// </summary>
        [FieldOffset(28)] internal PoolObjectRepList Nodes;
        [FieldOffset(36)] internal PoolObjectRepList Frames;
        [FieldOffset(44)] internal PoolObjectRepList Signals;
        [FieldOffset(52)] internal PoolObjectRepList MappedSignals;
        [FieldOffset(60)] internal int ProtocolVersion;
        [FieldOffset(64)] internal int LINChannelPostfix;
        /// <summary>
        /// Explicit layout places this double at 68, which is not an 8-byte boundary. LinBusBase
        /// reads it at that offset, so it must not move.
        /// </summary>
        [FieldOffset(68)] internal double BaudRate;
        [FieldOffset(76)] internal PoolObjectRep LINMasterNode;
        /// <summary>
        /// Also read by offset (+80), so it must stay directly behind the 4-byte LINMasterNode
        /// handle.
        /// </summary>
        [FieldOffset(80)] internal Vector.COMdbLib.LINBaseProtocolVersion BaseProtocolVersion;
        [FieldOffset(84)] internal PoolObjectRepList UnconditionalFrames;
        [FieldOffset(92)] internal PoolObjectRepList SporadicFrames;
        [FieldOffset(100)] internal PoolObjectRepList EventTriggeredFrames;
        [FieldOffset(108)] internal PoolObjectRepList SlaveNodes;
        [FieldOffset(116)] internal PoolObjectRepList ScheduleTables;
        [FieldOffset(124)] internal PoolObjectRepList LDFEncodingTypes;
        [FieldOffset(132)] internal PoolObjectRepList SignalGroups;
        /// <summary>
        /// Size = 148 ends right after this list (140 + 8). A new field needs Size raised, or it
        /// lands in the reference-list entries that builders append behind the record.
        /// </summary>
        [FieldOffset(140)] internal PoolObjectRepList AttributeValues;
    }

    // The common part of the LIN frame records (read by NET.ChecksumModelSetter). Size in bytes; IsSizeGiven: the file
    // gives it (else it follows from the frame kind or ID). MappedSignalGroups and AttributeValues: none in an LDF.
    [StructLayout(LayoutKind.Explicit, Size = 88)]
    [NativeCppClass]
    internal struct LINFrame
    {
        /// <summary>
        /// Each frame record embeds this 88-byte struct first (80 + 8), so the event triggered and
        /// sporadic frames' own fields start at 88.
        /// </summary>
        [FieldOffset(0)] internal PoolObject poolObject;
        [FieldOffset(12)] internal int Name;
        [FieldOffset(16)] internal int LongName;
        [FieldOffset(20)] internal int Comment;
        [FieldOffset(24)] internal uint ID;
        [FieldOffset(28)] internal PoolObjectRep LINBus;
        [FieldOffset(32)] internal PoolObjectRepList MappedSignalGroups;
        [FieldOffset(40)] internal uint Size;
        /// <summary>
        /// The Module1 builder functions write to this offset (44) and to TxNodes (64), so moving
        /// either list breaks the relations built for frames.
        /// </summary>
        [FieldOffset(44)] internal PoolObjectRepList NodeTxFrameOrPDUs;
        [FieldOffset(52)] internal PoolObjectRepList MappedSignals;
        /// <summary>
        /// Two flag bytes at 60 and 61, with 62 and 63 as padding before TxNodes.
        /// </summary>
        [FieldOffset(60)] internal byte IsDynamicID;
        [FieldOffset(61)] internal byte IsSizeGiven;
        [FieldOffset(64)] internal PoolObjectRepList TxNodes;
        [FieldOffset(72)] internal PoolObjectRepList RxNodes;
        [FieldOffset(80)] internal PoolObjectRepList AttributeValues;
    }

    // The common part of the LIN node records (read by NET.LINNodeBase). EnvVars, EnvVarNodes and AttributeValues: none
    // in an LDF.
    [StructLayout(LayoutKind.Explicit, Size = 100)]
    [NativeCppClass]
    internal struct LINNode
    {
        /// <summary>
        /// Embedded first in the master and slave records (Size = 92 + 8 = 100), so their own
        /// fields start at 100.
        /// </summary>
        [FieldOffset(0)] internal PoolObject poolObject;
        [FieldOffset(12)] internal int Name;
        [FieldOffset(16)] internal int LongName;
        [FieldOffset(20)] internal int Comment;
        [FieldOffset(24)] internal PoolObjectRep LINBus;
        /// <summary>
        /// The Module1 builders write NodeTxFrameOrPDUs (+28), NodeRxSignals (+36) and TxFrames
        /// (+60) at these fixed offsets, so none of them may move.
        /// </summary>
        [FieldOffset(28)] internal PoolObjectRepList NodeTxFrameOrPDUs;
        [FieldOffset(36)] internal PoolObjectRepList NodeRxSignals;
        [FieldOffset(44)] internal PoolObjectRepList RxFrames;
        [FieldOffset(52)] internal PoolObjectRepList TxSignals;
        [FieldOffset(60)] internal PoolObjectRepList TxFrames;
        [FieldOffset(68)] internal PoolObjectRepList RxSignals;
        [FieldOffset(76)] internal PoolObjectRepList EnvVars;
        [FieldOffset(84)] internal PoolObjectRepList EnvVarNodes;
        [FieldOffset(92)] internal PoolObjectRepList AttributeValues;
    }

    // Pool record of a LIN event triggered frame (factory 45).
    [StructLayout(LayoutKind.Sequential)]
    [NativeCppClass]
    internal struct LINEventTriggeredFrame
    {
        internal LINFrame m_LINFrame;
        /// <summary>
        /// Starts at 88, right behind the embedded 88-byte LINFrame.
        /// </summary>
        internal PoolObjectRepList AssociatedFrames;
        internal PoolObjectRep CollisionResolvingScheduleTable;
    }

    // Pool record of the LIN master node (factory 46).
    [StructLayout(LayoutKind.Sequential)]
    [NativeCppClass]
    internal struct LINMasterNode
    {
        /// <summary>
        /// The master's own fields start at 100, behind the embedded LINNode.
        /// </summary>
        internal LINNode m_LINNode;
        internal NET.PropertyFlags m_optionalPropertiesFlags;
        internal NET.PropertyFlags2 m_optionalPropertiesFlags2;
        // ms
        internal double m_fTimebase;
        internal double m_fJitter;
        internal double m_fJ2602HeaderLength;
        internal double m_fJ2602ResponseTolerance;
    }

    // Pool record of a LIN schedule table (factory 47).
    [StructLayout(LayoutKind.Sequential)]
    [NativeCppClass]
    internal struct LINScheduleTable
    {
        internal PoolObject poolObject;
        internal int Name;
        internal PoolObjectRep LINBus;
        internal PoolObjectRepList Slots;
    }

    // Pool record of a LIN slave node (factory 48). usedOptionals (given in the file) / mandatoryOptionals (default
    // applies): 1 FunctionID, 2 InitialNAD, 4 J2602ResponseTolerance, 8 NAsTimeout, 16 NCrTimeout, 32 P2Min, 64 STMin,
    // 128 SupplierID, 256 Variant; used 512 SendsWakeup, 1024 DiagnosticClass, 2048 MaxMessageLength, 4096 ConfiguredNAD;
    // mandatory 512 MaxMessageLength, 1024 SIDs, 2048 ConfiguredNAD.
    [StructLayout(LayoutKind.Sequential)]
    [NativeCppClass]
    internal struct LINSlaveNode
    {
        internal LINNode m_LINNode;
        /// <summary>
        /// Test bits against the list above: usedOptionals 130 = 2 + 128 means InitialNAD and
        /// SupplierID were given in the file.
        /// </summary>
        internal uint usedOptionals;
        /// <summary>
        /// The bits from 512 up differ between the two masks: 512 is SendsWakeup in usedOptionals
        /// but MaxMessageLength here, so one constant must not be used for both.
        /// </summary>
        internal uint mandatoryOptionals;
        internal Vector.COMdbLib.LINBaseProtocolVersion baseProtocolVersion;
        internal uint nad;
        internal uint initialNad;
        internal uint supplierId;
        internal uint functionId;
        internal uint variant;
        internal uint diagClass;
        internal uint maxMessageLength;
        internal int sendsWakeup;
        // ms
        internal double j2602ResponseTolerance;
        internal double nAsTimeOut;
        internal double nCrTimeOut;
        internal double p2Min;
        internal double stMin;
        // LIN_protocol (the bus's protocol version if the file gives none)
        internal int ProtocolVersion;
        internal PoolObjectRep ResponseErrorSignal;
        internal PoolObjectRepList FaultStateSignals;
        internal PoolObjectRepList ConfigurableFrames;
        // NCF: the node's NCFBitrate, NCFSID and NCFNAD records
        internal PoolObjectRepList Bitrates;
        internal PoolObjectRepList SIDs;
        internal PoolObjectRepList NADs;
    }

    // Pool record of a LIN sporadic frame (factory 49).
    [StructLayout(LayoutKind.Sequential)]
    [NativeCppClass]
    internal struct LINSporadicFrame
    {
        internal LINFrame m_LINFrame;
        internal PoolObjectRepList AssociatedFrames;
    }

    // Pool record of a LIN unconditional frame (factory 50).
    [StructLayout(LayoutKind.Sequential)]
    [NativeCppClass]
    internal struct LINUnconditionalFrame
    {
        internal LINFrame m_LINFrame;
    }

    // Pool record of a SaveConfiguration slot (factory 51).
    [StructLayout(LayoutKind.Sequential)]
    [NativeCppClass]
    internal struct SaveConfigurationSlot
    {
        internal LINScheduleTableSlot m_LINScheduleTableSlot;
        internal PoolObjectRep LINSlaveNode;
    }

    // Pool record of a sporadic frame slot (factory 52).
    [StructLayout(LayoutKind.Sequential)]
    [NativeCppClass]
    internal struct SporadicFrameSlot
    {
        internal LINScheduleTableSlot m_LINScheduleTableSlot;
    }

    // Pool record of an UnassignFrameId slot (factory 53).
    [StructLayout(LayoutKind.Sequential)]
    [NativeCppClass]
    internal struct UnassignFrameIdSlot
    {
        internal LINScheduleTableSlot m_LINScheduleTableSlot;
        internal PoolObjectRep LINSlaveNode;
        internal PoolObjectRep FrameToUnassign;
    }

    // Pool record of an unconditional frame slot (factory 54).
    [StructLayout(LayoutKind.Sequential)]
    [NativeCppClass]
    internal struct UnconditionalFrameSlot
    {
        internal LINScheduleTableSlot m_LINScheduleTableSlot;
    }

    // Pool record of an NCF bitrate (factory 55): a range in bit/s (a fixed or selectable bitrate: Min = Max).
    [StructLayout(LayoutKind.Sequential)]
    [NativeCppClass]
    internal struct NCFBitrate
    {
        internal PoolObject poolObject;
        /// <summary>
        /// The range is inclusive, and a fixed bitrate such as 19200 is stored as Min = Max =
        /// 19200.
        /// </summary>
        internal uint Min;
        internal uint Max;
    }

    // Pool record of an NCF SID (factory 56): a supported diagnostic service.
    [StructLayout(LayoutKind.Sequential)]
    [NativeCppClass]
    internal struct NCFSID
    {
        internal PoolObject poolObject;
        internal int SID;
    }

    // Pool record of an NCF NAD (factory 57): a range of NADs (a NAD of a list: Min = Max).
    [StructLayout(LayoutKind.Sequential)]
    [NativeCppClass]
    internal struct NCFNAD
    {
        internal PoolObject poolObject;
        /// <summary>
        /// The range is inclusive, so a listed NAD 5 is stored as Min = Max = 5.
        /// </summary>
        internal uint Min;
        internal uint Max;
    }

    // Pool record of an LDF encoding type (factory 58).
    [StructLayout(LayoutKind.Sequential)]
    [NativeCppClass]
    internal struct LDFEncodingType
    {
        internal PoolObject poolObject;
        internal int Name;
        internal PoolObjectRep LINBus;
        internal PoolObjectRepList TextualEncodings;
        internal PoolObjectRepList LinearEncodings;
    }
}
