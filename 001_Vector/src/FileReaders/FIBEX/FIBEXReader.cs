using System;
using System.Runtime.InteropServices;
using System.Text;
using DataManagement;
using FileReaders;
using FileReaders.FIBEX;
using InternalStorage;

// Native FIBEX reader: the GCHandle of its FIBEXDocument is kept at +32 (Module1.ProcessChannels); +8..+20 hold the
// GCHandles of the managed readers (Module1.GetFrameReader, GetScheduleReader, GetNodeReader, GetSignalReader), +0 the
// factory, +4 the parse error manager, +24 the cluster's builder, +28 the database's builder. It lives in the arena.
//
// ReadFile is the reader of FIBEX files (the product's own, after the public ASAM FIBEX 2.0/3.0/3.1 schema; OpenDatabase
// for XML that FileReaders.NetworkScanner finds to be FIBEX). It writes one FlexRay cluster (the open info's network name
// picks it, the first one when the name is empty) in this order: the cluster and its wake-up, per ECU connected to the
// cluster its controller and node (NodeReader), the PDUs and frames with their mapped signals and PDUs and the signals
// they map (FrameReader, SignalReader), then per channel the triggerings: absolutely scheduled, cyclic, event and
// request controlled timings with their time ranges and conditions, and the frames and PDUs the nodes send and receive
// (Module1.ProcessChannels, ScheduleReader), the slot data and original names of the frames (FibexFrameScheduler), the
// node relations, the XCP ECU extensions, and the lists of the cluster. A file that can't be read, isn't FIBEX or has
// no such cluster is a fatal error (false); other mistakes are reported with their line and left out.
[StructLayout(LayoutKind.Explicit, Size = 36)]
[System.Runtime.CompilerServices.NativeCppClass]
internal struct FIBEXReader
{
    [FieldOffset(0)] internal int m_pFactory;
    [FieldOffset(4)] internal int m_pParseErrors;
    [FieldOffset(8)] internal ReaderHandle m_FrameReader;
    [FieldOffset(12)] internal ScheduleHandle m_ScheduleReader;
    [FieldOffset(16)] internal NodeHandle m_NodeReader;
    [FieldOffset(20)] internal SignalHandle m_SignalReader;
    [FieldOffset(24)] internal int m_pCluster;
    [FieldOffset(28)] internal int m_pDatabase;
    [FieldOffset(32)] internal DocumentHandle m_Document;

    /// <summary>
    /// database is the builder of the Database record. The method returns false only when the file
    /// can't be loaded or has no matching cluster, and that happens before anything is written to
    /// the pool. Exceptions from the readers propagate once the finally block has freed the handles
    /// and the reader.
    /// </summary>
    internal static unsafe bool ReadFile(string dbFile, VBusinessObjectFactory* factory, DatabaseOpenInfos_InterfaceLevel* openInfos, RecordBuilder* database, IParseErrorManager* parseErrors)
    {
        // The strings of the open infos and of the records are in the database's encoding.
        Encoding encoding = openInfos->m_EncodingForNETStringConversions == DatabaseOpenInfos_InterfaceLevel._EncodingForNETStringConversions.EncodingForNETStringConversion_Latin1
            ? Module1.s_FileBytesEncoding : Encoding.Default;
        // The language code selects the LONG-NAME and DESC texts. A code of 0 arrives here as "".
        FIBEXDocument document = new FIBEXDocument(GetOpenInfoString(openInfos->m_PoolLevel.m_strLanguageCode, encoding), encoding, parseErrors);
        // Fatal cases return before the arena block and the GCHandles exist, so there is nothing
        // to free.
        if (!document.Load(dbFile) || !document.SelectCluster(GetOpenInfoString(openInfos->m_PoolLevel.m_strNetworkName, encoding)))
            return false;

        // An arena block that the GC never frees; Module1.delete in the finally block releases it.
        FIBEXReader* reader = (FIBEXReader*)Module1.@new((uint)sizeof(FIBEXReader));
        reader->m_pFactory = (int)factory;
        reader->m_pParseErrors = (int)parseErrors;
        reader->m_pDatabase = (int)database;
        *(int*)&reader->m_Document = (int)GCHandle.ToIntPtr(GCHandle.Alloc(document));
        try
        {
            // Constructed in dependency order: FrameReader needs the SignalReader, and
            // ScheduleReader needs all three readers.
            SignalReader signalReader = new SignalReader(document, factory);
            NodeReader nodeReader = new NodeReader(document, factory);
            FrameReader frameReader = new FrameReader(document, factory, signalReader);
            ScheduleReader scheduleReader = new ScheduleReader(document, factory, nodeReader, frameReader, signalReader);
            *(int*)&reader->m_SignalReader = (int)GCHandle.ToIntPtr(GCHandle.Alloc(signalReader));
            *(int*)&reader->m_NodeReader = (int)GCHandle.ToIntPtr(GCHandle.Alloc(nodeReader));
            *(int*)&reader->m_FrameReader = (int)GCHandle.ToIntPtr(GCHandle.Alloc(frameReader));
            *(int*)&reader->m_ScheduleReader = (int)GCHandle.ToIntPtr(GCHandle.Alloc(scheduleReader));

            // The cluster is read first because every later frame, PDU and node record stores its
            // handle, and the Database's DBNetwork refers to it.
            RecordBuilder* cluster = Module1.GetNodeReader(&reader->m_NodeReader).ReadCluster(Module1.GetRecordHandle(database));
            reader->m_pCluster = (int)cluster;
            Database* databaseRecord = (Database*)Module1.GetRecord(database);
            databaseRecord->DBNetwork.handle = Module1.GetRecordHandle(cluster);
            databaseRecord->Version = Module1.CreatePoolString(factory, document.ToRecordText(document.VersionString));
            // Must run before any frame, PDU or signal is read.
            signalReader.SetCluster(cluster);
            nodeReader.ReadNodes();
            Module1.GetFrameReader(&reader->m_FrameReader).ReadFramesAndPDUs(cluster);
            // Runs after ReadFramesAndPDUs, because the triggerings refer to the frame and PDU
            // records read there.
            Module1.ProcessChannels(reader);
            Module1.GetScheduleReader(&reader->m_ScheduleReader).Finish();
            // Takes the frameReader, so it can only run once all frames exist.
            nodeReader.ReadXcpEcuExtensions(frameReader);
            // The cluster's lists are written last, when every node, frame, PDU and signal has a
            // handle.
            nodeReader.WriteClusterNodes(cluster);
            frameReader.WriteClusterLists(cluster);
            Module1.GetSignalReader(&reader->m_SignalReader).WriteLists(cluster);
        }
        finally
        {
            // Freed in the reverse order of allocation. A slot still 0 holds no handle and is
            // skipped.
            FreeHandle((int*)&reader->m_ScheduleReader);
            FreeHandle((int*)&reader->m_FrameReader);
            FreeHandle((int*)&reader->m_NodeReader);
            FreeHandle((int*)&reader->m_SignalReader);
            // The reader block goes last because the handle slots live inside it.
            Module1.FreeDocumentHandle(&reader->m_Document);
            Module1.delete(reader);
        }
        return true;
    }

