using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using ATL;
using DataManagement;
using FileReaders.AUTOSAR;

// The AUTOSAR side of the native layer: the converter cache of the process and the conversion of an AUTOSAR file
// (System Template 3.0.2) into DBC text by VecConvExec (ConvertWithCache, RunVecConvExecutable in Module1.ConversionsAndDbManager.cs).
internal partial class Module1
{
    // VecConvExec's mode: the name of the framework's Framework.Pipelining.Pipeline value (spelled as the framework spells it).
    internal const string AutosarToDBCConversionMode = "SystemTempalte302DBC";

    // The cache that GetConverterCache keeps for the process: the offline cache (converted files kept in its cache folder)
    // when that folder exists, else the cache in memory.
    internal static IAUTOSARConverterCache CreateConverterCache()
    {
        OfflineAUTOSARConverterCache offlineCache = new OfflineAUTOSARConverterCache();
        if (!offlineCache.IsBypassed)
        {
            return offlineCache;
        }
        // Only one cache is returned, so a bypassed offline cache is disposed here and the caller
        // never sees it.
        offlineCache.Dispose();
        return new OnlineAUTOSARConverterCache();
    }

    // The AUTOSAR reader (NET.VDBManagerImpl.ReadDatabaseFile): converts the CAN cluster that the open infos name (none
    // named: the file's first CAN cluster) by TryConvertToAutosar and reads the DBC text into the pool. dbFile: the file to
    // convert (the open infos' file or a temporary copy of the bytes of a BLOB or stream).
    internal static unsafe bool ReadAutosarFile(string dbFile, VBusinessObjectFactory* factory, DatabaseOpenInfos_InterfaceLevel* openInfos, FileReaders.IParseErrorManager* parseErrors)
    {
        Encoding encoding = GetOpenInfosEncoding(openInfos);
        int networkText = openInfos->m_PoolLevel.m_strNetworkName;
        // The CStringData header lies 16 bytes before the characters. nDataLength counts bytes,
        // and those bytes are decoded with the database encoding.
        string networkName = new string((sbyte*)networkText, 0, ((CStringData*)(networkText - 16))->nDataLength, encoding);
        // With no cluster named, the first one the scanner yields is taken; a file without
        // clusters leaves the name empty.
        if (networkName.Length == 0)
        {
            foreach (KeyValuePair<string, FileReaders.FileScanner._InternalNetworkType> cluster in new FileReaders.NetworkScanner(new FileInfo(dbFile)).ScanNetworks())
            {
                networkName = cluster.Key;
                break;
            }
        }
        CStringHandle file, network;
        // The path in the system code page: ConvertWithCache reads it so (new string(sbyte*)).
        file.m_pszData = AllocateCString(Encoding.Default.GetBytes(dbFile));
        // Unlike the path, the network name goes in the database encoding.
        network.m_pszData = AllocateCString(encoding.GetBytes(networkName));
        // calloc zeroes the reader, so the parts not set here start at 0. Reader +0 then holds the
        // open infos, which ConvertAutosarDatabase reads back at mock - 16.
        AUTOSARReader* reader = (AUTOSARReader*)calloc(1u, (uint)sizeof(AUTOSARReader));
        try
        {
            *(int*)reader = (int)openInfos;
            // The mock lies at reader +16 and carries the parse errors at +0 and the object pool
            // access at +4.
            AUTOSARReaderMock* mock = SetReaderDependencies((AUTOSARReaderMock*)((byte*)reader + 16), (IBusinessObjectManager.IObjectPoolAccess*)factory->m_pObjectPoolAccess, parseErrors);
            bool read = TryConvertToAutosar(reader, &file, &network, openInfos->m_PoolLevel.m_bDoNormalization != 0, (CStringHandle*)&openInfos->m_PoolLevel.m_strLanguageCode);
            ResetReaderMock(mock);
            return read;
        }
        finally
        {
            // This runs whether or not the conversion throws, so the reader and both CStrings are
            // always freed.
            free(reader);
            ReleaseStringData((CStringData*)(file.m_pszData - 16));
            ReleaseStringData((CStringData*)(network.m_pszData - 16));
        }
    }

