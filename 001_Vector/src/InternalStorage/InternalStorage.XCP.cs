using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace InternalStorage.FlexRay
{
    // Optional properties of an XCP frame type extension (XCPFrameTypeExtension.optionalPropertyMask).
    [System.Flags]
    internal enum eXCPFrameTypeExtensionPropertyMask
    {
        FRAME_TYPE_EXT_MASK_NAX = 1,
        FRAME_TYPE_EXT_MASK_ALIGNMENT_BIT_BASED = 2,
        FRAME_TYPE_EXT_MASK_CONCATENATION = 4,
        FRAME_TYPE_EXT_MASK_PACKET_COUNTER = 8,
        FRAME_TYPE_EXT_MASK_IS_HIGH_LOW_BYTE_ORDER = 16
    }

    // Pool record of an XCP assigned frame (factory 59).
    [StructLayout(LayoutKind.Sequential)]
    [NativeCppClass]
    internal struct XCPAssignedFrame
    {
        internal PoolObject poolObject;
        internal int Type;
        internal PoolObjectRep Item;
    }

    // Pool record of an XCP DAQ configuration (factory 60). m_GenerationFlags: 1 Timeout.
    [StructLayout(LayoutKind.Sequential)]
    [NativeCppClass]
    internal struct XCPDAQConfiguration
    {
        internal PoolObject poolObject;
        internal uint Timeout;
        internal int m_GenerationFlags;
        internal int PIDType;
        internal PoolObjectRep DAQTimestamp;
    }

    // Pool record of an XCP DAQ timestamp (factory 61). m_GenerationFlags: 1 Size, 2 Ticks, 4 Unit.
    [StructLayout(LayoutKind.Sequential)]
    [NativeCppClass]
    internal struct XCPDAQTimestamp
    {
        internal PoolObject poolObject;
        internal uint Size;
        internal uint Ticks;
        internal double Unit;
        internal int m_GenerationFlags;
        internal int Operator;
    }

    // Pool record of an XCP ECU extension (factory 62).
    [StructLayout(LayoutKind.Sequential)]
    [NativeCppClass]
    internal struct XCPECUExtension
    {
        internal PoolObject poolObject;
        internal PoolObjectRepList LoggingConfigurations;
    }

    // Pool record of an XCP frame extension (factory 63).
    [StructLayout(LayoutKind.Sequential)]
    [NativeCppClass]
    internal struct XCPFrameExtension
    {
        internal PoolObject poolObject;
        internal PoolObjectRep FrameTypeExtension;
        internal PoolObjectRepList SubFrameExtensions;
    }

    // Pool record of an XCP frame type extension (factory 64).
    [StructLayout(LayoutKind.Sequential)]
    [NativeCppClass]
    internal struct XCPFrameTypeExtension
    {
        internal PoolObject poolObject;
        internal uint nacXWidth;
        internal int alignmentBitBased;
        internal int concatenation;
        internal int packetCounter;
        internal int isHighLowByteOrder;
        internal eXCPFrameTypeExtensionPropertyMask optionalPropertyMask;
        internal PoolObjectRep DAQConfiguration;
    }

    // Pool record of an XCP logging configuration (factory 65). IsAvailable: 1 PIDOffset, 2 Timeout.
    [StructLayout(LayoutKind.Sequential)]
    [NativeCppClass]
    internal struct XCPLoggingConfiguration
    {
        internal PoolObject poolObject;
        internal uint PIDOffset;
        internal uint Timeout;
        internal int IsAvailable;
        internal int ID;
        internal int CmdConnectMeaSeq;
        internal int CmdPostMeaSeq;
        internal int CmdPreMeaSeq;
        internal int CmdStartMeaSeq;
        internal int CmdStopMeaSeq;
        internal int CmdDisconnectMeaSeq;
        internal PoolObjectRepList ProtectedResources;
        internal PoolObjectRepList AssignedFrames;
    }

    // Pool record of an XCP protected resource (factory 66).
    [StructLayout(LayoutKind.Sequential)]
    [NativeCppClass]
    internal struct XCPProtectedResource
    {
        internal PoolObject poolObject;
        internal int ID;
        internal int Mode;
        internal int Resource;
    }

    // Pool record of an XCP sub frame extension (factory 67). isAvailable: 1 daqNumber, 2 odtNumber, 4 pID.
    [StructLayout(LayoutKind.Sequential)]
    [NativeCppClass]
    internal struct XCPSubFrameExtension
    {
        internal PoolObject poolObject;
        internal uint daqNumber;
        internal uint odtNumber;
        internal uint pID;
        internal int isAvailable;
    }
}
