/*
 * Checks the AUTOSAR-to-DBC conversion and the caches behind it. The first test drives
 * Module1.ConvertWithCache with native string handles built by CreateCString, then inspects the
 * process cache that the conversion filled. The second and third tests use the online and offline
 * caches directly, with the same key of file, property file and network; the online key also uses
 * the file time, and the offline key also uses the file's content. Each test works in its own
 * GUID-named temp folder and deletes it, and the offline test also removes the cache folder it
 * creates beside the test binaries.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using ATL;
using FileReaders.AUTOSAR;
using Xunit;

namespace COMdbLib.Tests
{
    // The AUTOSAR conversion below the open path: ConvertWithCache → the process's converter cache, else VecConvExec.
    public unsafe class AutosarConverterCacheTests
    {
        [Fact]
        public void ConvertWithCacheRunsVecConvExecOnceAndFailsWithTheConvertersFeedback()
        {
            string folder = CreateTempFolder();
            try
            {
                // A copy of the framework's System Template, so that this test's cache entries are its own.
                string dbFile = Path.Combine(folder, "Sample.arxml");
                // SourceFile() gives this source file's compile-time path, so Sample.arxml is
                // found in the sibling Framework.Tests source folder rather than beside the built
                // test assembly.
                File.Copy(Path.Combine(Path.GetDirectoryName(SourceFile()), "..", "Framework.Tests", "Sample.arxml"), dbFile);
                string dbc = null, feedback = null;
                // The fresh copy has nothing cached yet, so this first conversion runs
                // VecConvExec; the asserts check one frame line and one signal line of the DBC
                // text it returns.
                Assert.True(Convert(dbFile, "Body", ref dbc, ref feedback));
                Assert.Contains("BO_ 256 EngineData: 8 Engine", dbc);
                Assert.Contains(" SG_ EngineSpeed : 0|16@1+ (0.25,0) [0|16383.75] \"rpm\" Gateway", dbc);

                // The result is in the process's cache: a second conversion takes it from there (the marker proves that
                // VecConvExec did not run again).
                IAUTOSARConverterCache cache = Module1.GetConverterCache(Module1.GetManagerHolder());
                string cached = null, cachedFeedback = null;
                // The empty second argument matches the empty property file that Convert passes,
                // so this looks up the exact key that the conversion above stored.
                Assert.True(cache.GetCachedConvertedFile(dbFile, "", "Body", ref cached, ref cachedFeedback));
                Assert.Equal(dbc, cached);
                // Overwriting the entry with text VecConvExec would not produce turns the next
                // Convert into proof of a cache hit: a fresh conversion would return the real DBC
                // instead of "cached DBC".
                cache.StoreCachedConvertedFile(dbFile, "", "Body", "cached DBC", cachedFeedback);
                Assert.True(Convert(dbFile, "Body", ref dbc, ref feedback));
                Assert.Equal("cached DBC", dbc);

                // An unknown cluster: VecConvExec fails, its feedback names the clusters; nothing is cached.
                Assert.False(Convert(dbFile, "Chassis", ref dbc, ref feedback));
                Assert.Contains("The System Template has no CAN cluster 'Chassis'; its CAN clusters are: Body", feedback);
                Assert.False(cache.GetCachedConvertedFile(dbFile, "", "Chassis", ref cached, ref cachedFeedback));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void OnlineCacheFindsAResultByFileNetworkAndFileTime()
        {
            string folder = CreateTempFolder();
            try
            {
                string dbFile = Path.Combine(folder, "System.arxml");
                File.WriteAllText(dbFile, "<AUTOSAR/>");
                OnlineAUTOSARConverterCache cache = new OnlineAUTOSARConverterCache();
                string dbc = null, feedback = null;
                // Nothing is stored yet, so the first lookup misses; a store followed by a lookup
                // with the same three key parts returns both texts, while another network name
                // misses.
                Assert.False(cache.GetCachedConvertedFile(dbFile, "", "Body", ref dbc, ref feedback));
                cache.StoreCachedConvertedFile(dbFile, "", "Body", "BO_ 1 A: 8 X", "Info");
                Assert.True(cache.GetCachedConvertedFile(dbFile, "", "Body", ref dbc, ref feedback));
                Assert.Equal("BO_ 1 A: 8 X", dbc);
                Assert.Equal("Info", feedback);
                Assert.False(cache.GetCachedConvertedFile(dbFile, "", "Chassis", ref dbc, ref feedback));

                // The file written again (a new file time; file times here move in steps of a few ms) is converted again.
                Thread.Sleep(100);
                File.WriteAllText(dbFile, "<AUTOSAR></AUTOSAR>");
                Assert.False(cache.GetCachedConvertedFile(dbFile, "", "Body", ref dbc, ref feedback));

                // A full cache (16 results) drops the result used longest ago.
                for (int index = 0; index < 16; index++)
                {
                    cache.StoreCachedConvertedFile(dbFile, "", "N" + index, "BO_ " + index, "");
                }
                Assert.True(cache.GetCachedConvertedFile(dbFile, "", "N0", ref dbc, ref feedback));
                cache.StoreCachedConvertedFile(dbFile, "", "N16", "BO_ 16", "");
                Assert.True(cache.GetCachedConvertedFile(dbFile, "", "N0", ref dbc, ref feedback));
                Assert.False(cache.GetCachedConvertedFile(dbFile, "", "N1", ref dbc, ref feedback));
                Assert.True(cache.GetCachedConvertedFile(dbFile, "", "N16", ref dbc, ref feedback));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void OfflineCacheKeepsResultsAsFilesInItsFolderAndBypassesItselfWithoutIt()
        {
            string folder = CreateTempFolder();
            string cacheFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AUTOSARConverterCache");
            try
            {
                string dbFile = Path.Combine(folder, "System.arxml");
                File.WriteAllText(dbFile, "<AUTOSAR/>");
                string dbc = null, feedback = null;

                // The cache folder does not exist yet, so this instance keeps nothing, and its
                // lookup misses even right after the store.
                OfflineAUTOSARConverterCache bypassed = new OfflineAUTOSARConverterCache();
                bypassed.StoreCachedConvertedFile(dbFile, "", "Body", "BO_ 1 A: 8 X", "Info");
                Assert.False(bypassed.GetCachedConvertedFile(dbFile, "", "Body", ref dbc, ref feedback));

                Directory.CreateDirectory(cacheFolder);
                // Storing through one instance and reading through a second shows that results
                // live in the folder, not in the instance; each stored result takes two files
                // there.
                new OfflineAUTOSARConverterCache().StoreCachedConvertedFile(dbFile, "", "Body", "BO_ 1 A: 8 X", "Info");
                Assert.Equal(2, Directory.GetFiles(cacheFolder).Length);
                OfflineAUTOSARConverterCache cache = new OfflineAUTOSARConverterCache();
                Assert.True(cache.GetCachedConvertedFile(dbFile, "", "Body", ref dbc, ref feedback));
                Assert.Equal("BO_ 1 A: 8 X", dbc);
                Assert.Equal("Info", feedback);
                Assert.False(cache.GetCachedConvertedFile(dbFile, "", "Chassis", ref dbc, ref feedback));

                // Other content (other CRC): a miss; storing it replaces the outdated files.
                File.WriteAllText(dbFile, "<AUTOSAR></AUTOSAR>");
                Assert.False(cache.GetCachedConvertedFile(dbFile, "", "Body", ref dbc, ref feedback));
                cache.StoreCachedConvertedFile(dbFile, "", "Body", "BO_ 2 B: 8 X", "");
                Assert.Equal(2, Directory.GetFiles(cacheFolder).Length);
                Assert.True(cache.GetCachedConvertedFile(dbFile, "", "Body", ref dbc, ref feedback));
                Assert.Equal("BO_ 2 B: 8 X", dbc);
            }
            finally
            {
                Directory.Delete(folder, true);
                // The cache folder lies beside the test binaries and is shared by every run, so it
                // is removed here; otherwise a later run would find stored results and the bypass
                // check would fail.
                if (Directory.Exists(cacheFolder))
                {
                    Directory.Delete(cacheFolder, true);
                }
            }
        }

        /// <summary>
        /// The three inputs become native string handles, the first argument is null and the mode
        /// is the AUTOSAR-to-DBC one; results come back by ref, and the finally releases all three
        /// handles' string data whether the call returns or throws.
        /// </summary>
        private static bool Convert(string dbFile, string networkName, ref string convertedDBC, ref string feedback)
        {
            CStringHandle db = CreateCString(dbFile), network = CreateCString(networkName), propertyFile = CreateCString("");
            try
            {
                return Module1.ConvertWithCache(null, &db, &propertyFile, &network, Module1.AutosarToDBCConversionMode, ref convertedDBC, ref feedback);
            }
            finally
            {
                Module1.ReleaseStringData((CStringData*)(db.m_pszData - 16));
                Module1.ReleaseStringData((CStringData*)(network.m_pszData - 16));
                Module1.ReleaseStringData((CStringData*)(propertyFile.m_pszData - 16));
            }
        }

        /// <summary>
        /// Encoding.ASCII turns each non-ASCII character into '?'. The bytes are copied into the
        /// block from AllocateStringData right after its header and followed by a terminating zero,
        /// and nDataLength counts the bytes without that zero. For "" only the zero is written, and
        /// m_pszData points at the characters.
        /// </summary>
        private static CStringHandle CreateCString(string text)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(text);
            CStringData* data = Module1.AllocateStringData(bytes.Length);
            byte* characters = (byte*)(data + 1);
            for (int index = 0; index < bytes.Length; index++)
            {
                characters[index] = bytes[index];
            }
            characters[bytes.Length] = 0;
            data->nDataLength = bytes.Length;
            CStringHandle handle;
            handle.m_pszData = (int)characters;
            return handle;
        }

        private static string CreateTempFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// CallerFilePath fills path at compile time when the caller passes nothing.
        /// </summary>
        private static string SourceFile([CallerFilePath] string path = null)
        {
            return path;
        }
    }
}
