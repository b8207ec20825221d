using System;
using System.Runtime.InteropServices;
using System.Threading;
using ATL;
using DataManagement;
using FileReaders.AUTOSAR;
using InternalStorage;
using InternalStorage.Common;
using InternalStorage.FlexRay;

// The object pool and builder side of the native layer (the builders' pool, constructors and reference lists) and the
// process-wide manager side (master client, manager holder, converter cache, reference counter and key/value maps,
// file identities and open infos). 32-bit layouts: pointers and GCHandles are kept in int.
internal partial class Module1
{
    // ---------------------------------------------------------------- builder pool

    // The process's FastBuilderPool (created by the first CreateFastBuilderPool).
    private static int s_pFastBuilderPool;

    internal static unsafe FastBuilderPool* CreateFastBuilderPool()
    {
        if (s_pFastBuilderPool == 0)
        {
            FastBuilderPool* pool = (FastBuilderPool*)@new((uint)sizeof(FastBuilderPool));
            // Only the first thread to publish its pool wins. A thread that loses the race deletes
            // its own pool and returns the winner's.
            if (Interlocked.CompareExchange(ref s_pFastBuilderPool, (int)pool, 0) != 0)
            {
                delete(pool);
            }
        }
        return (FastBuilderPool*)s_pFastBuilderPool;
    }

    internal static unsafe void* AllocateFromPool(FastBuilderPool* pool, uint size)
    {
        return @new(size);
    }

    internal static unsafe void* AllocatePoolMemory(FastBuilderPool* pool, uint size)
    {
        return AllocateFromPool(pool, size);
    }

    // ---------------------------------------------------------------- builder constructors

    // Sets up an empty builder (52 bytes) on the object pool objectPoolAccess (IBusinessObjectManager.IObjectPoolAccess*).
    private static unsafe void InitializeBuilder(void* builder, int objectPoolAccess)
    {
        int* field = (int*)builder;
        // 13 ints make 52 bytes, the whole builder. The pool access at +8 is set afterwards, and
        // the rest (buffer, record pointer, handle) stays 0.
        for (int i = 0; i < 13; i++)
        {
            field[i] = 0;
        }
        *(int*)((byte*)builder + 8) = objectPoolAccess;
    }

    // Gives the builder's freshly allocated record its header (type index factoryIndex, a new unique key) and registers the
    // builder in its object pool: the handle goes to the builder (+32) and the record.
    private static unsafe void RegisterPoolObject(void* builder, PoolObject* record, int factoryIndex)
    {
        IBusinessObjectManager.IObjectPoolAccess* pool = (IBusinessObjectManager.IObjectPoolAccess*)(*(int*)((byte*)builder + 8));
        uint count = pool->m_BuilderCount;
        // Handle 0 is reserved for none, so the first registration uses 1 and slot 0 of the
        // builders table is never filled.
        if (count == 0u)
        {
            count = 1u;
        }
        if (count >= pool->m_BuilderCapacity)
        {
            // The table grows to 16 entries first, then doubles: 16 to 32 to 64.
            uint capacity = pool->m_BuilderCapacity < 16u ? 16u : pool->m_BuilderCapacity << 1;
            int* builders = (int*)@new(capacity * 4u);
            if (pool->m_pBuilders != 0)
            {
                // The whole old table (old capacity × 4 bytes) is copied into the larger one
                // before the old one is deleted.
                Buffer.MemoryCopy((void*)pool->m_pBuilders, builders, capacity * 4u, pool->m_BuilderCapacity * 4u);
                delete((void*)pool->m_pBuilders);
            }
            pool->m_pBuilders = (int)builders;
            pool->m_BuilderCapacity = capacity;
        }
        uint handle = count;
        ((int*)pool->m_pBuilders)[handle] = (int)builder;
        pool->m_BuilderCount = handle + 1u;
        VBusinessObjectManagerHolder* holder = GetManagerHolderInstance();
        record->factoryIndex = factoryIndex;
        // The key counter lives in the process-wide holder and is incremented atomically, so keys
        // differ across all pools and threads.
        record->vKey = (uint)Interlocked.Increment(ref holder->m_LastUniqueKey);
        // The handle is written both to the record header and to the builder at +32.
        record->rep.handle = handle;
        *(int*)((byte*)builder + 32) = (int)handle;
    }