    private static unsafe void FreeHandle(int* handle)
    {
        if (*handle != 0)
            Module1.FreeHandleBox((HandleBox*)handle);
    }

    private static unsafe string GetOpenInfoString(int cString, Encoding encoding)
    {
        if (cString == 0)
            return "";
        // A CString points at its characters, and ATL keeps its CStringData header 16 bytes before
        // them. nDataLength counts characters without the terminator, which for this narrow string
        // means bytes. For example, characters at 0x2010 have their header at 0x2000.
        int length = ((ATL.CStringData*)(cString - 16))->nDataLength;
        return new string((sbyte*)cString, 0, length, encoding);
    }

    //--- Record helpers of the readers ------------------------------------------

    // A new record of type factoryIndex (zeroed), its builder.
    internal static unsafe RecordBuilder* CreateRecord(VBusinessObjectFactory* factory, uint size, int factoryIndex)
    {
        return Module1.CreateRecordBuilder(factory, size, factoryIndex);
    }

    // A pool string of a text of the document (in the database's encoding).
    internal static unsafe int CreateString(VBusinessObjectFactory* factory, FIBEXDocument document, string text)
    {
        // Null or empty text creates no pool string; the field gets 0.
        return string.IsNullOrEmpty(text) ? 0 : Module1.CreatePoolString(factory, document.ToRecordText(text));
    }

    // SHORT-NAME, LONG-NAME and DESC (in the open's language, ICultureTextReader) of an element into the name fields of a record.
    internal static unsafe void WriteNames(FIBEXDocument document, VBusinessObjectFactory* factory, System.Xml.XPath.XPathNavigator element, int* name, int* longName, int* comment)
    {
        *name = CreateString(factory, document, FIBEXDocument.ShortName(element));
        string text = null;
        // LONG-NAME and DESC are written only when present, so otherwise the new record keeps 0
        // there.
        if (document.ReadLongName(element, ref text))
            *longName = CreateString(factory, document, text);
        text = null;
        if (document.ReadDescription(element, ref text))
            *comment = CreateString(factory, document, text);
    }

    // Appends handles to a list of a record (all of one list at a time).
    internal static unsafe void AddToList(RecordBuilder* builder, int listOffset, System.Collections.Generic.IEnumerable<uint> handles)
    {
        // The record is fetched again for every handle because appending may grow the builder's
        // vector and move the record. That is why the list is passed as an offset, not a pointer.
        foreach (uint handle in handles)
            Module1.AddToRecordList(builder, (PoolObjectRepList*)((byte*)Module1.GetRecord(builder) + listOffset), handle);
    }
}
