using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using ATL;
using DataManagement;
using InternalStorage;

// The native side of the open pipeline (NET.VDBManagerImpl.OpenDatabase): the business object manager of an opened
// database with its object pool and NET lookup, the record builders and pool strings through which the readers write
// the records, the parse errors, the holder's list of shareable databases and the managers' reference counts.
// 32-bit layouts: pointers and GCHandles are kept in int.
internal partial class Module1
{
    // ---------------------------------------------------------------- CStrings

    // A new CString (reference count 1) holding the bytes; returns the pointer to its characters (CStringData + 16).
    internal static unsafe int AllocateCString(byte[] bytes)
    {
        CStringData* data = AllocateStringData(bytes.Length);
        // A failed allocation is thrown as an ATL exception, so nothing below runs with a null
        // header.
        if (data == null)
        {
            AtlThrow(-2147024882);
        }
        data->pStringMgr = 0;
        data->nDataLength = bytes.Length;
        byte* characters = (byte*)(data + 1);
        for (int i = 0; i < bytes.Length; i++)
        {
            characters[i] = bytes[i];
        }
        // The terminating zero lies just past the data: for 5 bytes it is characters[5].
        characters[bytes.Length] = 0;
        // Callers keep the characters pointer; the header is reached at −16
        // (ShareOrCopyStringData, ReleaseStringData).
        return (int)characters;
    }

    // The ISO-8859-1 encoding: the readers read the files as Latin-1 text so that each char is one byte of the file, and
    // write the strings back byte for byte; the NET objects convert them with the database's encoding
    // (IDatabaseEnvironmentNET.GetEncodingForStringConversion).
    internal static readonly Encoding s_FileBytesEncoding = Encoding.GetEncoding("iso-8859-1");

    // A CString of the pool of the factory (a record's string field): released with the pool.
    internal static unsafe int CreatePoolString(VBusinessObjectFactory* factory, byte[] bytes)
    {
        VBusinessObjectManager* manager = GetManagerOfObjectPool(factory->m_pObjectPoolAccess);
        // The string is created before the array grows; the pool owns this reference until the
        // manager is destroyed.
        int characters = AllocateCString(bytes);
        if (manager->m_PoolStringCount >= manager->m_PoolStringCapacity)
        {
            // Growth starts at 64 entries and then doubles (64, 128, 256…), so appending stays
            // cheap; each entry is a 4-byte pointer.
            uint capacity = manager->m_PoolStringCapacity < 64u ? 64u : manager->m_PoolStringCapacity << 1;
            int* strings = (int*)@new(capacity * 4u);
            if (manager->m_pPoolStrings != 0)
            {
                // Only the entries below the count are copied; the new tail stays unset, and
                // nothing reads it because reads stop at m_PoolStringCount.
                Buffer.MemoryCopy((void*)manager->m_pPoolStrings, strings, capacity * 4u, manager->m_PoolStringCount * 4u);
                delete((void*)manager->m_pPoolStrings);
            }
            manager->m_pPoolStrings = (int)strings;
            manager->m_PoolStringCapacity = capacity;
        }
        ((int*)manager->m_pPoolStrings)[manager->m_PoolStringCount] = characters;
        // The count grows only after the slot is written, so DestroyBusinessObjectManager never
        // releases an unset entry.
        manager->m_PoolStringCount++;
        return characters;
    }

    // A pool CString of text read as Latin-1 (one char per byte of the file).
    internal static unsafe int CreatePoolString(VBusinessObjectFactory* factory, string text)
    {
        // Latin-1 turns each char read from the file back into its original byte.
        return CreatePoolString(factory, s_FileBytesEncoding.GetBytes(text));
    }

    // ---------------------------------------------------------------- record builders