    internal static unsafe NodeTxStorage* ConstructNodeTxStorage(NodeTxStorage* storage, int objectPoolAccess)
    {
        InitializeBuilder(storage, objectPoolAccess);
        NodeTxFrameOrPDU* record = null;
        // The record must be allocated before RegisterPoolObject, which writes its header into it.
        AllocateNodeTxFrames(storage, (uint)sizeof(NodeTxFrameOrPDU), &record);
        RegisterPoolObject(storage, (PoolObject*)record, 5);
        return storage;
    }

    internal static unsafe NodeRxStorage* ConstructNodeRxStorage(NodeRxStorage* storage, int objectPoolAccess)
    {
        InitializeBuilder(storage, objectPoolAccess);
        NodeRxSignal* record = null;
        AllocateNodeRxSignals(storage, (uint)sizeof(NodeRxSignal), &record);
        RegisterPoolObject(storage, (PoolObject*)record, 6);
        return storage;
    }

    internal static unsafe CyclicTimingObject* ConstructCyclicTimingObject(CyclicTimingObject* timingObject, int objectPoolAccess)
    {
        InitializeBuilder(timingObject, objectPoolAccess);
        CyclicTiming* record = null;
        AllocateCyclicTiming(timingObject, (uint)sizeof(CyclicTiming), &record);
        RegisterPoolObject(timingObject, (PoolObject*)record, 29);
        return timingObject;
    }

    internal static unsafe EventControlledTimingBuilder* ConstructEventControlledTimingBuilder(EventControlledTimingBuilder* timingObject, int objectPoolAccess)
    {
        InitializeBuilder(timingObject, objectPoolAccess);
        EventControlledTiming* record = null;
        AllocateEventControlledTiming(timingObject, (uint)sizeof(EventControlledTiming), &record);
        RegisterPoolObject(timingObject, (PoolObject*)record, 26);
        return timingObject;
    }

    internal static unsafe EventControlledTimingBuilder* ConstructEventControlledTimingBuilderForFrame(EventControlledTimingBuilder* timingObject, int objectPoolAccess)
    {
        return ConstructEventControlledTimingBuilder(timingObject, objectPoolAccess);
    }

    internal static unsafe RequestControlledTimingBuilder* ConstructRequestControlledTimingBuilder(RequestControlledTimingBuilder* timingObject, int objectPoolAccess)
    {
        InitializeBuilder(timingObject, objectPoolAccess);
        RequestControlledTiming* record = null;
        AllocateRequestControlledTiming(timingObject, (uint)sizeof(RequestControlledTiming), &record);
        RegisterPoolObject(timingObject, (PoolObject*)record, 27);
        return timingObject;
    }

    internal static unsafe RequestControlledTimingBuilder* ConstructRequestControlledTimingBuilderForFrame(RequestControlledTimingBuilder* timingObject, int objectPoolAccess)
    {
        return ConstructRequestControlledTimingBuilder(timingObject, objectPoolAccess);
    }

    // Builder of a mapped signal group (factory 8).
    internal static unsafe MappedSignalGroupBuilder* ConstructMappedSignalGroupBuilder(MappedSignalGroupBuilder* builder, int objectPoolAccess)
    {
        InitializeBuilder(builder, objectPoolAccess);
        MappedSignalGroup* record = null;
        AllocateMappedSignalGroup(builder, (uint)sizeof(MappedSignalGroup), &record);
        RegisterPoolObject(builder, (PoolObject*)record, 8);
        return builder;
    }

    // Builder of a signal (factory 0).
    internal static unsafe SignalBuilder* ConstructSignalBuilder(SignalBuilder* builder, int objectPoolAccess)
    {
        InitializeBuilder(builder, objectPoolAccess);
        Signal* record = null;
        AllocateSignals(builder, (uint)sizeof(Signal), &record);
        RegisterPoolObject(builder, (PoolObject*)record, 0);
        return builder;
    }

    // ---------------------------------------------------------------- reference lists

