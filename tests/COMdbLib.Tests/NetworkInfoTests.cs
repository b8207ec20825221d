/*
 * Writes small DBC, FIBEX and LDF files into a temporary folder and checks how a manager turns
 * them into network infos and opens databases from those infos. The constructor gives each test a
 * fresh folder and manager, and Dispose deletes both, so files written by one test never reach
 * another. Infos carry open options. The tests compare the frame, signal and node names, open
 * results and database identities that come back for different option values. They also cover
 * XPath access, serialization to a byte blob and reading from a stream.
 */
using System;
using System.IO;
using System.Linq;
using Vector.COMdbLib;
using Xunit;

namespace COMdbLib.Tests
{
    // Network infos of a file and opening by them (their options), XML access, serialization and stream input.
    public class NetworkInfoTests : IDisposable
    {
        /// <summary>
        /// Two nodes and two messages with one signal each; FramesAndSignals yields EngineData,
        /// EngineSpeed, Status, Brightness from it.
        /// </summary>
        private const string Dbc = "BU_: Engine Dashboard\nBO_ 256 EngineData: 8 Engine\n SG_ EngineSpeed : 0|16@1+ (0.25,0) [0|16383.75] \"rpm\" Dashboard\n"
            + "BO_ 512 Status: 2 Dashboard\n SG_ Brightness : 7|8@0+ (1,0) [0|255] \"%\" Engine\n";

        // FIBEX 3.1: two FlexRay clusters, each with a channel and a frame (Chassis: a frame with a PDU).
        private static readonly string Fibex = "<fx:FIBEX xmlns:fx=\"http://www.asam.net/xml/fbx\" xmlns:ho=\"http://www.asam.net/xml\" VERSION=\"3.1.0\"><fx:ELEMENTS><fx:CLUSTERS>"
            + "<fx:CLUSTER ID=\"CL1\"><ho:SHORT-NAME>Chassis</ho:SHORT-NAME><fx:PROTOCOL>FlexRay</fx:PROTOCOL><fx:CHANNEL-REFS><fx:CHANNEL-REF ID-REF=\"CH1\"/></fx:CHANNEL-REFS></fx:CLUSTER>"
            + "<fx:CLUSTER ID=\"CL2\"><ho:SHORT-NAME>Body</ho:SHORT-NAME><fx:PROTOCOL>FlexRay</fx:PROTOCOL><fx:CHANNEL-REFS><fx:CHANNEL-REF ID-REF=\"CH2\"/></fx:CHANNEL-REFS></fx:CLUSTER>"
            + "</fx:CLUSTERS><fx:CHANNELS>" + Channel("CH1", "F1", 1) + Channel("CH2", "F2", 2) + "</fx:CHANNELS>"
            + "<fx:PDUS><fx:PDU ID=\"P1\"><ho:SHORT-NAME>ChassisPdu</ho:SHORT-NAME><fx:BYTE-LENGTH>2</fx:BYTE-LENGTH></fx:PDU></fx:PDUS><fx:FRAMES>"
            + "<fx:FRAME ID=\"F1\"><ho:SHORT-NAME>ChassisFrame</ho:SHORT-NAME><fx:BYTE-LENGTH>8</fx:BYTE-LENGTH><fx:PDU-INSTANCES><fx:PDU-INSTANCE ID=\"PI1\"><fx:PDU-REF ID-REF=\"P1\"/><fx:BIT-POSITION>0</fx:BIT-POSITION></fx:PDU-INSTANCE></fx:PDU-INSTANCES></fx:FRAME>"
            + "<fx:FRAME ID=\"F2\"><ho:SHORT-NAME>BodyFrame</ho:SHORT-NAME><fx:BYTE-LENGTH>4</fx:BYTE-LENGTH></fx:FRAME></fx:FRAMES></fx:ELEMENTS></fx:FIBEX>";

        /// <summary>
        /// One master and one slave on channel CH1; the channel name is what the postfix option
        /// appends to node names.
        /// </summary>
        private const string Ldf = "LIN_description_file;\nLIN_protocol_version = \"2.1\";\nLIN_language_version = \"2.1\";\nLIN_speed = 19.2 kbps;\nChannel_name = \"CH1\";\n"
            + "Nodes { Master: Gateway, 5 ms, 0.1 ms; Slaves: Door; }\nSignals { DoorState: 8, 0, Door, Gateway; }\nFrames { DoorFrame: 0x10, Door, 1 { DoorState, 0; } }\n";