    // Creates the builder of a new record of recordSize bytes (zeroed) and type factoryIndex in the factory's object pool: the
    // record gets its PoolObject header (factoryIndex, a new unique key, its handle) and the next handle of the pool.
    internal static unsafe RecordBuilder* CreateRecordBuilder(VBusinessObjectFactory* factory, uint recordSize, int factoryIndex)
    {
        RecordBuilder* builder = (RecordBuilder*)AllocateFromPool(CreateFastBuilderPool(), 52u);
        InitializeBuilder(builder, factory->m_pObjectPoolAccess);
        std.ByteVector* buffer = (std.ByteVector*)((byte*)builder + 12);
        ReserveByteVector(buffer, recordSize);
        // Reserve then resize gives recordSize bytes, all 0, before the header is written.
        ResizeByteVector(buffer, recordSize, 0);
        // The record begins at the start of the zero-filled buffer, so its PoolObject header comes
        // first.
        builder->m_pPoolObjectStruct = builder->m_BufferFirst;
        RegisterPoolObject(builder, (PoolObject*)builder->m_pPoolObjectStruct, factoryIndex);
        return builder;
    }

    // The builder's record. The record moves when one of its lists grows (AddToRecordList): take it again afterwards.
    internal static unsafe void* GetRecord(RecordBuilder* builder)
    {
        return (void*)builder->m_pPoolObjectStruct;
    }

    // The handle by which other records refer to the builder's record.
    internal static unsafe uint GetRecordHandle(RecordBuilder* builder)
    {
        return builder->m_Rep.handle;
    }

    // Appends a handle to a PoolObjectRepList of the builder's record (list: its address in the current record).
    internal static unsafe void AddToRecordList(RecordBuilder* builder, PoolObjectRepList* list, uint handle)
    {
        AppendPoolObjectRep(builder, (int)list, handle);
    }

    // The entries of a PoolObjectRepList of a record (the handles lie in the record's buffer at list->offset).
    internal static unsafe uint* GetPoolObjectRepListEntries(PoolObject* record, PoolObjectRepList* list)
    {
        return (uint*)((byte*)record + list->offset);
    }

    // ---------------------------------------------------------------- open infos and file identity

    // The open infos of a network (the INetworkInfo settings; the strings in the database's encoding).
    internal static unsafe DatabaseOpenInfos_InterfaceLevel* CreateDatabaseOpenInfos(byte[] databaseFile, byte[] networkName, byte[] languageCode, [MarshalAs(UnmanagedType.U1)] bool doNormalization, [MarshalAs(UnmanagedType.U1)] bool ldfEditorMode, Vector.COMdbLib.UpdateBitPositionCalculationConfiguration calculateUpdateBit, Vector.COMdbLib.LINChannelPostfixConfiguration useLINChannelPostfix, DatabaseOpenInfos_InterfaceLevel._EncodingForNETStringConversions encodingForNETStringConversions)
    {
        DatabaseOpenInfos_InterfaceLevel* openInfos = (DatabaseOpenInfos_InterfaceLevel*)@new((uint)sizeof(DatabaseOpenInfos_InterfaceLevel));
        openInfos->m_PoolLevel.m_strDatabaseFile = AllocateCString(databaseFile);
        openInfos->m_PoolLevel.m_strNetworkName = AllocateCString(networkName);
        openInfos->m_PoolLevel.m_strLanguageCode = AllocateCString(languageCode);
        openInfos->m_PoolLevel.m_bDoNormalization = (byte)(doNormalization ? 1 : 0);
        // These open infos never describe a converted LIN DBC.
        openInfos->m_PoolLevel.m_bIsConvertedLinDBC = 0;
        openInfos->m_PoolLevel.m_bLDFEditorMode = (byte)(ldfEditorMode ? 1 : 0);
        openInfos->m_CalculateUpdateBit = calculateUpdateBit;
        openInfos->m_UseLINChannelPostfix = useLINChannelPostfix;
        openInfos->m_EncodingForNETStringConversions = encodingForNETStringConversions;
        *(int*)((byte*)openInfos + 28) = 0;
        return openInfos;
    }

