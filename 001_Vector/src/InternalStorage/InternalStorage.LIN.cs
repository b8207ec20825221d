using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace InternalStorage.LIN
{
    // Pool record of a LIN schedule table slot; every slot record (AssignNADSlot, FreeFormatSlot ...) starts with it
    // (the NET slot classes pass their record to LINScheduleTableSlotBase.InitializeDataLink).
    [StructLayout(LayoutKind.Sequential)]
    [NativeCppClass]
    internal struct LINScheduleTableSlot
    {
        internal PoolObject poolObject;
        internal uint SlotType;
        internal double SlotDelay;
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
        internal int IsAvailable;
    }

    // Pool record of an AssignFrameId slot (factory 36).
    [StructLayout(LayoutKind.Sequential)]
    [NativeCppClass]
    internal struct AssignFrameIdSlot
    {
        internal LINScheduleTableSlot m_LINScheduleTableSlot;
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

    // Pool record of a LIN bus (factory 44), read by offset in NET/COMdbLib.LINBus.cs: +68 BaudRate,
    // +80 BaseProtocolVersion.
    [StructLayout(LayoutKind.Explicit, Size = 84)]
    [NativeCppClass]
    internal struct LINBus
    {
        [FieldOffset(0)] internal PoolObject poolObject;
        [FieldOffset(68)] internal double BaudRate;
        [FieldOffset(80)] internal Vector.COMdbLib.LINBaseProtocolVersion BaseProtocolVersion;
    }

    // Pool record of a LIN event triggered frame (factory 45).
    [StructLayout(LayoutKind.Sequential)]
    [NativeCppClass]
    internal struct LINEventTriggeredFrame
    {
        internal PoolObject poolObject;
    }

    // Pool record of the LIN master node (factory 46).
    [StructLayout(LayoutKind.Sequential)]
    [NativeCppClass]
    internal struct LINMasterNode
    {
        internal PoolObject poolObject;
        internal NET.PropertyFlags m_optionalPropertiesFlags;
        internal NET.PropertyFlags2 m_optionalPropertiesFlags2;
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
    }

    // Pool record of a LIN slave node (factory 48). usedOptionals (given in the file) / mandatoryOptionals (default
    // applies): 1 FunctionID, 2 InitialNAD, 4 J2602ResponseTolerance, 8 NAsTimeout, 16 NCrTimeout, 32 P2Min, 64 STMin,
    // 128 SupplierID, 256 Variant; used 512 SendsWakeup, 1024 DiagnosticClass, 2048 MaxMessageLength, 4096 ConfiguredNAD;
    // mandatory 512 MaxMessageLength, 1024 SIDs, 2048 ConfiguredNAD.
    [StructLayout(LayoutKind.Sequential)]
    [NativeCppClass]
    internal struct LINSlaveNode
    {
        internal PoolObject poolObject;
        internal uint usedOptionals;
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
        internal double j2602ResponseTolerance;
        internal double nAsTimeOut;
        internal double nCrTimeOut;
        internal double p2Min;
        internal double stMin;
    }

    // Pool record of a LIN sporadic frame (factory 49).
    [StructLayout(LayoutKind.Sequential)]
    [NativeCppClass]
    internal struct LINSporadicFrame
    {
        internal PoolObject poolObject;
    }

    // Pool record of a LIN unconditional frame (factory 50).
    [StructLayout(LayoutKind.Sequential)]
    [NativeCppClass]
    internal struct LINUnconditionalFrame
    {
        internal PoolObject poolObject;
    }

    // Pool record of a SaveConfiguration slot (factory 51).
    [StructLayout(LayoutKind.Sequential)]
    [NativeCppClass]
    internal struct SaveConfigurationSlot
    {
        internal LINScheduleTableSlot m_LINScheduleTableSlot;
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
    }

    // Pool record of an unconditional frame slot (factory 54).
    [StructLayout(LayoutKind.Sequential)]
    [NativeCppClass]
    internal struct UnconditionalFrameSlot
    {
        internal LINScheduleTableSlot m_LINScheduleTableSlot;
    }

    // Pool record of an NCF bitrate (factory 55).
    [StructLayout(LayoutKind.Sequential)]
    [NativeCppClass]
    internal struct NCFBitrate
    {
        internal PoolObject poolObject;
    }

    // Pool record of an NCF SID (factory 56).
    [StructLayout(LayoutKind.Sequential)]
    [NativeCppClass]
    internal struct NCFSID
    {
        internal PoolObject poolObject;
    }

    // Pool record of an NCF NAD (factory 57).
    [StructLayout(LayoutKind.Sequential)]
    [NativeCppClass]
    internal struct NCFNAD
    {
        internal PoolObject poolObject;
    }

    // Pool record of an LDF encoding type (factory 58).
    [StructLayout(LayoutKind.Sequential)]
    [NativeCppClass]
    internal struct LDFEncodingType
    {
        internal PoolObject poolObject;
    }
}
