using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace DataManagement
{
    // Builder of a pool record that has no builder type of its own (Database, CAN bus/frame/node, Signal, MappedSignal and
    // the records of the LDF, NCF and FIBEX readers): Module1.CreateRecordBuilder. The layout of every builder (Builders.cs): +8 the
    // object pool, +12 the record's byte vector (+16 the record), +32 the record's handle, +36 the record pointer.
    // Because all builders share this layout, a RecordBuilder* can be handed to the Module1 builder functions of the
    // common relations (CreateTxFrameOrPdu, LinkTxFrameToNode, CreateRxMappedSignal) as FrameBuilder*/FlexRayNodeStorage*/
    // MappedSignalBuilder* when the record keeps its lists at their offsets.
    [StructLayout(LayoutKind.Explicit, Size = 52)]
    [NativeCppClass]
    internal struct RecordBuilder
    {
        [FieldOffset(8)] internal int m_pObjectPoolAccess;
        [FieldOffset(12)] internal int m_BufferProxy;
        /// <summary>
        /// The record's address only until the vector grows. A resize moves it, so read the record
        /// through Module1.GetRecord again instead of keeping this value.
        /// </summary>
        [FieldOffset(16)] internal int m_BufferFirst;
        [FieldOffset(20)] internal int m_BufferLast;
        [FieldOffset(24)] internal int m_BufferEnd;
        /// <summary>
        /// Other records store this handle to refer to the record. Slot 0 is never used, so a built
        /// record's handle is never 0.
        /// </summary>
        [FieldOffset(32)] internal InternalStorage.PoolObjectRep m_Rep;
        [FieldOffset(36)] internal int m_pPoolObjectStruct;
    }
}