    // The identity of the file of the open infos: their strings (shared) and flags, the file's size and time (FILETIME).
    internal static unsafe FileIdentStructure_t* CreateFileIdentStructure(DatabaseOpenInfos_InterfaceLevel* openInfos, uint fileSize, long fileTime)
    {
        FileIdentStructure_t* ident = (FileIdentStructure_t*)@new((uint)sizeof(FileIdentStructure_t));
        // The string data is shared or copied from the header (characters − 16), and + 1 steps
        // past the 16-byte header back to the characters.
        ident->m_strDatabaseFile = (int)(ShareOrCopyStringData((CStringData*)(openInfos->m_PoolLevel.m_strDatabaseFile - 16)) + 1);
        ident->m_strNetworkName = (int)(ShareOrCopyStringData((CStringData*)(openInfos->m_PoolLevel.m_strNetworkName - 16)) + 1);
        ident->m_strLanguageCode = (int)(ShareOrCopyStringData((CStringData*)(openInfos->m_PoolLevel.m_strLanguageCode - 16)) + 1);
        ident->m_FileSize = fileSize;
        // The 64-bit FILETIME is split into halves: 0x0000000100000002 gives low 2 and high 1.
        ident->m_FileTimeLow = (uint)fileTime;
        ident->m_FileTimeHigh = (uint)(fileTime >> 32);
        ident->m_bDoNormalization = openInfos->m_PoolLevel.m_bDoNormalization;
        ident->m_bIsConvertedLinDBC = openInfos->m_PoolLevel.m_bIsConvertedLinDBC;
        ident->m_bLDFEditorMode = openInfos->m_PoolLevel.m_bLDFEditorMode;
        return ident;
    }

    // ---------------------------------------------------------------- business object manager of an opened database

    // The manager whose object pool is objectPoolAccess (IObjectPoolAccess is embedded at +4).
    internal static unsafe VBusinessObjectManager* GetManagerOfObjectPool(int objectPoolAccess)
    {
        // The inverse of InitializeBusinessObjectFactory, which stores &m_ObjectPool; valid only
        // for pointers obtained that way.
        return (VBusinessObjectManager*)(objectPoolAccess - 4);
    }

    // A new, empty manager for the file identity ident (copied): its object pool (handle 0 unused), its NET lookup (+84:
    // +4 the List<ICOMdbLibObject> indexed by handle, its entry 0 null; +8 the late-init list) and its parse errors.
    internal static unsafe VBusinessObjectManager* CreateBusinessObjectManager(FileIdentStructure_t* ident)
    {
        VBusinessObjectManager* manager = (VBusinessObjectManager*)@new((uint)sizeof(VBusinessObjectManager));
        byte* bytes = (byte*)manager;
        // Zeroing starts every count, capacity, pointer and the reference count at 0; the null
        // checks in DestroyBusinessObjectManager rely on this.
        for (int i = 0; i < sizeof(VBusinessObjectManager); i++)
        {
            bytes[i] = 0;
        }
        CopyConstructNativeValue((std.NativeValue*)&manager->m_FileIdent, (std.NativeValue*)ident);
        List<Vector.COMdbLib.ICOMdbLibObject> objects = new List<Vector.COMdbLib.ICOMdbLibObject>();
        // Entry 0 is a placeholder so that handle n is index n of the list; handle 0 belongs to no
        // record.
        objects.Add(null);
        manager->m_BusinessObjectLookupNET.m_ObjectListHandle = (int)GCHandle.ToIntPtr(GCHandle.Alloc(objects));
        manager->m_BusinessObjectLookupNET.m_LateInitListHandle = (int)GCHandle.ToIntPtr(GCHandle.Alloc(new List<IBusinessObjectLateInitNET>()));
        manager->m_pParseErrorManager = (int)CreateParseErrorManager();
        return manager;
    }

