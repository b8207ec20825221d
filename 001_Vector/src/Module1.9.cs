using System;
using System.Runtime.InteropServices;
using ATL;
using FileReaders.AUTOSAR;

// The AUTOSAR side of the native layer: the converter cache of the process and the conversion of an AUTOSAR file
// (System Template 3.0.2) into DBC text by VecConvExec (ConvertWithCache, RunVecConvExecutable in Module1.6.cs).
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
        offlineCache.Dispose();
        return new OnlineAUTOSARConverterCache();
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
        throw new NotImplementedException(); // issue 12 (after issue 5): the converter's feedback to the parse errors (mock +0), the DBC text read by the DBC reader into the object pool (mock +4)
    }
}