        /// <summary>
        /// Builds a channel whose single frame triggering references the given frame id at the
        /// given slot; the triggering id is T plus the frame id, e.g. TF1 for F1.
        /// </summary>
        private static string Channel(string id, string frame, int slot)
        {
            return "<fx:CHANNEL ID=\"" + id + "\"><ho:SHORT-NAME>A</ho:SHORT-NAME><fx:FRAME-TRIGGERINGS><fx:FRAME-TRIGGERING ID=\"T" + frame + "\"><fx:TIMINGS><fx:ABSOLUTELY-SCHEDULED-TIMING><fx:SLOT-ID>"
                + slot + "</fx:SLOT-ID><fx:BASE-CYCLE>0</fx:BASE-CYCLE><fx:CYCLE-REPETITION>1</fx:CYCLE-REPETITION></fx:ABSOLUTELY-SCHEDULED-TIMING></fx:TIMINGS><fx:FRAME-REF ID-REF=\""
                + frame + "\"/></fx:FRAME-TRIGGERING></fx:FRAME-TRIGGERINGS></fx:CHANNEL>";
        }

        private readonly string m_Folder;
        private readonly IDBManager m_Manager;

        /// <summary>
        /// xUnit builds a new instance per test, so each test has its own folder, named with a
        /// fresh GUID, and its own manager.
        /// </summary>
        public NetworkInfoTests()
        {
            m_Folder = Path.Combine(Path.GetTempPath(), "NetworkInfoTests_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(m_Folder);
            m_Manager = COMdbLibModule.CreateDBManager();
        }

        public void Dispose()
        {
            // The manager is deleted before the folder and everything in it are removed.
            m_Manager.Delete();
            Directory.Delete(m_Folder, true);
        }

        /// <summary>
        /// Overwrites any file of that name in the test folder and returns the full path.
        /// </summary>
        private string WriteFile(string name, string text)
        {
            string file = Path.Combine(m_Folder, name);
            File.WriteAllText(file, text);
            return file;
        }

        private static string[] FramesAndSignals(IDatabase database)
        {
            // Lists each frame or PDU name followed by the names of the signals mapped into it,
            // keeping the order of the sets.
            return database.DBNetwork.FrameOrPDUs.SelectMany(f => new[] { f.Name }.Concat(f.MappedSignals.Select(m => m.Signal.Name))).ToArray();
        }

        [Fact]
        public void InfosOfADbcFileOpenItsNetworkAndInfosWithTheSameOptionsShareTheDatabase()
        {
            string file = WriteFile("demo.dbc", Dbc);
            // The DBC file yields exactly one CAN info, named after the file name without its
            // extension.
            INetworkInfoSet infos = m_Manager.GetNetworkInfosOfDatabaseFile(file);
            INetworkInfo info = infos.Single();
            Assert.Equal("demo", info.NetworkName);
            Assert.Equal(file, info.DatabaseFile);
            Assert.Equal(NetworkType.kNetworkTypeCAN, info.TypeOfNetwork);
            // A missing file, null and the empty string each give an empty set rather than an
            // exception.
            Assert.Equal(new[] { 0u, 0u, 0u }, new[] { Path.Combine(m_Folder, "none.dbc"), null, "" }.Select(f => m_Manager.GetNetworkInfosOfDatabaseFile(f).Count));

            // Three more infos join the set: one with the same file and name as the first, one
            // that differs only in string encoding, and one for a missing file.
            INetworkInfo same = infos.CreateAndAddNetworkInfo();
            same.DatabaseFile = file;
            same.NetworkName = "demo";
            INetworkInfo latin1 = infos.CreateAndAddNetworkInfo();
            latin1.DatabaseFile = file;
            latin1.NetworkName = "demo";
            latin1.EncodingForNETStringConversions = EncodingForNETStringConversionsConfiguration.ISO8859Latin1;
            INetworkInfo missing = infos.CreateAndAddNetworkInfo();
            missing.DatabaseFile = Path.Combine(m_Folder, "none.dbc");
            // One call opens every info in the set and records a result on each.
            m_Manager.OpenDatabasesByNetworkInfos(infos);

            Assert.Equal(new[] { OpenDatabaseResult.OpenSuccess, OpenDatabaseResult.OpenSuccess, OpenDatabaseResult.OpenSuccess, OpenDatabaseResult.FileNotFound },
                infos.Select(i => i.OpenResult).ToArray());
            Assert.Equal(new[] { "EngineData", "EngineSpeed", "Status", "Brightness" }, FramesAndSignals(info.Database));
            // Infos with matching file, name and options share one database object, while a
            // different encoding opens a second one; the failed info holds none, so the manager
            // counts two databases.
            Assert.Same(info.Database, same.Database);
            Assert.NotSame(info.Database, latin1.Database);
            Assert.Null(missing.Database);
            Assert.Equal(2u, m_Manager.Databases.Count);
            string result = null;
            // A database read from a DBC file has no XML source, so the query reports that instead
            // of a result.
            Assert.Equal(XMLAccessResult.XMLAccessNoXMLSource, info.Database.ExecuteXPathQuery("/*", ref result));
        }

        [Fact]
        public void FibexInfosOpenEitherClusterByNameAndTheDatabaseAnswersXPathQueries()
        {
            string file = WriteFile("two.xml", Fibex);
            INetworkInfoSet infos = m_Manager.GetNetworkInfosOfDatabaseFile(file);
            // One info per cluster, in document order, each typed FlexRay.
            Assert.Equal(new[] { "Chassis", "Body" }, infos.Select(i => i.NetworkName).ToArray());
            Assert.All(infos, i => Assert.Equal(NetworkType.kNetworkTypeFlexRay, i.TypeOfNetwork));
            m_Manager.OpenDatabasesByNetworkInfos(infos);
            // Each database holds only its own cluster's frames; the Chassis frame is followed by
            // the PDU it carries.
            Assert.Equal(new[] { "ChassisFrame", "ChassisPdu" }, infos[0].Database.DBNetwork.FrameOrPDUs.Select(f => f.Name).ToArray());
            Assert.Equal(new[] { "BodyFrame" }, infos[1].Database.DBNetwork.FrameOrPDUs.Select(f => f.Name).ToArray());

            string result = null;
            // Although asked through the Body database, the query runs over the whole file, so
            // both cluster names appear, each followed by a newline; the fx and ho prefixes
            // resolve to the document's namespaces.
            Assert.Equal(XMLAccessResult.XMLAccessSuccess, infos[1].Database.ExecuteXPathQuery("//fx:CLUSTER/ho:SHORT-NAME", ref result));
            Assert.Equal("Chassis" + Environment.NewLine + "Body" + Environment.NewLine, result);
            // A string() query yields only the text of the first match.
            Assert.Equal(XMLAccessResult.XMLAccessSuccess, infos[1].Database.ExecuteXPathQuery("string(//fx:CLUSTER/ho:SHORT-NAME)", ref result));
            Assert.Equal("Chassis", result);
            // An unclosed predicate is reported as a query error.
            Assert.Equal(XMLAccessResult.XMLAccessQueryError, infos[1].Database.ExecuteXPathQuery("//fx:CLUSTER[", ref result));
            Stream xml = null;
            // The stream returns the file text unchanged.
            Assert.Equal(XMLAccessResult.XMLAccessSuccess, infos[1].Database.GetXMLStream(ref xml));
            Assert.Equal(Fibex, new StreamReader(xml).ReadToEnd());
        }

        [Fact]
        public void UpdateBitAndLINPostfixOptionsChangeWhatTheObjectsShow()
        {
            // Four infos in one set: the FIBEX file with update-bit calculation off and on, then
            // the LDF file with the channel postfix off and on; WriteFile rewrites the same path
            // on each loop pass.
            INetworkInfoSet infos = m_Manager.CreateEmptyNetworkInfoSet();
            foreach (UpdateBitPositionCalculationConfiguration updateBit in new[] { UpdateBitPositionCalculationConfiguration.NoUpdateBitPositionCalculation, UpdateBitPositionCalculationConfiguration.CalculateUpdateBitPositionForFIBEX })
            {
                INetworkInfo info = infos.CreateAndAddNetworkInfo();
                info.DatabaseFile = WriteFile("two.xml", Fibex);
                info.CalculateUpdateBit = updateBit;
            }
            foreach (LINChannelPostfixConfiguration postfix in new[] { LINChannelPostfixConfiguration.DisableLINChannelPostfix, LINChannelPostfixConfiguration.EnableLINChannelPostfixIncludingMasterNode })
            {
                INetworkInfo info = infos.CreateAndAddNetworkInfo();
                info.DatabaseFile = WriteFile("door.ldf", Ldf);
                info.UseLINChannelPostfix = postfix;
            }
            m_Manager.OpenDatabasesByNetworkInfos(infos);

            // Reads the update bit position of the first PDU mapped into the first frame of each
            // FIBEX database.
            int[] updateBits = infos.Take(2).Select(i =>
            {
                int position = -1;
                ((IFlexRayFrame)i.Database.DBNetwork.FrameOrPDUs.First()).MappedFlexRayPDUs[0].GetUpdateBitPosition(ref position);
                return position;
            }).ToArray();
            // Without calculation the position comes back as -1; with it, the PDU in the Chassis
            // frame reports bit 56.
            Assert.Equal(new[] { -1, 56 }, updateBits);
            // With the postfix off, node names are as in the file; the option that includes the
            // master node appends _CH1, the channel name, to master Gateway and slave Door alike.
            Assert.Equal(new[] { "Gateway", "Door" }, infos[2].Database.DBNetwork.Nodes.Select(n => n.Name).ToArray());
            Assert.Equal(new[] { "Gateway_CH1", "Door_CH1" }, infos[3].Database.DBNetwork.Nodes.Select(n => n.Name).ToArray());
        }

        [Fact]
        public void SerializedDatabaseReopensFromItsBlobAndFromAStreamWithoutTheFile()
        {
            string file = WriteFile("demo.dbc", Dbc);
            IDatabase database = null;
            // Opens directly by path, outside any info set.
            Assert.Equal(OpenDatabaseResult.OpenSuccess, m_Manager.OpenDatabase(file, ref database));
            // The blob is sized from the length the manager reports, then filled by serializing
            // the open database.
            byte[] blob = new byte[m_Manager.GetDatabaseByteLengthForSerialization(database)];
            Assert.True(m_Manager.SerializeDatabase(database, blob));
            string[] framesAndSignals = FramesAndSignals(database);
            m_Manager.CloseDatabase(database);
            // The file's bytes are kept for the stream infos, then the file is deleted so the
            // later opens cannot read it from disk.
            byte[] fileBytes = File.ReadAllBytes(file);
            File.Delete(file);

            INetworkInfoSet infos = m_Manager.CreateEmptyNetworkInfoSet();
            INetworkInfo fromBlob = infos.CreateAndAddNetworkInfo();
            fromBlob.SetBLOBForDeserialization(blob);
            INetworkInfo fromStream = infos.CreateAndAddNetworkInfo();
            // A file name is set alongside the stream; the last check shows that opening does not
            // recreate the file.
            fromStream.DatabaseFile = file;
            fromStream.SetInputStream(new MemoryStream(fileBytes));
            INetworkInfo damagedBlob = infos.CreateAndAddNetworkInfo();
            // The blob cut by one byte and a stream disposed before use produce the two failure
            // results.
            damagedBlob.SetBLOBForDeserialization(blob.Take(blob.Length - 1).ToArray());
            INetworkInfo unreadableStream = infos.CreateAndAddNetworkInfo();
            unreadableStream.DatabaseFile = file;
            MemoryStream closedStream = new MemoryStream(fileBytes);
            closedStream.Dispose();
            unreadableStream.SetInputStream(closedStream);
            m_Manager.OpenDatabasesByNetworkInfos(infos);

            Assert.Equal(new[] { OpenDatabaseResult.OpenSuccess, OpenDatabaseResult.OpenSuccess, OpenDatabaseResult.FatalDeserializationError, OpenDatabaseResult.FatalInputStreamError },
                infos.Select(i => i.OpenResult).ToArray());
            // The blob restores the original file path and network name, and both reopened
            // databases hold the same frames and signals as the original.
            Assert.Equal(file, fromBlob.Database.DatabaseFile);
            Assert.Equal("demo", fromBlob.Database.DBNetwork.Name);
            Assert.Equal(framesAndSignals, FramesAndSignals(fromBlob.Database));
            Assert.Equal(framesAndSignals, FramesAndSignals(fromStream.Database));
            Assert.False(File.Exists(file));
        }
    }
}