    // Appends handle to the PoolObjectRepList at address listAddress inside the builder's record. The entries lie in the
    // builder's buffer behind the record; a list whose entries are not at the end of the buffer is moved there first.
    // The buffer may move, so the list is found again by its offset in the record. Returns the index of the new entry.
    private static unsafe uint AppendPoolObjectRep(void* builder, int listAddress, uint handle)
    {
        // The list is located by its offset from the record start, taken before the buffer can
        // move. The builder keeps the record start at +36 and its byte vector at +12 (begin +16,
        // end +20, capacity end +24).
        uint listOffset = (uint)(listAddress - *(int*)((byte*)builder + 36));
        std.ByteVector* buffer = (std.ByteVector*)((byte*)builder + 12);
        int first = *(int*)((byte*)builder + 16);
        uint used = first == 0 ? 0u : (uint)(*(int*)((byte*)builder + 20) - first);
        PoolObjectRepList* list = (PoolObjectRepList*)(first + (int)listOffset);
        uint count = list->count;
        uint entriesOffset = list->offset;
        // Entries that are already last in the buffer only grow by 4 bytes. Otherwise all count +
        // 1 entries go to the end and the old ones stay behind unused. An empty list is never at
        // the end, so it is placed at the current end.
        bool atEnd = count != 0u && entriesOffset + count * 4u == used;
        // For example, with used 120, a list at 112 with 2 entries ends at 120, so required is
        // 124. The same list at 80 needs 120 + 12 = 132; its entries are copied to 120 and the new
        // one goes to 128.
        uint required = used + (atEnd ? 4u : (count + 1u) * 4u);
        uint capacity = first == 0 ? 0u : (uint)(*(int*)((byte*)builder + 24) - first);
        if (capacity < required)
        {
            // Reserving twice the need keeps repeated appends from reallocating every time.
            ReserveByteVector(buffer, required << 1);
        }
        ResizeByteVector(buffer, required, 0);
        // The record start is refreshed after a possible move, so the old list pointer is stale
        // from here on.
        int record = *(int*)((byte*)builder + 16);
        *(int*)((byte*)builder + 36) = record;
        list = (PoolObjectRepList*)(record + (int)listOffset);
        if (!atEnd)
        {
            if (count != 0u)
            {
                // Source and destination cannot overlap, because the copy goes to used, which is
                // at or past the end of the old entries.
                Buffer.MemoryCopy((void*)(record + (int)entriesOffset), (void*)(record + (int)used), count * 4u, count * 4u);
            }
            list->offset = used;
        }
        *(uint*)(record + (int)list->offset + (int)(count * 4u)) = handle;
        list->count = count + 1u;
        // Returns the index of the new entry, 0 for the first.
        return count;
    }

    internal static unsafe void AddToFrameList(FrameBuilder* builder, int listAddress, uint handle)
    {
        AppendPoolObjectRep(builder, listAddress, handle);
    }

    internal static unsafe void AppendToFrameList(FrameBuilder* builder, int listAddress, uint handle)
    {
        AppendPoolObjectRep(builder, listAddress, handle);
    }

    internal static unsafe void AddToPduList(PduBuilder* builder, int listAddress, uint handle)
    {
        AppendPoolObjectRep(builder, listAddress, handle);
    }

    internal static unsafe void AppendToPduList(PduBuilder* builder, int listAddress, uint handle)
    {
        AppendPoolObjectRep(builder, listAddress, handle);
    }

    internal static unsafe void AddToNodeList(FlexRayNodeStorage* builder, int listAddress, uint handle)
    {
        AppendPoolObjectRep(builder, listAddress, handle);
    }

    internal static unsafe void AddToMappedSignalList(MappedSignalBuilder* builder, int listAddress, uint handle)
    {
        AppendPoolObjectRep(builder, listAddress, handle);
    }

    internal static unsafe uint AppendMappedSignalGroupRep(MappedSignalGroupBuilder* builder, PoolObjectRepList* poolObjectRepList, uint key)
    {
        return AppendPoolObjectRep(builder, (int)poolObjectRepList, key);
    }

    // ---------------------------------------------------------------- builder sizes

