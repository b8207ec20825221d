using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace InternalStorage
{
    // Header of every pool record (the records of a database in native memory, 32-bit layout).
    // factoryIndex: index into VObjectFactoryNET's 70 factories (the record's type), vKey: the object's unique key
    // (VCOMdbLibObjectImpl.UniqueKey), rep: the record's own handle in its object pool.
    [StructLayout(LayoutKind.Sequential, Size = 12)]
    [NativeCppClass]
    internal struct PoolObject
    {
        /// <summary>
        /// This 12-byte header is the first thing in every record. Readers cast a record pointer to
        /// PoolObject, so its size and field order must not change.
        /// </summary>
        internal int factoryIndex;
        internal uint vKey;
        internal PoolObjectRep rep;
    }

    // Reference from one record to another: the handle of the referenced object in the object pool of its
    // database (0: none). The NET object of a handle is List<ICOMdbLibObject>[handle] (Module1.GetPoolObject).
    [StructLayout(LayoutKind.Sequential, Size = 4)]
    [NativeCppClass]
    internal struct PoolObjectRep
    {
        /// <summary>
        /// 0 means none, so no object ever gets handle 0: RegisterPoolObject starts numbering at 1.
        /// </summary>
        internal uint handle;
    }

    // List of references inside a record: count handles (4 bytes each) stored in the record's buffer at byte offset
    // offset from the record start (the builders append them behind the record: Module1.AddToFrameList ...).
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    [NativeCppClass]
    internal struct PoolObjectRepList
    {
        /// <summary>
        /// For example, offset 100 with count 3 puts the handles at record bytes 100, 104 and 108.
        /// </summary>
        internal uint offset;
        internal uint count;
    }
}