    // Frees the manager: its records and builders, the pool strings, the NET lookup lists, the parse errors, the identity.
    internal static unsafe void DestroyBusinessObjectManager(VBusinessObjectManager* manager)
    {
        int* builders = (int*)manager->m_ObjectPool.m_pBuilders;
        // Starts at 1 because handle 0 has no builder.
        for (uint handle = 1u; handle < manager->m_ObjectPool.m_BuilderCount; handle++)
        {
            int builder = builders[handle];
            // The builder's record buffer (builder +16) is freed before the builder that points to
            // it.
            int buffer = *(int*)(builder + 16);
            if (buffer != 0)
            {
                delete((void*)buffer);
            }
            delete((void*)builder);
        }
        if (builders != null)
        {
            delete(builders);
        }
        int* strings = (int*)manager->m_pPoolStrings;
        for (uint i = 0u; i < manager->m_PoolStringCount; i++)
        {
            // strings[i] points to characters; the header is 16 bytes before them. Releasing drops
            // the pool's reference taken in AllocateCString.
            ReleaseStringData((CStringData*)(strings[i] - 16));
        }
        if (strings != null)
        {
            delete(strings);
        }
        // Freeing the handles lets the GC collect the lists; neither GetNETObjectList nor the
        // late-init list may be used afterwards.
        GCHandle.FromIntPtr(new IntPtr(manager->m_BusinessObjectLookupNET.m_ObjectListHandle)).Free();
        GCHandle.FromIntPtr(new IntPtr(manager->m_BusinessObjectLookupNET.m_LateInitListHandle)).Free();
        DestroyParseErrorManager((FileReaders.IParseErrorManager*)manager->m_pParseErrorManager);
        // The identity is embedded in the manager, so it must be destroyed before the manager's
        // memory is deleted.
        DestroyFileIdentStructure(&manager->m_FileIdent);
        delete(manager);
    }

    // The factory through which the readers create the records of the manager's pool (+8 the object pool).
    internal static unsafe VBusinessObjectFactory* InitializeBusinessObjectFactory(VBusinessObjectFactory* factory, VBusinessObjectManager* manager)
    {
        factory->m_vftable = 0;
        // The readers reach the pool through this address; GetManagerOfObjectPool maps it back to
        // the manager.
        factory->m_pObjectPoolAccess = (int)&manager->m_ObjectPool;
        return factory;
    }

    // The NET objects of the manager's records, indexed by handle (VBusinessObjectLookupNET +4).
    internal static unsafe List<Vector.COMdbLib.ICOMdbLibObject> GetNETObjectList(VBusinessObjectManager* manager)
    {
        return (List<Vector.COMdbLib.ICOMdbLibObject>)GCHandle.FromIntPtr(new IntPtr(manager->m_BusinessObjectLookupNET.m_ObjectListHandle)).Target;
    }

    // The record of a handle of the manager's pool (the record of the builder registered under it).
    internal static unsafe PoolObject* GetPoolRecord(VBusinessObjectManager* manager, uint handle)
    {
        // Nothing checks the handle: it must be one the pool registered, below m_BuilderCount.
        int builder = ((int*)manager->m_ObjectPool.m_pBuilders)[handle];
        return (PoolObject*)(*(int*)(builder + 36));
    }

    // ---------------------------------------------------------------- parse errors

    // IParseErrorManager: +0 the GCHandle of the FileReaders.ParseErrorList.
    internal static unsafe FileReaders.IParseErrorManager* CreateParseErrorManager()
    {
        int* errorManager = (int*)@new(4u);
        *errorManager = (int)GCHandle.ToIntPtr(GCHandle.Alloc(new FileReaders.ParseErrorList()));
        return (FileReaders.IParseErrorManager*)errorManager;
    }

    internal static unsafe FileReaders.ParseErrorList GetParseErrorList(FileReaders.IParseErrorManager* errorManager)
    {
        return (FileReaders.ParseErrorList)GCHandle.FromIntPtr(new IntPtr(*(int*)errorManager)).Target;
    }

    // Adds an error of a line of the file (line 0: the file as a whole).
    internal static unsafe void AddParseError(FileReaders.IParseErrorManager* errorManager, int line, string message)
    {
        GetParseErrorList(errorManager).AddError(line, message);
    }

    internal static unsafe void DestroyParseErrorManager(FileReaders.IParseErrorManager* errorManager)
    {
        GCHandle.FromIntPtr(new IntPtr(*(int*)errorManager)).Free();
        delete(errorManager);
    }

    // ---------------------------------------------------------------- shared databases (manager holder)

    private static readonly object s_OpenedManagersLock = new object();

    // Lock under which a VDBManagerImpl looks for a database to share and takes its reference.
    internal static object GetOpenedManagersLock()
    {
        return s_OpenedManagersLock;
    }