    // Number of bytes in the builder's buffer: the record and the entries of its reference lists.
    private static unsafe uint GetBuilderByteCount(void* builder)
    {
        int first = *(int*)((byte*)builder + 16);
        // Returns 0 for a builder whose buffer was never allocated.
        return first == 0 ? 0u : (uint)(*(int*)((byte*)builder + 20) - first);
    }

    internal static unsafe uint GetTimeRangeCount(TimeRangeList* list)
    {
        return GetBuilderByteCount(list);
    }

    internal static unsafe uint GetLinearEncodingByteCount(LinearEncodingStore* store)
    {
        return GetBuilderByteCount(store);
    }

    internal static unsafe uint GetTextualEncodingByteCount(TextualEncodingStore* store)
    {
        return GetBuilderByteCount(store);
    }

    internal static unsafe uint GetObjectBufferByteCount(ObjectBufferBuilder* builder)
    {
        return GetBuilderByteCount(builder);
    }

    internal static unsafe uint GetMappedSignalGroupByteCount(MappedSignalGroupBuilder* builder)
    {
        return GetBuilderByteCount(builder);
    }

    // ---------------------------------------------------------------- master client

    // The master client of the process: +0 the number of managers created as master client (VDBManager(true)),
    // +4 the GCHandle of the NET.VInternalDBManager that holds the configuration and the assert callback.
    private static int s_pMasterClient;

    private static readonly object s_MasterClientLock = new object();

    internal static unsafe int GetMasterClientInstance()
    {
        if (s_pMasterClient == 0)
        {
            // +0 is the master reference count and +4 the GCHandle slot, both starting at zero.
            int* masterClient = (int*)@new(8u);
            masterClient[0] = 0;
            masterClient[1] = 0;
            if (Interlocked.CompareExchange(ref s_pMasterClient, (int)masterClient, 0) != 0)
            {
                delete(masterClient);
            }
        }
        return s_pMasterClient;
    }

    internal static unsafe NET.VInternalDBManager GetMasterClientInterface(int masterClient)
    {
        lock (s_MasterClientLock)
        {
            int* handleSlot = (int*)(masterClient + 4);
            // The manager is created on the first request under the lock, so concurrent callers
            // get one instance.
            if (*handleSlot == 0)
            {
                *handleSlot = (int)GCHandle.ToIntPtr(GCHandle.Alloc(new NET.VInternalDBManager()));
            }
            return (NET.VInternalDBManager)GCHandle.FromIntPtr(new IntPtr(*handleSlot)).Target;
        }
    }

    internal static unsafe void AddMasterClientRef(int masterClient)
    {
        Interlocked.Increment(ref *(int*)masterClient);
    }