    // The encoding of the database's strings (the pool's bytes; VDatabaseEnvironmentNET): Latin-1 or the machine default.
    internal static unsafe Encoding GetOpenInfosEncoding(DatabaseOpenInfos_InterfaceLevel* openInfos)
    {
        return openInfos->m_EncodingForNETStringConversions == DatabaseOpenInfos_InterfaceLevel._EncodingForNETStringConversions.EncodingForNETStringConversion_Latin1 ? s_FileBytesEncoding : Encoding.Default;
    }

    // Converts the CAN cluster strNetworkName of the AUTOSAR file dbFile to DBC text. The DBC pipeline has no property to
    // set (the cluster is VecConvExec's network argument; bDoNormalization and strLanguageCode have no DBC counterpart), so
    // no property file is passed.
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ConvertAutosarDatabase(AUTOSARReaderMock* mock, CStringHandle* dbFile, CStringHandle* strNetworkName, [MarshalAs(UnmanagedType.U1)] bool bDoNormalization, CStringHandle* strLanguageCode)
    {
        string convertedDBC = null;
        string feedback = null;
        CStringHandle propertyFile;
        // This makes an empty string: adding 1 to the CStringData pointer steps over its 16-byte
        // header, the same offset the release in finally subtracts again.
        propertyFile.m_pszData = (int)(GetNilStringData() + 1);
        bool converted;
        try
        {
            converted = ConvertWithCache(mock, dbFile, &propertyFile, strNetworkName, AutosarToDBCConversionMode, ref convertedDBC, ref feedback);
        }
        finally
        {
            ReleaseStringData((CStringData*)(propertyFile.m_pszData - 16));
        }
        // The converter's feedback (a line per message: level, format, location, AUTOSAR path, text) to the parse errors.
        FileReaders.IParseErrorManager* parseErrors = (FileReaders.IParseErrorManager*)*(int*)mock;
        // Null feedback yields no lines, and empty lines are dropped.
        foreach (string line in (feedback ?? string.Empty).Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries))
        {
            string[] fields = line.Split('\t');
            // Each line needs at least five tab-separated fields, since fields[4] is read
            // unconditionally. For example, the fields Error, F, L, /Pkg/Can, No frame become
            // "Error: No frame (/Pkg/Can)", and an empty path drops the parenthesis.
            AddParseError(parseErrors, 0, fields[0] + ": " + fields[4] + (fields[3].Length > 0 ? " (" + fields[3] + ")" : string.Empty));
        }
        if (!converted)
        {
            // The generic message is added only when the converter said nothing, so a failed
            // conversion always leaves at least one parse error.
            if (string.IsNullOrEmpty(feedback))
                AddParseError(parseErrors, 0, "The AUTOSAR file could not be converted by VecConvExec.");
            return false;
        }

        // The DBC text into the object pool (mock +4), as the bytes of the text in the database's encoding (the open infos
        // at AUTOSARReader +0), the network named after the cluster; the database record (the pool's) is marked converted.
        DatabaseOpenInfos_InterfaceLevel* openInfos = (DatabaseOpenInfos_InterfaceLevel*)*(int*)((byte*)mock - 16);
        VBusinessObjectManager* manager = GetManagerOfObjectPool(*(int*)((byte*)mock + 4));
        // Builders are indexed by handle, so the manager's database handle picks the database
        // record's builder.
        RecordBuilder* database = (RecordBuilder*)((int*)manager->m_ObjectPool.m_pBuilders)[manager->m_DatabaseRep.handle];
        ((Database*)GetRecord(database))->IsConvertedASRFile = 1;
        VBusinessObjectFactory* factory = (VBusinessObjectFactory*)@new((uint)sizeof(VBusinessObjectFactory));
        try
        {
            InitializeBusinessObjectFactory(factory, manager);
            int network = *(int*)strNetworkName;
            // The name is decoded byte per char (Latin-1), the same way as the text passed to
            // ReadText.
            string networkName = new string((sbyte*)network, 0, ((CStringData*)(network - 16))->nDataLength, s_FileBytesEncoding);
            // The text is encoded in the database encoding and the bytes are read back as Latin-1,
            // one char per byte, so the DBC reader sees the bytes a DBC file in that encoding
            // would give.
            return FileReaders.DBC.DBCReader.ReadText(s_FileBytesEncoding.GetString(GetOpenInfosEncoding(openInfos).GetBytes(convertedDBC)), networkName, factory, database, parseErrors);
        }
        finally
        {
            // The factory is freed even if ReadText throws.
            delete(factory);
        }
    }
}
