using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace DataManagement
{
    // Native interface of a database's business object manager; IObjectPoolAccess is the object pool through which
    // the readers and the builders create the pool records (AUTOSARReaderMock +4, VBusinessObjectFactory +8).
    [StructLayout(LayoutKind.Sequential, Size = 4)]
    [NativeCppClass]
    internal struct IBusinessObjectManager
    {
        /// <summary>
        /// Vtable pointer, 4 bytes in the 32-bit layout.
        /// </summary>
        internal int m_vftable;

        // Object pool of one database: the builders of its records, indexed by the records' handles
        // (m_pBuilders[handle]; slot 0 is never used, handle 0 means "none"). m_BuilderCount counts the slots, so it
        // is also the length of the NET object list at VBusinessObjectLookupNET +4. Filled by
        // Module1.RegisterPoolObject when a builder is constructed.
        [StructLayout(LayoutKind.Sequential, Size = 16)]
        [NativeCppClass]
        internal struct IObjectPoolAccess
        {
            internal int m_vftable;
            /// <summary>
            /// Builder pointers indexed by handle: the builder of handle h is at m_pBuilders[h],
            /// for 1 &lt;= h &lt; m_BuilderCount.
            /// </summary>
            internal int m_pBuilders;
            /// <summary>
            /// Slot 0 is counted as well. For example, a pool of 3 records uses slots 1..3, so
            /// m_BuilderCount is 4.
            /// </summary>
            internal uint m_BuilderCount;
            internal uint m_BuilderCapacity;
        }
    }

    // Native interface through which the COM wrappers find the COM object of a pool object.
    [StructLayout(LayoutKind.Sequential, Size = 4)]
    [NativeCppClass]
    internal struct IBusinessObjectLookupCOM
    {
        internal int m_vftable;
    }

    // Native interface through which the NET objects find the NET object of a pool object (VCOMdbLibObjectImpl.m_pBOLookup);
    // implemented by VBusinessObjectLookupNET.
    [StructLayout(LayoutKind.Sequential, Size = 4)]
    [NativeCppClass]
    internal struct IBusinessObjectLookupNET
    {
        internal int m_vftable;
    }

    // Lookup of the NET objects of a database (Module1.LookupAndModuleLifetime.cs): +4 GCHandle of the List<ICOMdbLibObject>
    // indexed by handle (Module1.GetPoolObject), +8 GCHandle of the List<IBusinessObjectLateInitNET> that
    // Module1.RunLateInitialization works off.
    [StructLayout(LayoutKind.Explicit, Size = 24)]
    [NativeCppClass]
    internal struct VBusinessObjectLookupNET
    {
        /// <summary>
        /// Kept at +0, so a pointer to this lookup is also its IBusinessObjectLookupNET*.
        /// </summary>
        [FieldOffset(0)] internal IBusinessObjectLookupNET m_IBusinessObjectLookupNET;
        [FieldOffset(4)] internal int m_ObjectListHandle;
        [FieldOffset(8)] internal int m_LateInitListHandle;
    }

    // Business object manager of one opened database (Module1.LookupAndModuleLifetime.cs): its object pool, the file identity,
    // +60 the COM lookup, +84 the NET lookup, +108 a vector of pending items (4 bytes each: +4 first, +8 last, +12 end,
    // Module1.HasPendingItems) and +124 the GCHandle of its List<ICOMdbLibObject> of COM objects (Module1.HasComObjects).
    [StructLayout(LayoutKind.Explicit, Size = 128)]
    [NativeCppClass]
    internal struct VBusinessObjectManager
    {
        [FieldOffset(0)] internal IBusinessObjectManager m_IBusinessObjectManager;
        /// <summary>
        /// Starts 4 bytes into the manager. The IObjectPoolAccess* that the factories and readers
        /// hold points here, not at the manager itself.
        /// </summary>
        [FieldOffset(4)] internal IBusinessObjectManager.IObjectPoolAccess m_ObjectPool;
        /// <summary>
        /// 28 bytes, covering +20..+47, so m_pParseErrorManager follows at +48 with no gap.
        /// </summary>
        [FieldOffset(20)] internal FileIdentStructure_t m_FileIdent;
        // +48 the parse errors of the file (IParseErrorManager*), +52 the number of VDBManagerImpl holding the database
        // (Module1.AddBusinessObjectManagerRef), +56 the handle of the Database record (factory 3).
        [FieldOffset(48)] internal int m_pParseErrorManager;
        [FieldOffset(52)] internal int m_RefCount;
        [FieldOffset(56)] internal InternalStorage.PoolObjectRep m_DatabaseRep;
        [FieldOffset(60)] internal IBusinessObjectLookupCOM m_BusinessObjectLookupCOM;
        // +64 the CStrings of the pool's records (Module1.CreatePoolString): an array of character pointers, its count
        // and capacity; released with the pool.
        [FieldOffset(64)] internal int m_pPoolStrings;
        [FieldOffset(68)] internal uint m_PoolStringCount;
        [FieldOffset(72)] internal uint m_PoolStringCapacity;
        // +80 the open options that only the NET objects see (update bit, LIN postfix, string encoding; NET.VDBManagerImpl).
        [FieldOffset(80)] internal int m_OpenOptions;
        /// <summary>
        /// 24 bytes, covering +84..+107, which ends exactly where the pending items vector begins.
        /// </summary>
        [FieldOffset(84)] internal VBusinessObjectLookupNET m_BusinessObjectLookupNET;
        [FieldOffset(108)] internal int m_PendingItemsProxy;
        /// <summary>
        /// The vector is empty when first == last. Its item count is (last - first) / 4; for
        /// example, first 0x1000 and last 0x100C give 3 items.
        /// </summary>
        [FieldOffset(112)] internal int m_PendingItemsFirst;
        [FieldOffset(116)] internal int m_PendingItemsLast;
        [FieldOffset(120)] internal int m_PendingItemsEnd;
        [FieldOffset(124)] internal int m_ComObjectListHandle;
    }

    // Factory through which a reader creates the pool objects of a database: +8 the object pool that every builder
    // constructor receives (Module1.CreateTxFrameOrPdu, CreateEventControlledTiming ...).
    [StructLayout(LayoutKind.Explicit, Size = 12)]
    [NativeCppClass]
    internal struct VBusinessObjectFactory
    {
        [FieldOffset(0)] internal int m_vftable;
        /// <summary>
        /// +4 is not declared in this layout.
        /// </summary>
        [FieldOffset(8)] internal int m_pObjectPoolAccess;
    }

    // Process-wide holder of the business object managers (Module1.GetManagerHolderInstance): +4 GCHandle of the
    // AUTOSAR converter cache (Module1.GetConverterCache), +8 the last unique key given to a pool object (PoolObject.vKey),
    // +72 the configuration key (Module1.GetHolderKey / ApplyHolderKey; it starts as the holder's address, so applying the
    // Configuration value that GetHolderKey returns clears it).
    [StructLayout(LayoutKind.Explicit, Size = 80)]
    [NativeCppClass]
    internal struct VBusinessObjectManagerHolder
    {
        [FieldOffset(0)] internal int m_vftable;
        [FieldOffset(4)] internal int m_ConverterCacheHandle;
        [FieldOffset(8)] internal int m_LastUniqueKey;
        // +12 the business object managers of the opened databases that can be shared (an array of
        // VBusinessObjectManager*, its count and capacity; Module1.RegisterOpenedBusinessObjectManager).
        [FieldOffset(12)] internal int m_pOpenedManagers;
        /// <summary>
        /// The number of used entries in m_pOpenedManagers; the capacity is kept separately.
        /// </summary>
        [FieldOffset(16)] internal uint m_OpenedManagerCount;
        [FieldOffset(20)] internal uint m_OpenedManagerCapacity;
        /// <summary>
        /// 8 bytes at +72. The range +24..+71 is not declared here.
        /// </summary>
        [FieldOffset(72)] internal long m_Key;
    }
}
