using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace DataManagement
{
    // The builders (52 bytes each, allocated from the FastBuilderPool) each own one pool record:
    //   +8  the object pool (IBusinessObjectManager.IObjectPoolAccess*) the builder was constructed with,
    //   +12 a std::vector<byte> (+12 proxy, +16 first, +20 last, +24 end) holding the record followed by the entries of
    //       its PoolObjectRepLists, so +16 is the record's address,
    //   +32 the record's handle (PoolObjectRep) that other records store to refer to it,
    //   +36 the record pointer, set again by the Allocate function after every resize.

    // Builder of the InternalStorage.FlexRay.XCPAssignedFrame record (Module1.AllocateXcpAssignedFrame).
    [StructLayout(LayoutKind.Sequential, Size = 52)]
    [NativeCppClass]
    internal struct AssignedFrameList
    {
    }

    // Builder of the InternalStorage.FlexRay.Condition record (Module1.AllocateCondition).
    [StructLayout(LayoutKind.Sequential, Size = 52)]
    [NativeCppClass]
    internal struct ConditionObject
    {
    }

    // Builder of the InternalStorage.FlexRay.CyclicTiming record (Module1.AllocateCyclicTiming).
    [StructLayout(LayoutKind.Sequential, Size = 52)]
    [NativeCppClass]
    internal struct CyclicTimingObject
    {
    }

    // Builder of the InternalStorage.FlexRay.EventControlledTiming record (Module1.AllocateEventControlledTiming).
    [StructLayout(LayoutKind.Sequential, Size = 52)]
    [NativeCppClass]
    internal struct EventControlledTimingBuilder
    {
    }

    // Builder of the InternalStorage.FlexRay.FlexRayCluster record (Module1.AllocateFlexRayCluster).
    [StructLayout(LayoutKind.Sequential, Size = 52)]
    [NativeCppClass]
    internal struct FlexRayClusterStore
    {
    }

    // Builder of the InternalStorage.FlexRay.FlexRayNode record (Module1.AllocateFlexRayNodes).
    [StructLayout(LayoutKind.Sequential, Size = 52)]
    [NativeCppClass]
    internal struct FlexRayNodeStorage
    {
    }

    // Builder of the InternalStorage.FlexRay.FlexRayWakeUp record (Module1.AllocateFlexRayWakeUp).
    [StructLayout(LayoutKind.Sequential, Size = 52)]
    [NativeCppClass]
    internal struct FlexRayWakeUpStore
    {
    }

    // Builder of the InternalStorage.FlexRay.FlexRayFrame record (Module1.AllocateFlexRayFrames).
    [StructLayout(LayoutKind.Sequential, Size = 52)]
    [NativeCppClass]
    internal struct FrameBuilder
    {
    }

    // Builder of the InternalStorage.Common.LinearEncoding record (Module1.AllocateLinearEncoding).
    [StructLayout(LayoutKind.Sequential, Size = 52)]
    [NativeCppClass]
    internal struct LinearEncodingStore
    {
    }

    // Builder of the MappedSignal record (Module1.AllocateMappedSignals).
    [StructLayout(LayoutKind.Sequential, Size = 52)]
    [NativeCppClass]
    internal struct MappedSignalBuilder
    {
    }

    // Builder of the InternalStorage.Common.NodeRxSignal record (Module1.AllocateNodeRxSignals).
    [StructLayout(LayoutKind.Sequential, Size = 52)]
    [NativeCppClass]
    internal struct NodeRxStorage
    {
    }

    // Builder of the InternalStorage.Common.NodeTxFrameOrPDU record (Module1.AllocateNodeTxFrames).
    [StructLayout(LayoutKind.Sequential, Size = 52)]
    [NativeCppClass]
    internal struct NodeTxStorage
    {
    }

    // Builder of the InternalStorage.FlexRay.FlexRayPDU record (Module1.AllocateFlexRayPdus).
    [StructLayout(LayoutKind.Sequential, Size = 52)]
    [NativeCppClass]
    internal struct PduBuilder
    {
    }

    // Builder of the InternalStorage.FlexRay.RequestControlledTiming record (Module1.AllocateRequestControlledTiming).
    [StructLayout(LayoutKind.Sequential, Size = 52)]
    [NativeCppClass]
    internal struct RequestControlledTimingBuilder
    {
    }

    // Builder of the InternalStorage.Common.TextualEncoding record (Module1.AllocateTextualEncoding).
    [StructLayout(LayoutKind.Sequential, Size = 52)]
    [NativeCppClass]
    internal struct TextualEncodingStore
    {
    }

    // Builder of the InternalStorage.FlexRay.FlexRayTimeRange record (Module1.AllocateFlexRayTimeRange).
    [StructLayout(LayoutKind.Sequential, Size = 52)]
    [NativeCppClass]
    internal struct TimeRangeList
    {
    }

    // Builder of the InternalStorage.FlexRay.XCPECUExtension record (Module1.AllocateXcpEcuExtension).
    [StructLayout(LayoutKind.Sequential, Size = 52)]
    [NativeCppClass]
    internal struct XcpEcuExtensionList
    {
    }

    // Builder of the InternalStorage.FlexRay.XCPFrameExtension record (Module1.AllocateXcpFrameExtension).
    [StructLayout(LayoutKind.Sequential, Size = 52)]
    [NativeCppClass]
    internal struct XcpFrameExtensionList
    {
    }

    // Builder of the InternalStorage.FlexRay.XCPLoggingConfiguration record (Module1.AllocateXcpLoggingConfiguration).
    [StructLayout(LayoutKind.Sequential, Size = 52)]
    [NativeCppClass]
    internal struct XcpLoggingConfigurationObject
    {
    }

    // Allocator of the range copy into a std::vector<uint> (Module1.CopyPoolObjectRange): an empty C++ allocator.
    [StructLayout(LayoutKind.Sequential, Size = 1)]
    [NativeCppClass]
    internal struct PoolRangeSource
    {
    }

    // Allocator of the range copy into a std::vector<byte> (Module1.VectorsAndRanges.cs CopyWideRangeUninitialized): an empty C++ allocator.
    [StructLayout(LayoutKind.Sequential, Size = 1)]
    [NativeCppClass]
    internal struct RangeSource
    {
    }

    // Pool from which the builders and the small native buffers are allocated (Module1.CreateFastBuilderPool,
    // AllocateFromPool / AllocatePoolMemory); one per process. Its blocks come from the low-memory arena (Module1.@new) and are freed
    // with Module1.delete.
    [StructLayout(LayoutKind.Sequential, Size = 4)]
    [NativeCppClass]
    internal struct FastBuilderPool
    {
    }
}