    // The managers of the opened databases that can be shared (a snapshot).
    internal static unsafe List<IntPtr> GetOpenedBusinessObjectManagers()
    {
        VBusinessObjectManagerHolder* holder = GetManagerHolderInstance();
        List<IntPtr> managers = new List<IntPtr>();
        lock (s_OpenedManagersLock)
        {
            // The pointers are copied under the lock so callers can walk them while other threads
            // register or unregister; a manager in the snapshot can be unregistered after the lock
            // is left.
            for (uint i = 0u; i < holder->m_OpenedManagerCount; i++)
            {
                managers.Add(new IntPtr(((int*)holder->m_pOpenedManagers)[i]));
            }
        }
        return managers;
    }

    internal static unsafe void RegisterOpenedBusinessObjectManager(VBusinessObjectManager* manager)
    {
        VBusinessObjectManagerHolder* holder = GetManagerHolderInstance();
        lock (s_OpenedManagersLock)
        {
            if (holder->m_OpenedManagerCount >= holder->m_OpenedManagerCapacity)
            {
                // Growth starts at 8 entries and then doubles.
                uint capacity = holder->m_OpenedManagerCapacity < 8u ? 8u : holder->m_OpenedManagerCapacity << 1;
                int* managers = (int*)@new(capacity * 4u);
                if (holder->m_pOpenedManagers != 0)
                {
                    Buffer.MemoryCopy((void*)holder->m_pOpenedManagers, managers, capacity * 4u, holder->m_OpenedManagerCount * 4u);
                    delete((void*)holder->m_pOpenedManagers);
                }
                holder->m_pOpenedManagers = (int)managers;
                holder->m_OpenedManagerCapacity = capacity;
            }
            ((int*)holder->m_pOpenedManagers)[holder->m_OpenedManagerCount] = (int)manager;
            holder->m_OpenedManagerCount++;
        }
    }

    internal static unsafe void UnregisterOpenedBusinessObjectManager(VBusinessObjectManager* manager)
    {
        VBusinessObjectManagerHolder* holder = GetManagerHolderInstance();
        lock (s_OpenedManagersLock)
        {
            int* managers = (int*)holder->m_pOpenedManagers;
            for (uint i = 0u; i < holder->m_OpenedManagerCount; i++)
            {
                if (managers[i] == (int)manager)
                {
                    // Swap-remove: the last entry moves into the freed slot, so the order is not
                    // kept. With 3 entries, removing index 0 moves index 2 to index 0. A manager
                    // that is not registered leaves the list unchanged.
                    holder->m_OpenedManagerCount--;
                    managers[i] = managers[holder->m_OpenedManagerCount];
                    return;
                }
            }
        }
    }

    // A VDBManagerImpl takes (and gives back) the database of a manager: returns the number of VDBManagerImpl holding it.
    internal static unsafe int AddBusinessObjectManagerRef(VBusinessObjectManager* manager)
    {
        // Interlocked because several VDBManagerImpl can share one manager from different threads;
        // the first reference returns 1.
        return Interlocked.Increment(ref manager->m_RefCount);
    }

    internal static unsafe int ReleaseBusinessObjectManagerRef(VBusinessObjectManager* manager)
    {
        return Interlocked.Decrement(ref manager->m_RefCount);
    }

    // ---------------------------------------------------------------- reference counts of a VDBManagerImpl's databases

    // NativeRefCounterMap (a std::map, +4 head, +8 size; node +0 left, +4 parent, +8 right, +12 the database's
    // VBusinessObjectManager*, +16 the count, +21 "is head"): how often a VDBManagerImpl opened each of its databases.

    private static unsafe bool IsMapHead(int node)
    {
        return *((byte*)node + 21) != 0;
    }

    private static unsafe int FindRefCounterNode(std.NativeRefCounterMap* map, int key)
    {
        // The head's +4 link is the root; in an empty map it is the head itself, so the loop ends
        // at once and 0 (not found) is returned.
        int head = *(int*)((byte*)map + 4);
        int node = *(int*)(head + 4);
        while (!IsMapHead(node))
        {
            int nodeKey = *(int*)(node + 12);
            // Keys are compared as unsigned pointers, the same order AddDatabaseRef uses to
            // insert, so a search follows the path the insertion took.
            if ((uint)key < (uint)nodeKey)
            {
                node = *(int*)node;
            }
            else if ((uint)key > (uint)nodeKey)
            {
                node = *(int*)(node + 8);
            }
            else
            {
                return node;
            }
        }
        return 0;
    }

