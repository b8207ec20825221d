/*
 * Tests that the transformation pipeline turns the sample ARXML System Template into DBC text,
 * checking both the emitted lines and the feedback it reports. Convert builds a pipeline that
 * writes to a caller-supplied feedback channel and returns the DBC text. ConvertChanged first
 * writes a temporary copy of the sample with one text replacement, converts it, and then deletes
 * the copy. One test instead runs the VecConvExec entry point through reflection and reads the
 * files it writes.
 */
using System;
using System.IO;
using System.Reflection;
using Framework;
using Framework.Pipelining;
using Xunit;

namespace Framework.Tests
{
    public class SystemTemplate2DBCTests
    {
        /// <summary>
        /// The sample is read from the test output's base directory, so it must be copied there
        /// with the binaries.
        /// </summary>
        private static readonly string Sample = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Sample.arxml");

        private static string Convert(string file, FeedbackChannel feedback)
        {
            IPipeline pipeline = new TransformationPipeline(Pipeline.SystemTempalte302DBC);
            pipeline.FeedbackChannel = feedback;
            // Info messages go to TextWriter.Null, so only the feedback channel is checked.
            pipeline.InfoChannel = new InfoChannel(TextWriter.Null);
            // Body is the cluster that the unknown-cluster test reports as the sample's only CAN
            // cluster.
            pipeline.SetProperty("ClusterName", "Body");
            string dbc;
            pipeline.Transform(file, out dbc);
            return dbc;
        }

        private static string ConvertChanged(string oldText, string newText, FeedbackChannel feedback)
        {
            string file = Path.GetTempFileName();
            // Replace changes every occurrence, and leaves the text unchanged if oldText is
            // missing.
            File.WriteAllText(file, File.ReadAllText(Sample).Replace(oldText, newText));
            // The finally block deletes the temporary file even when Convert throws.
            try { return Convert(file, feedback); }
            finally { File.Delete(file); }
        }

        [Fact]
        public void SampleBecomesDbc()
        {
            FeedbackChannel feedback = new FeedbackChannel();
            // The text is split on '\n' only and each expected line must match exactly, so any
            // '\r' left at a line end would break the match.
            string[] lines = Convert(Sample, feedback).Split('\n');

            // A clean sample must produce no feedback entries of any kind.
            Assert.Empty(feedback.GetAll);
            foreach (string line in new[] {
                "BU_: Engine Gateway",
                "VAL_TABLE_ GearText 0 \"Neutral\" 1 \"First\" 3 \"Reverse\" ;",
                "BO_ 256 EngineData: 8 Engine",
                " SG_ EngineSpeed : 0|16@1+ (0.25,0) [0|16383.75] \"rpm\" Gateway",
                " SG_ GearPosition : 16|3@1+ (1,0) [0|3] \"\" Gateway",
                "BO_ 512 BrakeStatus: 8 Gateway",
                " SG_ VehicleSpeed : 7|16@0+ (0.0078125,0) [0|511.9921875] \"km/h\" Engine",
                " SG_ BrakePressureFrontAxleLeftWh_1 : 17|10@0+ (1,0) [0|0] \"\" Engine",
                " SG_ Deceleration : 39|8@0- (0.5,-10) [-74|53.5] \"m/s2\" Engine",
                " SG_ BrakeActive : 40|1@1+ (1,0) [0|1] \"\" Engine",
                "BO_ 2016 DIAG_RQ_Engine: 8 Gateway",
                "CM_ SG_ 256 EngineSpeed \"Crankshaft 'speed'\";",
                "BA_ \"DBName\" \"Body\";",
                "BA_ \"DiagRequest\" BO_ 2016 1;",
                "VAL_ 256 GearPosition 0 \"Neutral\" 1 \"First\" 3 \"Reverse\" ;",
                "VAL_ 512 BrakeActive 1 \"TRUE\" 0 \"FALSE\" ;" })
                Assert.Contains(line, lines);
        }

        [Fact]
        public void MissingArgumentsFailAndAnUnknownClusterFailsWithTheErrorInTheFeedbackFile()
        {
            string content = Path.GetTempFileName(), feedback = Path.GetTempFileName();
            // With no arguments, the entry point is expected to return exit code 2.
            Assert.Equal(2, (int)Assembly.Load("VecConvExec").EntryPoint.Invoke(null, new object[] { new string[0] }));
            // The arguments are, in order: input file, cluster name, content output path, feedback
            // output path and pipeline name.
            int exitCode = (int)Assembly.Load("VecConvExec").EntryPoint.Invoke(null, new object[] { new[] { Sample, "Chassis", content, feedback, "SystemTempalte302DBC" } });

            // The test only checks that the exit code is not 1.
            Assert.NotEqual(1, exitCode);
            // ReadString reads a length-prefixed string, so the content file must hold an empty
            // string.
            using (BinaryReader reader = new BinaryReader(File.OpenRead(content)))
                Assert.Equal("", reader.ReadString());
            using (BinaryReader reader = new BinaryReader(File.OpenRead(feedback)))
                Assert.Equal("Error\tDBC\t\t\tThe System Template has no CAN cluster 'Chassis'; its CAN clusters are: Body\n", reader.ReadString());
            File.Delete(content);
            File.Delete(feedback);
        }

        [Fact]
        public void BrokenReferenceIsAnErrorAtItsLocation()
        {
            FeedbackChannel feedback = new FeedbackChannel();
            // The second frame triggering's FRAME-REF is renamed so that it points at
            // /Frame/Brake.
            string dbc = ConvertChanged("/Frame/BrakeStatus<", "/Frame/Brake<", feedback);

            Description error = Assert.Single(feedback.GetError);
            // Location is an element path with 1-based indices, while ASRLocation is built from
            // short names.
            Assert.Equal("/AUTOSAR[1]/TOP-LEVEL-PACKAGES[1]/AR-PACKAGE[1]/ELEMENTS[1]/CAN-CLUSTER[1]/PHYSICAL-CHANNELS[1]/PHYSICAL-CHANNEL[1]/FRAME-TRIGGERINGSS[1]/CAN-FRAME-TRIGGERING[2]/FRAME-REF", error.Location);
            Assert.Equal("/Cluster/Body/BodyCAN/FT_BrakeStatus", error.ASRLocation);
            // The frame whose reference failed to resolve is left out of the output.
            Assert.DoesNotContain("BO_ 512", dbc);
        }

        [Fact]
        public void NmPduFrameGetsTheNmBlock()
        {
            FeedbackChannel feedback = new FeedbackChannel();
            // The Diag signal PDU becomes an NM PDU of the same name and length, so frame 2016
            // should get the multiplexed NM signals.
            string[] lines = ConvertChanged("<SIGNAL-I-PDU><SHORT-NAME>Diag</SHORT-NAME><LENGTH>64</LENGTH></SIGNAL-I-PDU>", "<NM-PDU><SHORT-NAME>Diag</SHORT-NAME><LENGTH>64</LENGTH></NM-PDU>", feedback).Split('\n');

            Assert.Empty(feedback.GetAll);
            Assert.Contains(" SG_ AwakeRsn_Gateway m15 : 32|1@1+ (1,0) [0|0] \"\" Engine", lines);
            Assert.Contains("BA_ \"GenSigSNA\" SG_ 2016 NM_Ud_Srv \"FFh\";", lines);
            Assert.Contains("VAL_ 2016 NM_Mode 252 \"LHOM\" 253 \"RING\" 254 \"ALIVE\" 255 \"SNA\";", lines);
        }
    }
}
