/*
 * Low-level helpers that work on native structures by fixed byte offsets: growable byte, element
 * and uint arrays, string references with a 16-byte header, red-black tree nodes for file and node
 * identifiers, GC handle holders, and destroy helpers that optionally free memory. Pointers are
 * stored and read as 32-bit ints, so every offset assumes 4-byte pointers. Managed routines sit
 * alongside them: database conversion, packing and unpacking of a database BLOB, signal bit layout
 * and raw/physical scaling, LIN identifier parity, and LIN frame and node lookups. Conversion runs
 * ConvertWithCache → RunVecConvExecutable → CreateTempConversionFile, and a result is stored in
 * the cache only after a successful run.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using System.IO;
using System.Threading;
using Vector.COMdbLib;
using ATL;
using std;
using NET.SignalProcessing;

internal partial class Module1 {
    /// <summary>
    /// Grows the byte array embedded at buffer+12 by additionalSpace bytes and hands back the start
    /// of its data. The array keeps first/last/end pointers at +4/+8/+12, so size is last-first and
    /// capacity is end-first, both 0 when first is null. When growing is needed it reserves twice
    /// the required size to keep repeated appends cheap. Example: size 24, additional 8, capacity
    /// 30 gives a required size of 32 and a reserve of 64.
    /// </summary>
    internal static unsafe void ReserveTimestampSpace(TimestampBuffer* buffer, uint additionalSpace, InternalStorage.FlexRay.XCPDAQTimestamp** pPoolObjectStruct) {
      ByteVector* bytes = (ByteVector*)((nint)buffer + 12);
      uint first = (uint)(*(int*)((nint)bytes + 4));
      uint requiredSize = ((first == 0u) ? 0u : (uint)(*(int*)((nint)bytes + 8) - (int)first)) + additionalSpace;
      uint capacity = (first == 0u) ? 0u : (uint)(*(int*)((nint)bytes + 12) - (int)first);
      if (capacity < requiredSize)
      {
        ReserveBytes(bytes, requiredSize << 1);
      }
      // The new bytes are zero-filled. The data pointer is read only after this step, because
      // reserving may have moved the storage.
      ResizeBytes(bytes, requiredSize, 0);
      // buffer+16 is the first pointer of the array (12 + 4). It is mirrored into buffer+36 and
      // into the caller's out parameter.
      int data = *(int*)((nint)buffer + 16);
      *(int*)((nint)buffer + 36) = data;
      *(int*)pPoolObjectStruct = data;
    }
    /// <summary>
    /// Same steps as ReserveTimestampSpace, on a sub-frame buffer with the same layout. The out
    /// parameter receives the data start after any reallocation.
    /// </summary>
    internal static unsafe void ReserveSubFrameSpace(SubFrameBuffer* buffer, uint additionalSpace, InternalStorage.FlexRay.XCPSubFrameExtension** pPoolObjectStruct) {
      ByteVector* bytes = (ByteVector*)((nint)buffer + 12);
      uint first = (uint)(*(int*)((nint)bytes + 4));
      uint requiredSize = ((first == 0u) ? 0u : (uint)(*(int*)((nint)bytes + 8) - (int)first)) + additionalSpace;
      uint capacity = (first == 0u) ? 0u : (uint)(*(int*)((nint)bytes + 12) - (int)first);
      if (capacity < requiredSize)
      {
        ReserveBytes(bytes, requiredSize << 1);
      }
      ResizeBytes(bytes, requiredSize, 0);
      int data = *(int*)((nint)buffer + 16);
      *(int*)((nint)buffer + 36) = data;
      *(int*)pPoolObjectStruct = data;
    }
    /// <summary>
    /// Counts 8-byte elements between the pointers at +12 and +16, with &gt;&gt;3 dividing the byte
    /// distance by 8. A null first pointer means an empty array and yields 0. Example: a distance
    /// of 40 bytes gives 5.
    /// </summary>
    internal static unsafe uint GetScannedByteCount(FileReaders.FileScanner* scanner) {
      uint first = (uint)(*(int*)((nint)scanner + 12));
      int count;
      if (first == 0u)
        count = 0;
      else
        count = (*(int*)((nint)scanner + 16) - (int)first) >> 3;
      return (uint)count;
    }
    /// <summary>
    /// Copies a two-slot string reference: the first int is copied raw, and the text is
    /// deep-copied. The text pointer points 16 bytes past its string header, so the header is found
    /// at pointer-16, cloned, and the clone's text pointer (header+16) is stored in the target. The
    /// source and target then own separate string data.
    /// </summary>
    [SpecialName()]
    internal static unsafe StringRef* CopyStringRef(StringRef* target, StringRef* source) {
      *(int*)target = *(int*)source;
      ATL.CStringData* data;
      CStringHandle* text = (CStringHandle*)((nint)target + 4);
      data = CloneStringData((ATL.CStringData*)(*(int*)((nint)source + 4) - 16));
      *(int*)text = (int)((nint)data + 16);
      return target;
    }
    /// <summary>
    /// The XML file kind is the int stored at scanner+4.
    /// </summary>
    internal static unsafe FileReaders.FileScanner._InternalXMLFileType GetXmlFileKind(FileReaders.FileScanner* scanner) {
      return (FileReaders.FileScanner._InternalXMLFileType)(*(int*)((nint)scanner + 4));
    }
    /// <summary>
    /// Counts 8-byte elements between the list's pointers at +4 and +8. An unallocated list (null
    /// first) yields 0.
    /// </summary>
    internal static unsafe uint GetElementCount(ElementList* list) {
      uint first = (uint)(*(int*)((nint)list + 4));
      int count;
      if (first == 0u)
        count = 0;
      else
        count = (*(int*)((nint)list + 8) - (int)first) >> 3;
      return (uint)count;
    }
    /// <summary>
    /// Forwards the range [_First, _Last) to DestroyElementRange, with the list reinterpreted as
    /// the allocator record it needs.
    /// </summary>
    internal static unsafe void InsertElementRange(ElementList* list, StringRef* _First, StringRef* _Last) {
      DestroyElementRange(_First, _Last, unchecked((NativeRecord*)list), default(std._Nonscalar_ptr_iterator_tag));
    }
    /// <summary>
    /// count is ignored: the block is released with a single delete, whatever its element count.
    /// </summary>
    internal static unsafe void DeallocateElement(NativeRecord* allocator, StringRef* _Ptr, uint count) {
      delete(_Ptr);
    }
    /// <summary>
    /// Copies 8-byte elements front to back and returns the end of the written range. Going front
    /// to back keeps overlapping ranges correct when _Dest is before _First. Each element's first
    /// int is copied raw, and its second half goes through AssignElementDescriptor, so it is
    /// assigned rather than bit-copied.
    /// </summary>
    internal static unsafe StringRef* CopyRangeForward(StringRef* _First, StringRef* _Last, StringRef* _Dest) {
      StringRef* target = _Dest;
      StringRef* source = _First;
      if (_First != _Last) {
        // Because distance is the fixed offset from destination to source, target + distance
        // always addresses the current source element.
        int distance = (int)((nint)_First - (nint)_Dest);
        do {
          *(int*)target = *(int*)source;
          AssignElementDescriptor((ElementDescriptor*)((nint)target + 4), (ElementDescriptor*)((nint)target + distance + 4));
          target = (StringRef*)((nint)target + 8);
          source = (StringRef*)((nint)source + 8);
        }
        while (source != _Last);
      }
      return target;
    }
    /// <summary>
    /// Copies 8-byte elements back to front so that the range lands ending at _Dest, and returns
    /// the first written element. Working backwards keeps overlapping ranges correct when the
    /// destination lies after the source. An empty range returns _Dest unchanged.
    /// </summary>
    internal static unsafe StringRef* CopyRangeBackward(StringRef* _First, StringRef* _Last, StringRef* _Dest) {
      StringRef* target = _Dest;
      StringRef* source = _Last;
      if (_First != _Last) {
        int distance = (int)((nint)_Last - (nint)_Dest);
        do {
          source = (StringRef*)((nint)source - 8);
          target = (StringRef*)((nint)target - 8);
          *(int*)target = *(int*)source;
          AssignElementDescriptor((ElementDescriptor*)((nint)target + 4), (ElementDescriptor*)((nint)target + distance + 4));
        }
        while (source != _First);
      }
      return target;
    }
    /// <summary>
    /// Runs the AUTOSAR conversion on the mock embedded at reader+16. Any exception is turned into
    /// false, so callers only ever see a bool.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool TryConvertToAutosar(FileReaders.AUTOSAR.AUTOSARReader* reader, CStringHandle* dbFile, CStringHandle* strNetworkName, [MarshalAs(UnmanagedType.U1)] bool bDoNormalization, CStringHandle* strLanguageCode) {
      bool converted;
      try {
        converted = ConvertAutosarDatabase((FileReaders.AUTOSAR.AUTOSARReaderMock*)((nint)reader + 16), dbFile, strNetworkName, bDoNormalization, strLanguageCode);
      }
      catch (Exception) {
        converted = false;
      }
      return converted;
    }
    /// <summary>
    /// Stores the parse error manager in the mock's first slot and the object pool access in its
    /// second, then returns the mock for chaining.
    /// </summary>
    internal static unsafe FileReaders.AUTOSAR.AUTOSARReaderMock* SetReaderDependencies(FileReaders.AUTOSAR.AUTOSARReaderMock* mock, DataManagement.IBusinessObjectManager.IObjectPoolAccess* objectPoolAccess, FileReaders.IParseErrorManager* parseErrorManager) {
      *(int*)mock = (int)parseErrorManager;
      *(int*)((nint)mock + 4) = (int)objectPoolAccess;
      return mock;
    }
    internal static unsafe void ResetReaderMock(FileReaders.AUTOSAR.AUTOSARReaderMock* mock) {
    }
    /// <summary>
    /// Returns true with convertedFIBEXorDBC and feedback filled in, either from the cache or from
    /// a fresh converter run. The cache key is the database file, the property file and the network
    /// name, each read as a char pointer from the first int of its string handle. On a miss, the
    /// converter result is stored back. A failure to store still returns false, even though the ref
    /// outputs already hold the converter's result.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ConvertWithCache(FileReaders.AUTOSAR.AUTOSARReaderMock* mock, CStringHandle* dbFile, CStringHandle* propertyFile, CStringHandle* strNetworkName, string conversionMode, ref string convertedFIBEXorDBC, ref string feedback) {
      FileReaders.AUTOSAR.IAUTOSARConverterCache cache = GetConverterCache(GetManagerHolder());
      sbyte* networkText = (sbyte*)*(int*)strNetworkName;
      sbyte* propertyText = (sbyte*)*(int*)propertyFile;
      sbyte* dbText = (sbyte*)*(int*)dbFile;
      bool cached = cache.GetCachedConvertedFile(new string(dbText), new string(propertyText), new string(networkText), ref convertedFIBEXorDBC, ref feedback);
      if (!cached) {
        try {
          sbyte* propertyName = (sbyte*)*(int*)propertyFile;
          sbyte* dbName = (sbyte*)*(int*)dbFile;
          sbyte* networkName = (sbyte*)*(int*)strNetworkName;
          bool succeeded = RunVecConvExecutable(mock, conversionMode, new string(networkName), new string(dbName), new string(propertyName), ref convertedFIBEXorDBC, ref feedback);
          // A converter exit code other than 1 ends here, and nothing is cached.
          if (!succeeded) {
            return false;
          }
        }
        catch (Exception) {
          return false;
        }
        try {
          sbyte* storeNetwork = (sbyte*)*(int*)strNetworkName;
          sbyte* storeProperty = (sbyte*)*(int*)propertyFile;
          sbyte* storeDb = (sbyte*)*(int*)dbFile;
          cache.StoreCachedConvertedFile(new string(storeDb), new string(storeProperty), new string(storeNetwork), convertedFIBEXorDBC, feedback);
        }
        catch (Exception) {
          return false;
        }
      }
      return true;
    }
    /// <summary>
    /// Builds a unique path in the temp folder from a new GUID and the ".vecconv" extension. Only
    /// the path is returned. The delete removes a leftover file of the same name and does nothing
    /// when there is none, so the converter creates the file itself.
    /// </summary>
    internal static string CreateTempConversionFile() {
      StringBuilder builder = new StringBuilder();
      builder.Append(Path.GetTempPath());
      string fileName;
      builder.Append(Guid.NewGuid());
      builder.Append(".vecconv");
      fileName = builder.ToString();
      File.Delete(fileName);
      return fileName;
    }
    /// <summary>
    /// Runs the converter executable from the application's base directory and waits for it to
    /// exit. Its results are then read back from two temp files. The command line is: quoted
    /// database file, quoted network name (inner quotes escaped as \"), quoted content file, quoted
    /// feedback file, the mode, and an optional quoted property file. Both temp files are deleted
    /// in the finally block on every path.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool RunVecConvExecutable(FileReaders.AUTOSAR.AUTOSARReaderMock* mock, string conversionMode, string networkName, string dbFile, string propertyFile, ref string contentFile, ref string feedbackFile) {
      StringBuilder arguments;
      ProcessStartInfo startInfo;
      Process process;
      string contentTempFile = CreateTempConversionFile();
      string feedbackTempFile = CreateTempConversionFile();
      string executable = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "VecConvExec.exe");
      arguments = new StringBuilder();
      BinaryReader feedbackReader, contentReader;
      string quote = "\"";
      arguments.Append(quote + dbFile + quote);
      arguments.Append(" ");
      if (networkName != null)
        arguments.Append(quote + networkName.Replace(quote, "\\\"") + quote);
      arguments.Append(" ");
      arguments.Append(quote + contentTempFile + quote);
      arguments.Append(" ");
      arguments.Append(quote + feedbackTempFile + quote);
      arguments.Append(" ");
      arguments.Append(conversionMode);
      if (!string.IsNullOrEmpty(propertyFile)) {
        arguments.Append(" ");
        arguments.Append(quote + propertyFile + quote);
      }
      startInfo = new ProcessStartInfo(executable, arguments.ToString());
      startInfo.UseShellExecute = false;
      startInfo.ErrorDialog = true;
      startInfo.RedirectStandardError = true;
      startInfo.RedirectStandardOutput = true;
      startInfo.CreateNoWindow = true;
      process = new Process();
      try {
        process.StartInfo = startInfo;
        process.Start();
        // the converter's output is read (and dropped), so that it never blocks on a full pipe
        process.BeginOutputReadLine();
        process.BeginErrorReadLine();
        // Polls every 100 ms until the process has exited, so this call blocks for the whole
        // conversion with no timeout.
        if (!process.HasExited) {
          do {
            Thread.Sleep(100);
          }
          while (!process.HasExited);
        }
        // Each file is read with BinaryReader.ReadString, so the converter has to write a single
        // length-prefixed string into it. A missing file throws, and that exception reaches the
        // caller.
        contentReader = new BinaryReader(new FileStream(contentTempFile, FileMode.Open));
        try {
          contentFile = contentReader.ReadString();
        }
        finally {
          contentReader.Close();
        }
        feedbackReader = new BinaryReader(new FileStream(feedbackTempFile, FileMode.Open));
        try {
          feedbackFile = feedbackReader.ReadString();
        }
        finally {
          feedbackReader.Close();
        }
        // Exit code 1 is the converter's success signal. Any other code returns false, even after
        // both files were read.
        return process.ExitCode == 1;
      }
      finally {
        process.Dispose();
        File.Delete(contentTempFile);
        File.Delete(feedbackTempFile);
      }
    }
    /// <summary>
    /// The manager argument is unused: the value comes from the global manager holder's key.
    /// </summary>
    internal static unsafe long GetConfiguration(ComBridge.VInternalDBManager* manager) {
      return GetHolderKey(GetManagerHolder());
    }
    /// <summary>
    /// The manager argument is unused: the configuration is applied to the global manager holder.
    /// </summary>
    internal static unsafe void SetConfiguration(ComBridge.VInternalDBManager* manager, long configuration) {
      ApplyHolderKey(GetManagerHolder(), configuration);
    }
    /// <summary>
    /// Zeroes both slots, the critical section at +0 and the assert callback at +4. It then fills
    /// +0 with a critical section taken from a pool. The callback slot stays null until something
    /// else sets it.
    /// </summary>
    internal static unsafe ComBridge.VInternalDBManager* InitializeDbManager(ComBridge.VInternalDBManager* manager) {
      *(int*)manager = 0;
      *(int*)((nint)manager + 4) = 0;
      *(int*)manager = GetCriticalSectionFromPool(CreateCriticalSectionPool());
      return manager;
    }
    /// <summary>
    /// Hands the manager's critical section back by binding it to the pool. Call it once per
    /// InitializeDbManager.
    /// </summary>
    internal static unsafe void ReleaseDbManager(ComBridge.VInternalDBManager* manager) {
      BindCriticalSectionToPool(CreateCriticalSectionPool(), (ATL.CComCriticalSection*)*(int*)manager);
    }
    internal static unsafe ComBridge.IAssertCallback* GetAssertCallback(ComBridge.VInternalDBManager* manager) {
      return (ComBridge.IAssertCallback*)*(int*)((nint)manager + 4);
    }
    /// <summary>
    /// A null helper is a no-op. Otherwise the GC handle at +4 is freed, then the slot is zeroed,
    /// then the helper memory is deleted. The handle has to be freed before the delete, because it
    /// is read from the helper.
    /// </summary>
    internal static unsafe void DestroyXPathQueryHelper(ComBridge.XPathQueryHelper* helper) {
      nint handlePointer;

      GCHandle handle;

      if (helper != null) {
        handlePointer = (nint)(*(int*)((nint)helper + 4));
        handle = (GCHandle)(handlePointer);
        handle.Free();
        *(int*)((nint)helper + 4) = 0;
        delete(helper);
      }
    }
    /// <summary>
    /// Frees the GC handle stored in the reference and zeroes the slot. Converting a zero pointer
    /// to a GCHandle throws, so a second call on the same reference fails.
    /// </summary>
    [DebuggerStepThrough()]
    internal static unsafe void FreeGcHandleRef(GcHandleRef* reference) {
      nint handlePointer = (nint)(*(int*)reference);
      GCHandle handle = (GCHandle)(handlePointer);
      handle.Free();
      *(int*)reference = 0;
    }
    // The BLOB of a database (NET.VDBManagerImpl.SerializeDatabase; INetworkInfo.SetBLOBForDeserialization): a mark, the
    // database's file and network name (BinaryWriter strings), the count and the bytes of the file.
    internal const string DatabaseBLOBMark = "COMdbLib database";
    /// <summary>
    /// Lays the BLOB out in the order ReadDatabaseBLOB expects. Strings get a 7-bit length prefix,
    /// so with names under 128 bytes the size is 18 + (1 + file length) + (1 + network length) + 4
    /// + fileBytes.Length. All three arguments must be non-null, or BinaryWriter throws.
    /// </summary>
    internal static byte[] CreateDatabaseBLOB(string databaseFile, string networkName, byte[] fileBytes) {
      MemoryStream blob = new MemoryStream();
      BinaryWriter writer = new BinaryWriter(blob);
      writer.Write(DatabaseBLOBMark);
      writer.Write(databaseFile);
      writer.Write(networkName);
      writer.Write(fileBytes.Length);
      writer.Write(fileBytes);
      writer.Flush();
      return blob.ToArray();
    }
    // False if the BLOB is damaged (no mark, too short or too long).
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool ReadDatabaseBLOB(byte[] blob, ref string databaseFile, ref string networkName, ref byte[] fileBytes) {
      // The stream is read-only over the given array. Any output may already be assigned when
      // false is returned.
      try {
        BinaryReader reader = new BinaryReader(new MemoryStream(blob, false));
        if (reader.ReadString() != DatabaseBLOBMark)
          return false;
        databaseFile = reader.ReadString();
        networkName = reader.ReadString();
        // A negative count makes ReadBytes throw ArgumentOutOfRangeException, which the
        // ArgumentException handler turns into false.
        int count = reader.ReadInt32();
        fileBytes = reader.ReadBytes(count);
        // The BLOB is valid only if all count bytes were present and nothing follows them. A short
        // file section or trailing data both return false.
        return fileBytes.Length == count && reader.BaseStream.Position == blob.Length;
      }
      catch (EndOfStreamException) {
        return false;
      }
      catch (FormatException) {
        return false;
      }
      catch (ArgumentException) {
        return false;
      }
    }
    // The BLOB of the manager's database (null if its file could not be read).
    internal static unsafe byte[] GetDatabaseBLOB(DataManagement.VBusinessObjectManager* manager) {
      // The manager's database handle indexes the list of managed objects, and that entry is
      // expected to be a database object.
      return ((NET.VDatabase)GetNETObjectList(manager)[(int)manager->m_DatabaseRep.handle]).m_DatabaseBLOB;
    }
    /// <summary>
    /// Allocates 8 bytes and constructs the helper in them. If construction throws, the finally
    /// block deletes the memory, since constructed was never set. A failed allocation returns null
    /// without constructing anything.
    /// </summary>
    internal static unsafe ComBridge.IXPathQueryHelper* CreateXPathQueryHelper(void* databaseBLOB, uint blobLength) {
      ComBridge.XPathQueryHelper* memory = unchecked((ComBridge.XPathQueryHelper*)@new(8u));
      bool constructed = false;
      ComBridge.XPathQueryHelper* helper;
      try {
        if (memory != null) {
          helper = ConstructXPathQueryHelper(memory, databaseBLOB, blobLength);
        }
        else {
          helper = null;
        }
        constructed = true;
      }
      finally {
        if (!constructed) {
          delete(memory);
        }
      }
      return (ComBridge.IXPathQueryHelper*)helper;
    }
    /// <summary>
    /// Destroys the structure's contents. Bit 0 of flags decides whether the memory itself is freed
    /// too. The pointer is returned either way, so callers that keep the memory can reuse it.
    /// </summary>
    internal static unsafe void* DestroyFileIdent(DataManagement.FileIdentStructure_t* ident, uint flags) {
      DestroyFileIdentStructure(ident);
      if ((flags & 1) != 0)
        delete(ident);
      return ident;
    }
    /// <summary>
    /// Same pattern: the pool-level cleanup runs on the interface-level object, and the memory is
    /// freed only when flag bit 0 is set.
    /// </summary>
    internal static unsafe void* DestroyDatabaseOpenInfos(DataManagement.DatabaseOpenInfos_InterfaceLevel* infos, uint flags) {
      DestroyDatabaseOpenInfosPool((DataManagement.DatabaseOpenInfos_PoolLevel*)infos);
      if ((flags & 1) != 0)
        delete(infos);
      return infos;
    }
    /// <summary>
    /// Releases the manager's contents, and frees its memory only when flag bit 0 is set.
    /// </summary>
    internal static unsafe void* DestroyKeyValuePairManager(DataManagement.KeyValuePairManager* manager, uint flags) {
      ReleaseKeyValuePairManager(manager);
      if ((flags & 1) != 0)
        delete(manager);
      return manager;
    }
    /// <summary>
    /// Orders two identifiers by a 64-bit time split into unsigned high (+20) and low (+16) words.
    /// The high words decide, and the low words break ties. Example: with equal high words, a low
    /// word of 0x80000000 is larger than 1 because the comparison is unsigned.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsFileTimeLess(NET.less_fileTime* comparer, DataManagement.FileIdentStructure_t* lhs, DataManagement.FileIdentStructure_t* rhs) {
      bool less;
      uint lhsHigh = (uint)(*(int*)((nint)lhs + 20));
      uint rhsHigh = (uint)(*(int*)((nint)rhs + 20));
      if (lhsHigh < rhsHigh)
        less = true;
      else if (lhsHigh > rhsHigh)
        less = false;
      else
        less = (uint)(*(int*)((nint)lhs + 16)) < (uint)(*(int*)((nint)rhs + 16));
      return less;
    }
    /// <summary>
    /// Destroys the map's contents and frees its memory only when flag bit 0 is set.
    /// </summary>
    internal static unsafe void* DestroyTreeNodeInfo(NativeRefCounterMap* map, uint flags) {
      DestroyNativeRefCounterMap(map);
      if ((flags & 1) != 0)
        delete(map);
      return map;
    }
    /// <summary>
    /// Fills a pair with the manager pointer first and the int second.
    /// </summary>
    internal static unsafe IteratorPair* InitializeIteratorPair(IteratorPair* pair, DataManagement.VBusinessObjectManager* _Val1, int _Val2) {
      *(int*)pair = (int)_Val1;
      *(int*)((nint)pair + 4) = _Val2;
      return pair;
    }
    /// <summary>
    /// The container's head node sits at +4. An iterator holding the head is the end iterator.
    /// </summary>
    internal static unsafe FileIdentContainer.iterator* GetFileIdentTreeEndIterator(FileIdentContainer* container, FileIdentContainer.iterator* iterator) {
      *(int*)iterator = *(int*)((nint)container + 4);
      return iterator;
    }
    internal static unsafe NodeIdentContainer.iterator* GetNodeIdentTreeEndIterator(NodeIdentContainer* container, NodeIdentContainer.iterator* iterator) {
      *(int*)iterator = *(int*)((nint)container + 4);
      return iterator;
    }
    /// <summary>
    /// Iterators are equal when they point at the same node.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AreFileIdentTreeConstIteratorsEqual(FileIdentContainer.const_iterator* iterator, FileIdentContainer.const_iterator* _Right) {
      return *(int*)iterator == *(int*)_Right;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AreNodeIdentTreeConstIteratorsEqual(NodeIdentContainer.const_iterator* iterator, NodeIdentContainer.const_iterator* _Right) {
      return *(int*)iterator == *(int*)_Right;
    }
    /// <summary>
    /// Node layout shared by both trees: left link at +0, parent at +4, right at +8, value from
    /// +12.
    /// </summary>
    internal static unsafe std.FileIdentTree._Node** GetFileIdentTreeLeftLink(std.FileIdentTree._Node* _Pnode) {
      return unchecked((std.FileIdentTree._Node**)_Pnode);
    }
    internal static unsafe std.FileIdentTree._Node** GetFileIdentTreeParentLink(std.FileIdentTree._Node* _Pnode) {
      return unchecked((std.FileIdentTree._Node**)((nint)_Pnode + 4));
    }
    internal static unsafe std.FileIdentTree._Node** GetFileIdentTreeRightLink(std.FileIdentTree._Node* _Pnode) {
      return unchecked((std.FileIdentTree._Node**)((nint)_Pnode + 8));
    }
    /// <summary>
    /// count is ignored, and the node is freed with a single delete.
    /// </summary>
    internal static unsafe void DeallocateFileIdentTreeNode(FileIdentNodeAllocator* allocator, std.FileIdentTree._Node* _Ptr, uint count) {
      delete(_Ptr);
    }
    internal static unsafe std.NodeIdentTree._Node** GetNodeIdentTreeLeftLink(std.NodeIdentTree._Node* _Pnode) {
      return unchecked((std.NodeIdentTree._Node**)_Pnode);
    }
    internal static unsafe std.NodeIdentTree._Node** GetNodeIdentTreeParentLink(std.NodeIdentTree._Node* _Pnode) {
      return unchecked((std.NodeIdentTree._Node**)((nint)_Pnode + 4));
    }
    internal static unsafe std.NodeIdentTree._Node** GetNodeIdentTreeRightLink(std.NodeIdentTree._Node* _Pnode) {
      return unchecked((std.NodeIdentTree._Node**)((nint)_Pnode + 8));
    }
    internal static unsafe void DeallocateNodeIdentTreeNode(NodeIdentNodeAllocator* allocator, std.NodeIdentTree._Node* _Ptr, uint count) {
      delete(_Ptr);
    }
    /// <summary>
    /// The byte at +45 marks the head or nil node. Erasing and walking stop where it is nonzero.
    /// </summary>
    internal static unsafe sbyte* GetFileIdentTreeNilFlag(std.FileIdentTree._Node* _Pnode) {
      return unchecked((sbyte*)((nint)_Pnode + 45));
    }
    /// <summary>
    /// The root is the head node's parent link, at head+4.
    /// </summary>
    internal static unsafe std.FileIdentTree._Node** GetFileIdentTreeRootLink(FileIdentContainer* container) {
      return (std.FileIdentTree._Node**)(*(int*)((nint)container + 4) + 4);
    }
    /// <summary>
    /// In node-ident nodes the nil flag is at +49, 4 bytes later than in file-ident nodes because
    /// their value is larger.
    /// </summary>
    internal static unsafe sbyte* GetNodeIdentTreeNilFlag(std.NodeIdentTree._Node* _Pnode) {
      return unchecked((sbyte*)((nint)_Pnode + 49));
    }
    internal static unsafe std.NodeIdentTree._Node** GetNodeIdentTreeRootLink(NodeIdentContainer* container) {
      return (std.NodeIdentTree._Node**)(*(int*)((nint)container + 4) + 4);
    }
    /// <summary>
    /// The byte at +44 holds the node's red-black colour.
    /// </summary>
    internal static unsafe sbyte* GetFileIdentTreeColorFlag(std.FileIdentTree._Node* _Pnode) {
      return unchecked((sbyte*)((nint)_Pnode + 44));
    }
    /// <summary>
    /// Frees a whole subtree without rebalancing: it recurses into each right child and loops down
    /// the left spine, so recursion depth is bounded by the tree height. Each node's value is
    /// destroyed before the node is deleted. A nil root returns at once.
    /// </summary>
    internal static unsafe void EraseFileIdentTreeNodes(FileIdentContainer* container, std.FileIdentTree._Node* _Rootnode) {
      std.FileIdentTree._Node* node = _Rootnode;
      if ((*(sbyte*)((nint)_Rootnode + 45)) == 0) {
        do {
          EraseFileIdentTreeNodes(container, (std.FileIdentTree._Node*)*(int*)((nint)node + 8));
          // The left child is saved before the current node is deleted, because it is read from
          // the node.
          node = (std.FileIdentTree._Node*)*(int*)node;
          FileIdentEntry* value = (FileIdentEntry*)((nint)_Rootnode + 12);
          DestroyFileIdentStructure((DataManagement.FileIdentStructure_t*)value);
          delete(_Rootnode);
          _Rootnode = node;
        } while ((*(sbyte*)((nint)node + 45)) == 0);
      }
    }
    /// <summary>
    /// Destroys only the value at node+12. The node memory itself is released separately.
    /// </summary>
    internal static unsafe void DestroyFileIdentTreeNodeValue(FileIdentNodeAllocator* allocator, std.FileIdentTree._Node* _Ptr) {
      FileIdentEntry* value = (FileIdentEntry*)((nint)_Ptr + 12);
      DestroyFileIdentStructure((DataManagement.FileIdentStructure_t*)value);
    }
    /// <summary>
    /// The mutable iterator has the same layout as the const one, so the const increment advances
    /// it in place.
    /// </summary>
    internal static unsafe FileIdentContainer.iterator* IncrementFileIdentTreeIterator(FileIdentContainer.iterator* iterator) {
      IncrementFileIdentTreeConstIterator((FileIdentContainer.const_iterator*)iterator);
      return iterator;
    }
    internal static unsafe sbyte* GetNodeIdentTreeColorFlag(std.NodeIdentTree._Node* _Pnode) {
      return unchecked((sbyte*)((nint)_Pnode + 48));
    }
    /// <summary>
    /// Same erase walk as EraseFileIdentTreeNodes, with the nil flag at +49. Each node's value at
    /// +12 is destroyed before the node is deleted.
    /// </summary>
    internal static unsafe void EraseNodeIdentTreeNodes(NodeIdentContainer* container, std.NodeIdentTree._Node* _Rootnode) {
      std.NodeIdentTree._Node* node = _Rootnode;
      if ((*(sbyte*)((nint)_Rootnode + 49)) == 0) {
        do {
          EraseNodeIdentTreeNodes(container, (std.NodeIdentTree._Node*)*(int*)((nint)node + 8));
          node = (std.NodeIdentTree._Node*)*(int*)node;
          NodeIdentHolder* value = (NodeIdentHolder*)((nint)_Rootnode + 12);
          DestroyFileIdentStructure((DataManagement.FileIdentStructure_t*)value);
          delete(_Rootnode);
          _Rootnode = node;
        } while ((*(sbyte*)((nint)node + 49)) == 0);
      }
    }
    /// <summary>
    /// Destroys only the value at node+12, through the same structure destructor used for
    /// file-ident values.
    /// </summary>
    internal static unsafe void DestroyNodeIdentTreeNodeValue(NodeIdentNodeAllocator* allocator, std.NodeIdentTree._Node* _Ptr) {
      NodeIdentHolder* value = (NodeIdentHolder*)((nint)_Ptr + 12);
      DestroyFileIdentStructure((DataManagement.FileIdentStructure_t*)value);
    }
    internal static unsafe NodeIdentContainer.iterator* IncrementNodeIdentTreeIterator(NodeIdentContainer.iterator* iterator) {
      IncrementNodeIdentTreeConstIterator((NodeIdentContainer.const_iterator*)iterator);
      return iterator;
    }
    /// <summary>
    /// Works out where a signal sits in a frame: its value mask, the byte holding its least
    /// significant bit (lsb), the bit shift inside that byte, the minimum frame length (dlc), and
    /// the number of bytes the shifted value spans (bytecount).
    /// </summary>
    internal static SignalMask CreateSignalMask(uint bitcount, [MarshalAs(UnmanagedType.U1)] bool isMotorola, uint startbit, double min, double max, NET.SignalProcessing.can_db_sigval_t val_type, [MarshalAs(UnmanagedType.U1)] bool issigned) {
      uint count, bitsPerSignal, lsbByte, lsbBit, endBit;
      SignalMask mask;
      mask = default(SignalMask);
      mask.bitcount = bitcount;
      mask.ismotorola = isMotorola;
      mask.min = min;
      mask.max = max;
      mask.startbit = startbit;
      mask.val_type = val_type;
      mask.issigned = issigned;
      count = mask.bitcount;
      // mask covers only the 32-bit word holding the top bits. Counts of 33–63 and 65–89 use the
      // remainder past 32 or 64, exactly 32 or 64 give all ones, and 90 or more leave it 0.
      // Example: 12 bits give 0xFFF, 40 bits give 0xFF.
      if (count < 32u) {
        mask.mask = (1u << (int)count) - 1u;
      }
      else if (count == 32u) {
        mask.mask = uint.MaxValue;
      }
      else if (count < 64u) {
        mask.mask = (1u << (int)count - 32) - 1u;
      }
      else if (count == 64u) {
        mask.mask = uint.MaxValue;
      }
      else if (count < 90u) {
        mask.mask = (1u << (int)count - 64) - 1u;
      }
      // The 64-bit mask is all ones from 64 bits up. Example: 12 bits give 0xFFF.
      if (bitcount < 64)
        mask.int64mask = (1L << (int)bitcount) - 1L;
      else
        mask.int64mask = -1L;
      // Motorola start bits count from a byte's top bit. The formula walks bitcount bits to the
      // least significant bit. Example: start 7 and 16 bits give endBit 15, lsbBit 8, shift 0, lsb
      // byte 1, dlc 2. Masking with 65528 rounds down to the byte's first bit only for start bits
      // below 65536.
      if (isMotorola) {
        endBit = (startbit & 65528u) - (startbit & 7u) + (mask.bitcount) + 6u;
        lsbBit = (endBit & 65528u) - (endBit & 7u) + 7u;
        mask.lsb = lsbBit;
        mask.shift = lsbBit & 7u;
        lsbByte = mask.lsb >> 3;
        mask.lsb = lsbByte;
        mask.dlc = lsbByte + 1u;
      }
      else {
        mask.shift = startbit & 7u;
        mask.lsb = startbit >> 3;
        mask.dlc = ((startbit + mask.bitcount - 1u) >> 3) + 1u;
      }
      // bps counts the bits from the shift point to the top of the signal. bytecount rounds it up
      // to whole bytes. Example: 10 bits at shift 3 give bps 13 and bytecount 2.
      bitsPerSignal = (mask.bitcount) + mask.shift;
      mask.bps = bitsPerSignal;
      mask.bytecount = ((bitsPerSignal - 1u) >> 3) + 1u;
      return mask;
    }
    /// <summary>
    /// physical = raw × factor + offset. For unsigned signals raw is read as a ulong, so -1 becomes
    /// 2^64−1. When min and max are both 0 there is no range check. Example: raw 100, factor 0.5,
    /// offset −10 gives 40, which is out of range for min 0 and max 30.
    /// </summary>
    internal static unsafe NET.SignalProcessing.InternalSigvalueResult ConvertRawToPhysical(long raw, double factor, double offset, double min, double max, [MarshalAs(UnmanagedType.U1)] bool bIsSigned, double* physical) {
      if (bIsSigned)
        *physical = (double)raw * factor + offset;
      else {
        *physical = (double)(ulong)raw * factor + offset;
      }
      if ((max == 0.0 && min == 0.0) || (!(*physical > max) && !(*physical < min)))
        return NET.SignalProcessing.InternalSigvalueResult.SIGVALUE_OK;
      return NET.SignalProcessing.InternalSigvalueResult.SIGVALUE_OUTOF_MINMAX;
    }
    /// <summary>
    /// raw = (physical − offset) / factor, rounded half away from zero by adding ±0.5 before the
    /// truncating cast. Both branches compute the same thing. Example: 1.25 at factor 0.5 gives
    /// 2.5, then 3.0, then 3, and −2.5 gives −3. The range check uses the physical value, not the
    /// raw one.
    /// </summary>
    internal static unsafe NET.SignalProcessing.InternalSigvalueResult ConvertPhysicalToRawLong(double physical, double factor, double offset, double min, double max, [MarshalAs(UnmanagedType.U1)] bool bIsSigned, long* raw) {
      double signedValue;
      if (!bIsSigned) {
        double unsignedValue = (physical - offset) / factor;
        if (unsignedValue >= 0.0) {
          unsignedValue = unsignedValue + 0.5;
        }
        else {
          unsignedValue = unsignedValue - 0.5;
        }
        *raw = unchecked((long)unsignedValue);
      }
      else {
        signedValue = (physical - offset) / factor;
        if (signedValue >= 0.0) {
          signedValue = signedValue + 0.5;
        }
        else {
          signedValue = signedValue - 0.5;
        }
        *raw = unchecked((long)signedValue);
      }
      if ((max == 0.0 && min == 0.0) || (!(physical > max) && !(physical < min)))
        return NET.SignalProcessing.InternalSigvalueResult.SIGVALUE_OK;
      return NET.SignalProcessing.InternalSigvalueResult.SIGVALUE_OUTOF_MINMAX;
    }
    /// <summary>
    /// Same rounding, but into 32 bits. The signed branch casts through int, so negative raws keep
    /// their two's-complement bits: −3 becomes 0xFFFFFFFD.
    /// </summary>
    internal static unsafe NET.SignalProcessing.InternalSigvalueResult ConvertPhysicalToRawUnsigned(double physical, double factor, double offset, double min, double max, [MarshalAs(UnmanagedType.U1)] bool bIsSigned, uint* raw) {
      double signedValue;
      if (!(bIsSigned)) {
        double unsignedValue = (physical - offset) / factor;
        if (unsignedValue >= 0.0) {
          unsignedValue = unsignedValue + 0.5;
        }
        else {
          unsignedValue = unsignedValue - 0.5;
        }
        *raw = unchecked((uint)unsignedValue);
      }
      else {
        signedValue = (physical - offset) / factor;
        if (signedValue >= 0.0) {
          signedValue = signedValue + 0.5;
        }
        else {
          signedValue = signedValue - 0.5;
        }
        *raw = unchecked((uint)(int)signedValue);
      }
      if ((max == 0.0 && min == 0.0) || (!(physical > max) && !(physical < min)))
        return NET.SignalProcessing.InternalSigvalueResult.SIGVALUE_OK;
      return NET.SignalProcessing.InternalSigvalueResult.SIGVALUE_OUTOF_MINMAX;
    }
    /// <summary>
    /// Same arithmetic and range rule as ConvertPhysicalToRawLong, producing a 64-bit raw value.
    /// </summary>
    internal static unsafe NET.SignalProcessing.InternalSigvalueResult ConvertPhysicalToRawSignedLong(double physical, double factor, double offset, double min, double max, [MarshalAs(UnmanagedType.U1)] bool bIsSigned, long* raw) {
      double signedValue;
      if (!bIsSigned) {
        double unsignedValue = (physical - offset) / factor;
        if (unsignedValue >= 0.0) {
          unsignedValue = unsignedValue + 0.5;
        }
        else {
          unsignedValue = unsignedValue - 0.5;
        }
        *raw = unchecked((long)unsignedValue);
      }
      else {
        signedValue = (physical - offset) / factor;
        if (signedValue >= 0.0) {
          signedValue = signedValue + 0.5;
        }
        else {
          signedValue = signedValue - 0.5;
        }
        *raw = unchecked((long)signedValue);
      }
      if ((max == 0.0 && min == 0.0) || (!(physical > max) && !(physical < min)))
        return NET.SignalProcessing.InternalSigvalueResult.SIGVALUE_OK;
      return NET.SignalProcessing.InternalSigvalueResult.SIGVALUE_OUTOF_MINMAX;
    }
    /// <summary>
    /// A node's value starts at +12, right after its three links.
    /// </summary>
    internal static unsafe DataManagement.FileIdentStructure_t* GetFileIdentTreeNodeValuePointer(std.FileIdentTree._Node* _Pnode) {
      return unchecked((DataManagement.FileIdentStructure_t*)((nint)_Pnode + 12));
    }
    /// <summary>
    /// The stored entry is reinterpreted as the identifier structure it begins with.
    /// </summary>
    internal static unsafe DataManagement.FileIdentStructure_t* GetValuePointerFromStorage(FileIdentEntry* _Val) {
      return unchecked((DataManagement.FileIdentStructure_t*)_Val);
    }
    internal static unsafe DataManagement.FileIdentStructure_t* GetNodeIdentTreeNodeValuePointer(std.NodeIdentTree._Node* _Pnode) {
      return unchecked((DataManagement.FileIdentStructure_t*)((nint)_Pnode + 12));
    }
    internal static unsafe DataManagement.FileIdentStructure_t* GetValuePointerFromNodeIdentHolder(NodeIdentHolder* _Val) {
      return unchecked((DataManagement.FileIdentStructure_t*)_Val);
    }
    /// <summary>
    /// Uses the same end-byte arithmetic as CreateSignalMask. It is true when the signal needs more
    /// than size bytes. Example: Motorola, start 7, 16 bits gives endBit 15 and lsb bit 8, so 2
    /// bytes are needed and size 2 fits. Intel, start 3, 10 bits gives (12/8)+1 = 2.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsSignalOutOfBounds([MarshalAs(UnmanagedType.U1)] bool isMotorola, int bitStart, int bitCount, uint size) {
      if (isMotorola) {
        uint endBit = (uint)(bitCount + ((bitStart & 65528) - (bitStart & 7)) + 6);
        return (uint)((int)((endBit & 65528u) - (endBit & 7u) + 7u) / 8 + 1) > size;
      }
      return (uint)(((bitCount + bitStart - 1) / 8) + 1) > size;
    }
    /// <summary>
    /// Adds LIN parity bits to a 6-bit identifier. Bit 6 is the even parity of bits 0, 1, 2 and 4,
    /// and bit 7 is the inverted parity of bits 1, 3, 4 and 5. The bits are ORed in, so bits 6 and
    /// 7 of id must be 0. Example: 0x01 gives 0xC1 and 0x3C gives 0x3C.
    /// </summary>
    internal static byte ComputeIdWithParity(byte id) {
      int bit0 = id & 1;
      byte bit1Set = unchecked((byte)((uint)id & 2u));
      int bit1;
      if (bit1Set == 0)
        bit1 = 0;
      else
        bit1 = 1;
      int bit2 = ((id >> 2) & 1);
      byte bit4Set = unchecked((byte)((uint)id & 16u));
      int bit4;
      if (bit4Set == 0)
        bit4 = 0;
      else
        bit4 = 1;
      int parity0;
      if (((bit4 + bit2 + bit1 + bit0) % 2) != 1)
        parity0 = 0;
      else
        parity0 = 64;
      int bit3 = ((id >> 3) & 1);
      int parity1;
      if ((((id >> 5) & 1) + bit4 + bit3 + bit1) % 2 != 1)
        parity1 = 128;
      else
        parity1 = 0;
      return unchecked((byte)(id | parity1 | parity0));
    }
    /// <summary>
    /// Returns the first configurable frame whose LIN frame is the same object as linFrame (a
    /// reference comparison), or null if there is none. The enumerator is disposed on every path,
    /// including the early return.
    /// </summary>
    internal static Vector.COMdbLib.IConfigurableFrame FindConfigurableFrame(Vector.COMdbLib.ILINSlaveNode linSlaveNode, Vector.COMdbLib.ILINFrame linFrame) {
      IEnumerator<IConfigurableFrame> frames = linSlaveNode.ConfigurableFrames.GetEnumerator();
      IConfigurableFrame frame;
      try {
        while (frames.MoveNext()) {
          frame = frames.Current;
          if ((object)frame.LINFrame == (object)linFrame) {
            return frame;
          }
        }
      }
      finally {
        if (frames != null) {
          frames.Dispose();
        }
      }
      return null;
    }
    /// <summary>
    /// Same as FreeGcHandleRef: frees the held handle and zeroes the slot, so a second call on the
    /// same holder throws.
    /// </summary>
    [DebuggerStepThrough()]
    internal static unsafe void FreeGcHandleHolder(GcHandleHolder* holder) {
      nint handlePointer = (nint)(*(int*)holder);
      GCHandle handle = (GCHandle)(handlePointer);
      handle.Free();
      *(int*)holder = 0;
    }
    /// <summary>
    /// Counts 4-byte elements between the pointers at +4 and +8, giving 0 when first is null.
    /// Example: 12 bytes give 3.
    /// </summary>
    internal static unsafe uint GetUIntCount(UIntVector* vector) {
      uint first = (uint)(*(int*)((nint)vector + 4));
      int count;
      if (first == 0u)
        count = 0;
      else
        count = (*(int*)((nint)vector + 8) - (int)first) >> 2;
      return (uint)count;
    }
    /// <summary>
    /// Writes _Count copies of *_Val, as raw 4-byte patterns, starting at _Ptr. It returns _Ptr +
    /// _Count, the position after the last element, and that is also the result when _Count is 0.
    /// </summary>
    internal static unsafe uint* FillUIntRange(UIntVector* vector, uint* _Ptr, uint _Count, uint* _Val) {
      uint* target;
      uint remaining = _Count;
      target = _Ptr;
      if (0u < _Count) {
        do {
          *(int*)target = *(int*)_Val;
          remaining = remaining - 1u;
          target = (uint*)((nint)target + 4);
        } while (remaining > 0u);
      }
      return (uint*)((int)(_Count * 4u) + (nint)_Ptr);
    }
    /// <summary>
    /// count is ignored, and the buffer is freed with a single delete.
    /// </summary>
    internal static unsafe void DeallocateUIntBuffer(ReferenceWrapper* allocator, uint* _Ptr, uint count) {
      delete(_Ptr);
    }
    /// <summary>
    /// Copies [_First, _Last) into uninitialized storage at _Ptr, with the vector acting as the
    /// allocator.
    /// </summary>
    internal static unsafe uint* CopyUIntRangeToBuffer(UIntVector* vector, std.UIntConstIterator _First, std.UIntConstIterator _Last, uint* _Ptr) {
      return CopyUIntRangeUninitialized(_First, _Last, _Ptr, unchecked((ReferenceWrapper*)vector));
    }
    /// <summary>
    /// memmove handles overlapping ranges. The return value is _Ptr plus the element count, the end
    /// of the moved range. Example: 3 elements move 12 bytes and return _Ptr+3.
    /// </summary>
    internal static unsafe uint* MoveUIntRangeForward(UIntVector* vector, uint* _First, uint* _Last, uint* _Ptr) {
      uint* end;
      uint count = (uint)(int)((nint)_Last - (nint)_First >> 2);
      end = (uint*)((nint)((int)count * 4) + (nint)_Ptr);
      if (count > 0) {
        memmove_s(_Ptr, (uint)((int)count * 4), _First, (uint)((int)count * 4));
      }
      return end;
    }
    /// <summary>
    /// Places the range so that it ends at _Dest, and returns its new start (_Dest − count).
    /// Example: 3 elements are moved to _Dest−3.
    /// </summary>
    internal static unsafe uint* MoveUIntRangeBackward(uint* _First, uint* _Last, uint* _Dest) {
      int byteCount;
      uint* start;
      int count = (int)((nint)_Last - (nint)_First >> 2);
      byteCount = count * 4;
      start = (uint*)((nint)_Dest - byteCount);
      if (count > 0) {
        memmove_s(start, (uint)byteCount, _First, (uint)byteCount);
      }
      return start;
    }
    /// <summary>
    /// The begin iterator is the vector's first pointer at +4, which is null for an unallocated
    /// vector.
    /// </summary>
    internal static unsafe UIntIterator* GetBeginUIntIterator(UIntVector* vector, UIntIterator* iterator) {
      *(int*)iterator = *(int*)((nint)vector + 4);
      return iterator;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AreUIntIteratorsEqual(UIntIterator* iterator, UIntIterator* _Right) {
      return *(int*)iterator == *(int*)_Right;
    }
    /// <summary>
    /// Marks every transmitting node of every frame in the set as a key with value true. A node
    /// shared by several frames ends up as one entry, and a key already present is overwritten with
    /// true. Both enumerators are disposed even if enumeration throws.
    /// </summary>
    internal static void CollectTxNodes(Vector.COMdbLib.ILINUnconditionalFrameSet associatedFrames, IDictionary<INode, bool> txNodes) {
      IEnumerator<INode> nodes;
      IEnumerator<ILINUnconditionalFrame> frames = associatedFrames.GetEnumerator();
      try {
        while (frames.MoveNext()) {
          nodes = frames.Current.TxNodes.GetEnumerator();
          try {
            while (nodes.MoveNext()) {
              INode node = nodes.Current;
              txNodes[node] = true;
            }
          }
          finally {
            if (nodes != null) {
              nodes.Dispose();
            }
          }
        }
      }
      finally {
        if (frames != null) {
          frames.Dispose();
        }
      }
    }
}