    // The count of the database of manager (0: not opened by this VDBManagerImpl).
    internal static unsafe uint GetDatabaseRefCount(std.NativeRefCounterMap* map, VBusinessObjectManager* manager)
    {
        int node = FindRefCounterNode(map, (int)manager);
        return node == 0 ? 0u : *(uint*)(node + 16);
    }

    // Counts one more opening of the database of manager; returns the new count.
    internal static unsafe uint AddDatabaseRef(std.NativeRefCounterMap* map, VBusinessObjectManager* manager)
    {
        int node = FindRefCounterNode(map, (int)manager);
        if (node != 0)
        {
            // An existing entry only gains a count; no node is added.
            return ++*(uint*)(node + 16);
        }
        int head = *(int*)((byte*)map + 4);
        int parent = head;
        int* link = (int*)(head + 4);
        while (!IsMapHead(*link))
        {
            parent = *link;
            // Descends to the empty link where the key belongs; an equal key never gets here
            // because it was found and counted above.
            link = (uint)(int)manager < (uint)*(int*)(parent + 12) ? (int*)parent : (int*)(parent + 8);
        }
        node = (int)@new(MapNodeSize);
        *(int*)node = head;
        *(int*)(node + 4) = parent;
        *(int*)(node + 8) = head;
        *(int*)(node + 12) = (int)manager;
        *(uint*)(node + 16) = 1u;
        *((byte*)node + 20) = 0;
        *((byte*)node + 21) = 0;
        *link = node;
        *(int*)((byte*)map + 8) += 1;
        return 1u;
    }

    // Puts child in the place of node below node's parent.
    private static unsafe void ReplaceMapNode(int head, int node, int child)
    {
        int parent = *(int*)(node + 4);
        // A parent equal to the head means node was the root, so the head's root link is replaced.
        if (parent == head)
        {
            *(int*)(head + 4) = child;
        }
        else if (*(int*)parent == node)
        {
            *(int*)parent = child;
        }
        else
        {
            *(int*)(parent + 8) = child;
        }
        // An empty child (the head) gets no parent link: the head's own +4 is the root and must
        // not be overwritten.
        if (!IsMapHead(child))
        {
            *(int*)(child + 4) = parent;
        }
    }

    // Counts one closing of the database of manager; returns the remaining count (at 0 the entry is removed).
    internal static unsafe uint ReleaseDatabaseRef(std.NativeRefCounterMap* map, VBusinessObjectManager* manager)
    {
        int node = FindRefCounterNode(map, (int)manager);
        // A database this VDBManagerImpl never opened gives 0 and leaves the map unchanged.
        if (node == 0)
        {
            return 0u;
        }
        uint count = --*(uint*)(node + 16);
        if (count != 0u)
        {
            return count;
        }
        int head = *(int*)((byte*)map + 4);
        int left = *(int*)node;
        int right = *(int*)(node + 8);
        if (IsMapHead(left))
        {
            ReplaceMapNode(head, node, right);
        }
        else if (IsMapHead(right))
        {
            ReplaceMapNode(head, node, left);
        }
        else
        {
            // With two children the node's place goes to its in-order successor, the leftmost node
            // of its right subtree (its left link is the head).
            int successor = right;
            while (!IsMapHead(*(int*)successor))
            {
                successor = *(int*)successor;
            }
            // When the successor is deeper than node's right child, it is first unlinked with its
            // right subtree moving up into its place, and it then takes over node's right subtree.
            if (*(int*)(successor + 4) != node)
            {
                ReplaceMapNode(head, successor, *(int*)(successor + 8));
                *(int*)(successor + 8) = right;
                *(int*)(right + 4) = successor;
            }
            // The successor then takes node's place below node's parent and adopts node's left
            // subtree, so the key order of the remaining nodes is kept.
            ReplaceMapNode(head, node, successor);
            *(int*)successor = left;
            *(int*)(left + 4) = successor;
        }
        // The node is freed only after it is unlinked; the map's size at +8 drops by one.
        delete((void*)node);
        *(int*)((byte*)map + 8) -= 1;
        return 0u;
    }
}