    // The last master client releases the internal DB manager (its configuration and assert callback).
    internal static unsafe void ReleaseMasterClientRef(int masterClient)
    {
        if (Interlocked.Decrement(ref *(int*)masterClient) == 0)
        {
            lock (s_MasterClientLock)
            {
                int* handleSlot = (int*)(masterClient + 4);
                // Checked again under the lock, so a reference added after the decrement keeps the
                // manager alive and a slot already cleared is not freed twice.
                if (*(int*)masterClient == 0 && *handleSlot != 0)
                {
                    // The slot is cleared before Dispose, so no caller holding the lock can get
                    // the disposed manager back; the next request creates a new one.
                    GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*handleSlot));
                    *handleSlot = 0;
                    ((NET.VInternalDBManager)handle.Target).Dispose();
                    handle.Free();
                }
            }
        }
    }

    // ---------------------------------------------------------------- manager holder

    private static int s_pManagerHolder;

    internal static unsafe VBusinessObjectManagerHolder* GetManagerHolderInstance()
    {
        if (s_pManagerHolder == 0)
        {
            VBusinessObjectManagerHolder* holder = (VBusinessObjectManagerHolder*)@new((uint)sizeof(VBusinessObjectManagerHolder));
            byte* bytes = (byte*)holder;
            // All fields start at 0, including the unique key counter and the converter cache
            // handle.
            for (int i = 0; i < sizeof(VBusinessObjectManagerHolder); i++)
            {
                bytes[i] = 0;
            }
            // m_Key is set to the holder's own address.
            holder->m_Key = (long)(IntPtr)holder;
            if (Interlocked.CompareExchange(ref s_pManagerHolder, (int)holder, 0) != 0)
            {
                delete(holder);
            }
        }
        return (VBusinessObjectManagerHolder*)s_pManagerHolder;
    }

    internal static unsafe VBusinessObjectManagerHolder* GetManagerHolder()
    {
        return GetManagerHolderInstance();
    }

    // The AUTOSAR converter cache of the process (kept by the holder; created on first use).
    internal static unsafe IAUTOSARConverterCache GetConverterCache(VBusinessObjectManagerHolder* holder)
    {
        if (holder->m_ConverterCacheHandle == 0)
        {
            GCHandle handle = GCHandle.Alloc(CreateConverterCache());
            // Only the first handle is kept; a thread that loses the race frees its own handle.
            if (Interlocked.CompareExchange(ref holder->m_ConverterCacheHandle, (int)GCHandle.ToIntPtr(handle), 0) != 0)
            {
                handle.Free();
            }
        }
        return (IAUTOSARConverterCache)GCHandle.FromIntPtr(new IntPtr(holder->m_ConverterCacheHandle)).Target;
    }

    // ---------------------------------------------------------------- std::map heads (+4 head node, +8 size)

    // Node of the 12-byte maps below: +0 left, +4 parent, +8 right, +12 and +16 the value, +20 color, +21 "is head".
    private const uint MapNodeSize = 24u;

    private static unsafe int BuyMapHead()
    {
        int* head = (int*)@new(MapNodeSize);
        // An empty map's head points to itself for left, parent (root) and right. Byte +21 marks
        // it as the head, which ends every walk.
        head[0] = (int)head;
        head[1] = (int)head;
        head[2] = (int)head;
        head[3] = 0;
        head[4] = 0;
        *((byte*)head + 20) = 1;
        *((byte*)head + 21) = 1;
        return (int)head;
    }

    // Map of the databases of a manager to their reference counts (NET.VDBManagerImpl.m_pMapDatabase2RefCounter).
    internal static unsafe std.NativeRefCounterMap* ConstructRefCounterMap(std.NativeRefCounterMap* map)
    {
        *(int*)((byte*)map + 4) = BuyMapHead();
        *(int*)((byte*)map + 8) = 0;
        // +4 holds the head node and +8 the size 0, making an empty map.
        return map;
    }

    // Frees the nodes below node (and node itself) of a map whose values need no destruction.
    private static unsafe void EraseRefCounterNodes(int node)
    {
        // The child links of leaves point to the head, whose +21 byte is set, so the walk stops
        // there. Right subtrees recurse and left ones loop.
        while (*((byte*)node + 21) == 0)
        {
            EraseRefCounterNodes(*(int*)(node + 8));
            int left = *(int*)node;
            delete((void*)node);
            node = left;
        }
    }

    internal static unsafe void DestroyNativeRefCounterMap(std.NativeRefCounterMap* map)
    {
        int head = *(int*)((byte*)map + 4);
        // The walk starts at the root (head +4). For an empty map that is the head itself, so
        // nothing is freed.
        EraseRefCounterNodes(*(int*)(head + 4));
        delete((void*)head);
        *(int*)((byte*)map + 4) = 0;
        *(int*)((byte*)map + 8) = 0;
    }

    // Constructs the (empty) key/value pair map of a manager.
    internal static unsafe KeyValuePairManager* ConstructKeyValuePairManager(KeyValuePairManager* manager)
    {
        manager->m_pHead = BuyMapHead();
        manager->m_Size = 0u;
        return manager;
    }

    // Frees the nodes below node (and node itself), releasing their key and value CStrings.
    private static unsafe void EraseKeyValuePairNodes(int node)
    {
        while (*((byte*)node + 21) == 0)
        {
            EraseKeyValuePairNodes(*(int*)(node + 8));
            int left = *(int*)node;
            // The value and key CStrings are released before the node is freed, and a zero slot
            // releases nothing.
            ReleaseCString((int*)(node + 16));
            ReleaseCString((int*)(node + 12));
            delete((void*)node);
            node = left;
        }
    }

    internal static unsafe void ReleaseKeyValuePairManager(KeyValuePairManager* manager)
    {
        int head = manager->m_pHead;
        EraseKeyValuePairNodes(*(int*)(head + 4));
        delete((void*)head);
        manager->m_pHead = 0;
        manager->m_Size = 0u;
    }

    // ---------------------------------------------------------------- file identities and open infos

    // CString destructor: releases the CStringData that lies 16 bytes before the characters (none in a zeroed slot).
    private static unsafe void ReleaseCString(int* text)
    {
        int characters = *text;
        if (characters != 0)
        {
            ReleaseStringData((CStringData*)(characters - 16));
        }
    }

    // Two identities denote the same database (in possibly different versions) if they name the same file, network and
    // language code with the same options; the file size and time tell the versions apart (VDBManagerImpl.FilterNewDatabaseVersions).
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsSameFileIdent(FileIdentStructure_t* ident1, FileIdentStructure_t* ident2)
    {
        // File size and time are not compared, so two versions of the same file match here.
        return IsStringEqual((CStringHandle*)&ident1->m_strDatabaseFile, (CStringHandle*)&ident2->m_strDatabaseFile)
            && IsStringEqual((CStringHandle*)&ident1->m_strNetworkName, (CStringHandle*)&ident2->m_strNetworkName)
            && IsStringEqual((CStringHandle*)&ident1->m_strLanguageCode, (CStringHandle*)&ident2->m_strLanguageCode)
            && ident1->m_bDoNormalization == ident2->m_bDoNormalization
            && ident1->m_bIsConvertedLinDBC == ident2->m_bIsConvertedLinDBC
            && ident1->m_bLDFEditorMode == ident2->m_bLDFEditorMode;
    }

    internal static unsafe void DestroyFileIdentStructure(FileIdentStructure_t* ident)
    {
        ReleaseCString(&ident->m_strLanguageCode);
        ReleaseCString(&ident->m_strNetworkName);
        ReleaseCString(&ident->m_strDatabaseFile);
    }

    internal static unsafe void DestroyFileIdentStrings(FileIdentStructure_t* ident)
    {
        DestroyFileIdentStructure(ident);
    }

    internal static unsafe void DestroyDatabaseOpenInfosPool(DatabaseOpenInfos_PoolLevel* infos)
    {
        ReleaseCString(&infos->m_strLanguageCode);
        ReleaseCString(&infos->m_strNetworkName);
        ReleaseCString(&infos->m_strDatabaseFile);
    }

    internal static unsafe void DestroyPoolLevelInfos(DatabaseOpenInfos_PoolLevel* infos)
    {
        DestroyDatabaseOpenInfosPool(infos);
    }

    // ---------------------------------------------------------------- XPath helper, BLOB length, FIBEX channels

    // The XPath helper (+4 the GCHandle of a NET.XPathQueryHelper) on the XML file in a database BLOB (Module1.CreateDatabaseBLOB).
    internal static unsafe ComBridge.XPathQueryHelper* ConstructXPathQueryHelper(ComBridge.XPathQueryHelper* helper, void* databaseBLOB, uint blobLength)
    {
        // The BLOB is copied into a managed array, so blobLength must fit in an int.
        byte[] blob = new byte[blobLength];
        Marshal.Copy((IntPtr)databaseBLOB, blob, 0, (int)blobLength);
        string databaseFile = null, networkName = null;
        byte[] xml = null;
        // Only the XML part goes to the helper. The GCHandle stored at +4 (+0 is zeroed) keeps the
        // helper alive until that handle is freed.
        ReadDatabaseBLOB(blob, ref databaseFile, ref networkName, ref xml);
        *(int*)helper = 0;
        *(int*)((byte*)helper + 4) = (int)GCHandle.ToIntPtr(GCHandle.Alloc(new NET.XPathQueryHelper(xml)));
        return helper;
    }

    // The length of the database's BLOB (0 if it has none).
    internal static unsafe uint GetSerializationByteLength(VBusinessObjectManager* manager)
    {
        byte[] blob = GetDatabaseBLOB(manager);
        return blob == null ? 0u : (uint)blob.Length;
    }

    internal static unsafe void ProcessChannels(FIBEXReader* reader, int channel)
    {
        GetScheduleReader(&reader->m_ScheduleReader).ReadChannel(channel);
    }
}
