/*
 * Opens DBC text through COMdbLib and checks what the resulting database exposes besides frames:
 * comments, attribute definitions and values including node relations, value tables with textual
 * and linear encodings, env vars, signal groups, multiplexing, signal value conversions and error
 * reporting. Most tests open the shared Dbc text. Each opening writes the text to content.dbc in a
 * per-instance temp folder and reads it through the instance's DB manager. xUnit builds a new
 * instance per test, so each test gets its own folder and manager, and Dispose deletes the manager
 * and then the folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Vector.COMdbLib;
using Xunit;

namespace COMdbLib.Tests
{
    // What a DBC holds besides its frames and signals: comments, attributes, value tables and encodings, env vars, signal
    // groups, multiplexing and the per-signal conversions.
    public class DbcContentTests : IDisposable
    {
        /// <summary>
        /// In the shared text, Status carries the multiplexor Mode (M) with Temp under m0 and Gear
        /// under m2, and Command carries the plain signals Switch and Level. The three EV_ lines
        /// give env vars of different types and access values. The BA_DEF_/BA_ block mixes plain,
        /// enum and relation attributes, some with explicit values and some without, so that
        /// defaults can be checked.
        /// </summary>
        private const string Dbc = @"BU_: Engine Gateway
VAL_TABLE_ OnOff 1 ""On"" 0 ""Off"" ;
BO_ 100 Status: 8 Engine
 SG_ Mode M : 0|8@1+ (1,0) [0|0] """" Gateway
 SG_ Temp m0 : 8|8@1- (0.5,-10) [-50|50] ""degC"" Gateway
 SG_ Gear m2 : 8|4@1+ (1,0) [0|15] """" Gateway
BO_ 200 Command: 2 Gateway
 SG_ Switch : 0|1@1+ (1,0) [0|1] """" Engine
 SG_ Level : 1|7@1+ (1,0) [0|100] ""%"" Engine
EV_ EngineTemp: 1 [-40|150] ""degC"" 20 1 DUMMY_NODE_VECTOR1 Engine,Gateway;
EV_ Blob: 0 [0|0] """" 0 2 DUMMY_NODE_VECTOR8003 Gateway;
EV_ Label: 0 [0|0] """" 0 3 DUMMY_NODE_VECTOR8000 VECTOR__XXX;
ENVVAR_DATA_ Blob: 16;
CM_ ""Net"";
CM_ BU_ Engine ""Node"";
CM_ BO_ 100 ""Frame"";
CM_ SG_ 100 Temp ""Signal"";
CM_ EV_ EngineTemp ""EnvVar"";
BA_DEF_ ""DBName"" STRING ;
BA_DEF_ BO_ ""CycleTime"" INT 0 10000;
BA_DEF_ BO_ ""SendType"" ENUM ""Cyclic"",""OnChange"",""IfActive"";
BA_DEF_ SG_ ""StartValue"" FLOAT 0 1000;
BA_DEF_REL_ BU_EV_REL_ ""Access"" INT 0 10;
BA_DEF_REL_ BU_SG_REL_ ""RxTimeout"" INT 0 5000;
BA_DEF_REL_ BU_BO_REL_ ""TxDelay"" HEX 0 100;
BA_DEF_DEF_ ""CycleTime"" 100;
BA_DEF_DEF_ ""SendType"" ""OnChange"";
BA_DEF_DEF_REL_ ""Access"" 1;
BA_ ""DBName"" ""Powertrain"";
BA_ ""CycleTime"" BO_ 100 20;
BA_ ""SendType"" BO_ 200 2;
BA_ ""StartValue"" SG_ 100 Temp 12.5;
BA_REL_ ""Access"" BU_EV_REL_ Gateway EngineTemp 5;
BA_REL_ ""RxTimeout"" BU_SG_REL_ Engine SG_ 200 Level 250;
BA_REL_ ""TxDelay"" BU_BO_REL_ Engine 100 7;
VAL_ 100 Mode 0 ""Temp"" 2 ""Gear"" 1 ""Speed"" ;
VAL_ EngineTemp 0 ""Cold"" 100 ""Hot"" ;
SIG_GROUP_ 200 Controls 1 : Switch Level;
SG_MUL_VAL_ 100 Gear Mode 2-3, 5 - 5;
";

        /// <summary>
        /// Every Open writes to the same content.dbc here, which is why error messages start with
        /// that file name.
        /// </summary>
        private readonly string m_Folder;
        /// <summary>
        /// Opens every database of the test; Dispose calls its Delete before removing the folder.
        /// </summary>
        private readonly IDBManager m_Manager;

        public DbcContentTests()
        {
            m_Folder = Path.Combine(Path.GetTempPath(), "DbcContentTests_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(m_Folder);
            m_Manager = COMdbLibModule.CreateDBManager();
        }

        public void Dispose()
        {
            m_Manager.Delete();
            Directory.Delete(m_Folder, true);
        }

        /// <summary>
        /// The database is returned even when the expected result is a failure, which lets the
        /// error test inspect what was read.
        /// </summary>
        private IDatabase Open(string text, OpenDatabaseResult expected = OpenDatabaseResult.OpenSuccess)
        {
            string file = Path.Combine(m_Folder, "content.dbc");
            File.WriteAllText(file, text);
            IDatabase database = null;
            Assert.Equal(expected, m_Manager.OpenDatabase(file, ref database));
            return database;
        }

        [Fact]
        public void CommentsReachNetworkNodeFrameSignalAndEnvVar()
        {
            IDatabase database = Open(Dbc);
            ICANBus bus = (ICANBus)database.DBNetwork;
            Assert.Equal("Net", bus.Comment);
            Assert.Equal("Node", bus.CANNodes.GetCANNodeByName("Engine").Comment);
            Assert.Equal("Frame", bus.CANFrames.GetCANFrameByID(100u).Comment);
            Assert.Equal("Signal", bus.Signals.GetSignalByName("Temp").Comment);
            Assert.Equal("EnvVar", database.EnvVars.GetEnvVarByName("EngineTemp").Comment);
        }

        [Fact]
        public void AttributesGiveValuesDefaultsEnumTextsAndRelationValues()
        {
            IDatabase database = Open(Dbc);
            ICANBus bus = (ICANBus)database.DBNetwork;
            // The DBName attribute names the network.
            Assert.Equal("Powertrain", bus.Name);
            IAttributeDefinitionSet definitions = database.AttributeDefinitions;
            // Sorted by name, the list holds the BA_DEF_REL_ definitions alongside the plain ones;
            // by object type kObjMessage only the two BO_ definitions appear, not the BU_BO_REL_
            // one.
            Assert.Equal(new[] { "Access", "CycleTime", "DBName", "RxTimeout", "SendType", "StartValue", "TxDelay" }, definitions.GetAttributeDefinitionsSortedByName(true).Select(d => d.Name));
            Assert.Equal(new[] { "CycleTime", "SendType" }, definitions.GetAttributeDefinitionsByObjectType(COMdbLibObjectType.kObjMessage).Select(d => d.Name));
            IAttributeDefinition sendType = definitions.GetAttributeDefinitionByName("SendType");
            Assert.Equal(COMdbLibDataType.kDtypEnum, sendType.DataType);
            Assert.Equal("OnChange", sendType.DefaultString);
            Assert.Same(database, sendType.Database);
            // Enum values come back as textual encodings, here sorted by text rather than in their
            // declared order Cyclic, OnChange, IfActive.
            Assert.Equal(new[] { "Cyclic", "IfActive", "OnChange" }, sendType.TextualEncodingAccess.TextualEncodings.GetTextualEncodingsSortedByText(true).Select(e => e.Text));

            IAttributeAccess status = bus.CANFrames.GetCANFrameByID(100u).Attributes;
            IAttributeAccess command = bus.CANFrames.GetCANFrameByID(200u).Attributes;
            double number = 0.0;
            string text = null;
            Assert.Equal(AttributeResult.AttributeOK, status.GetNumberValue("CycleTime", ref number));
            Assert.Equal(20.0, number);
            Assert.False(status.IsAttributeDefault("CycleTime"));
            // Command has no BA_ for CycleTime, so it gets the BA_DEF_DEF_ value 100 and counts as
            // default, while Status has its own value 20.
            Assert.Equal(AttributeResult.AttributeOK, command.GetNumberValue("CycleTime", ref number));
            Assert.Equal(100.0, number);
            Assert.True(command.IsAttributeDefault("CycleTime"));
            // Enums: the value is the index, its text the enum value; the default text gives the default index.
            Assert.Equal(AttributeResult.AttributeOK, command.GetStringValue("SendType", ref text));
            // Trace: Command's SendType value 2 indexes Cyclic(0), OnChange(1), IfActive(2),
            // giving IfActive; Status has no value, so the default text OnChange gives index 1.
            Assert.Equal("IfActive", text);
            Assert.Equal(AttributeResult.AttributeOK, status.GetNumberValue("SendType", ref number));
            Assert.Equal(1.0, number);
            Assert.Equal(AttributeResult.AttributeOK, status.GetStringValue("SendType", ref text));
            Assert.Equal("OnChange", text);
            // An INT attribute read as a string gives AttributeWrongDataType, the SG_ attribute
            // StartValue read on a frame gives AttributeWrongObjectType, and an undefined name
            // gives AttributeNotFound.
            Assert.Equal(AttributeResult.AttributeWrongDataType, status.GetStringValue("CycleTime", ref text));
            Assert.Equal(AttributeResult.AttributeWrongObjectType, status.GetNumberValue("StartValue", ref number));
            Assert.Equal(AttributeResult.AttributeNotFound, status.GetNumberValue("Nothing", ref number));
            Assert.True(status.AttributeExists("StartValue"));
            Assert.False(status.AttributeExistsForThisObjectType("StartValue"));
            Assert.Equal(AttributeResult.AttributeOK, bus.Signals.GetSignalByName("Temp").Attributes.GetNumberValue("StartValue", ref number));
            Assert.Equal(12.5, number);
            Assert.Equal(AttributeResult.AttributeOK, bus.Attributes.GetStringValue("DBName", ref text));
            Assert.Equal("Powertrain", text);

            // BA_REL_: node - env var (the other node has the default), node - received signal, node - sent frame.
            IEnvVar engineTemp = database.EnvVars.GetEnvVarByName("EngineTemp");
            engineTemp.EnvVarNodes.GetEnvVarNodeByNodeName("Gateway").Attributes.GetNumberValue("Access", ref number);
            Assert.Equal(5.0, number);
            // Engine has no BA_REL_ for Access, so it gets the BA_DEF_DEF_REL_ default 1.
            engineTemp.EnvVarNodes.GetEnvVarNodeByNodeName("Engine").Attributes.GetNumberValue("Access", ref number);
            Assert.Equal(1.0, number);
            ICANNode engine = bus.CANNodes.GetCANNodeByName("Engine");
            engine.NodeRxSignals.GetNodeRxSignalBySignalAndFrameName("Level", "Command").Attributes.GetNumberValue("RxTimeout", ref number);
            Assert.Equal(250.0, number);
            // Index 0 of Engine's sent frames is Status (BO_ 100 ... Engine), whose BU_BO_REL_
            // TxDelay value is 7.
            engine.NodeTxFrameOrPDUs[0u].Attributes.GetNumberValue("TxDelay", ref number);
            Assert.Equal(7.0, number);
        }

        [Fact]
        public void ValueTablesTextualAndLinearEncodingsAreLookedUp()
        {
            IDatabase database = Open(Dbc);
            // OnOff is the only VAL_TABLE_; sorted by index, Off (0) comes before On (1), although
            // the line lists On first.
            IGlobalValueTable table = database.GlobalValueTables[0u];
            Assert.Equal("OnOff", table.Name);
            Assert.Equal(new[] { "Off", "On" }, table.TextualEncodingAccess.TextualEncodings.GetTextualEncodingsSortedByIndex(true).Select(e => e.Text));

            ISignal mode = database.DBNetwork.Signals.GetSignalByName("Mode");
            ITextualEncodingAccess texts = mode.TextualEncodingAccess;
            Assert.True(mode.HasTextualEncodings);
            Assert.False(database.DBNetwork.Signals.GetSignalByName("Temp").HasTextualEncodings);
            string text = null;
            long index = 0;
            Assert.Equal(EncodingResult.EncodingOK, texts.GetTextualValue(2, ref text));
            Assert.Equal("Gear", text);
            // Raw 3 has no VAL_ entry for Mode, and the text lookup is case-sensitive, so "speed"
            // misses.
            Assert.Equal(EncodingResult.EncodingNotFound, texts.GetTextualValue(3, ref text));
            Assert.Equal(EncodingResult.EncodingOK, texts.GetTextualValueIndex("Speed", ref index));
            Assert.Equal(1L, index);
            Assert.Equal(EncodingResult.EncodingNotFound, texts.GetTextualValueIndex("speed", ref index));
            // Mode's encodings by ascending index are Temp 0, Speed 1, Gear 2; by descending text
            // the order happens to be the same (T > S > G).
            Assert.Equal(new[] { "Temp", "Speed", "Gear" }, texts.TextualEncodings.GetTextualEncodingsSortedByIndex(true).Select(e => e.Text));
            Assert.Equal(new[] { "Temp", "Speed", "Gear" }, texts.TextualEncodings.GetTextualEncodingsSortedByText(false).Select(e => e.Text));
            Assert.Equal("Speed", texts.TextualEncodings.GetTextualEncodingByIndex(1).Text);
            // For an env var, the VAL_ value becomes the encoding's LowerBound, so Hot gives 100.
            Assert.Equal(100L, database.EnvVars.GetEnvVarByName("EngineTemp").TextualEncodingAccess.TextualEncodings.GetTextualEncodingByText("Hot").LowerBound);

            // SG_'s conversion as the signal's one linear encoding over its raw values (8 bits signed: -128 .. 127).
            ISignal temp = database.DBNetwork.Signals.GetSignalByName("Temp");
            Assert.True(temp.HasLinearEncodings);
            ILinearEncodingAccess linear = temp.LinearEncodingAccess;
            // Trace: raw -128 falls in the single encoding spanning -128..127, with factor and
            // offset taken from SG_'s (0.5,-10); raw 128 lies outside that span, so the lookup
            // yields null.
            ILinearEncoding encoding = linear.GetLinearEncodingForRawValue(-128);
            Assert.Equal(127L, encoding.UpperBound);
            Assert.Equal(0.5, encoding.Factor);
            Assert.Equal(-10.0, encoding.Offset);
            Assert.Equal("degC", encoding.Unit);
            Assert.Null(linear.GetLinearEncodingForRawValue(128));
            // Physically the span starts at -128 × 0.5 - 10 = -74, so -74 still finds the encoding
            // and -74.5 finds none.
            Assert.Same(encoding, linear.GetLinearEncodingForPhysValueStrict(-74.0));
            Assert.Null(linear.GetLinearEncodingForPhysValue(-74.5));
            Assert.Equal(0.5, temp.GetHeuristicalFactor());
            Assert.Equal("degC", temp.GetHeuristicalUnit());
        }

        [Fact]
        public void StrictLinearLookUpFailsWhereEncodingsOverlap()
        {
            // The set is filled by hand with the first linear encodings of the first two network
            // signals. The asserts show that their spans start at 0 and -128, matching the
            // unsigned 8-bit Mode and the signed 8-bit Temp. InitializeForManualFill, AddElement
            // and ManualFillCompleted are called in that order.
            NET.VLinearEncodingSet set = new NET.VLinearEncodingSet();
            set.InitializeForManualFill();
            foreach (ILinearEncoding encoding in Open(Dbc).DBNetwork.Signals.Select(s => s.LinearEncodingAccess.LinearEncodings[0u]).Take(2))
                set.AddElement(encoding);
            set.ManualFillCompleted();
            NET.VLinearEncodingAccess access = new NET.VLinearEncodingAccess(set);
            // Raw 200 lies only in Mode's span, raw 5 lies in both, so the strict lookup throws a
            // COMException, and raw -5 lies only in Temp's span.
            Assert.Equal(0L, access.GetLinearEncodingForRawValue(200).LowerBound);
            Assert.Throws<COMException>(() => access.GetLinearEncodingForRawValueStrict(5));
            Assert.Equal(-128L, access.GetLinearEncodingForRawValueStrict(-5).LowerBound);
        }

        [Fact]
        public void EnvVarsOfDatabaseManagerAndNodes()
        {
            IDatabase database = Open(Dbc);
            IEnvVar engineTemp = database.EnvVars.GetEnvVarByName("EngineTemp");
            // EngineTemp's EV_ line yields a float variable with read access, and its max, start
            // value and unit come from the same line.
            Assert.Equal(EnvVarDataType.kEvTypeFloat, engineTemp.DataType);
            Assert.Equal(EnvVarAccessType.kEvAccessRead, engineTemp.AccessType);
            Assert.Equal(150.0, engineTemp.Max);
            Assert.Equal(20.0, engineTemp.StartValue);
            Assert.Equal("degC", engineTemp.Unit);
            Assert.Same(database, engineTemp.Database);
            Assert.Equal(new[] { "Engine", "Gateway" }, engineTemp.Nodes.Select(n => n.Name));
            IEnvVar blob = database.EnvVars.GetEnvVarByName("Blob");
            Assert.Equal(EnvVarDataType.kEvTypeData, blob.DataType);
            // ENVVAR_DATA_ Blob: 16 makes Blob a data variable with a data length of 16.
            Assert.Equal(16u, blob.DataLength);
            Assert.Equal((EnvVarAccessType)3, blob.AccessType);
            // Access 0x8000: a string (ENVVAR_DATA_ makes it data); VECTOR__XXX: no node.
            IEnvVar label = database.EnvVars.GetEnvVarByName("Label");
            Assert.Equal(EnvVarDataType.kEvTypeString, label.DataType);
            Assert.Equal(0u, label.Nodes.Count);
            // The shared text reports no errors, so the formatted error string is empty.
            Assert.Equal("", database.GetFormattedErrorString(0));
            // The manager lists the env vars of its databases; only this one is open here, so the
            // result is the three EV_ names sorted.
            Assert.Equal(new[] { "Blob", "EngineTemp", "Label" }, m_Manager.EnvVars.GetEnvVarsSortedByName(true).Select(e => e.Name));
            INode gateway = database.DBNetwork.Nodes.GetNodeByName("Gateway");
            // Gateway's env vars come in EV_ order, EngineTemp before Blob, and Label, which names
            // no node, is absent; each EnvVarNode links back to its node.
            Assert.Equal(new[] { "EngineTemp", "Blob" }, gateway.EnvVars.Select(e => e.Name));
            Assert.Equal(new[] { "Blob", "EngineTemp" }, gateway.EnvVarNodes.GetEnvVarNodesSortedByEnvVarName(true).Select(e => e.EnvVar.Name));
            Assert.Same(gateway, gateway.EnvVarNodes.GetEnvVarNodeByEnvVarName("Blob").Node);
        }

        [Fact]
        public void SignalGroupsOfNetworkAndFrame()
        {
            ICANBus bus = (ICANBus)Open(Dbc).DBNetwork;
            ISignalGroup group = bus.SignalGroups.GetSignalGroupByName("Controls");
            // Bitcount 8 matches Switch's 1 bit plus Level's 7 bits.
            Assert.Equal(8u, group.Bitcount);
            Assert.Same(bus, group.DBNetwork);
            Assert.Equal(new[] { "Switch", "Level" }, group.MappedGroupSignals.Select(s => s.Signal.Name));
            Assert.Same(group, group.MappedGroupSignals.GetMappedGroupSignalBySignalName("Level").SignalGroup);
            // The frame's mapping of the group points back to the network's group and lists the
            // signals in SIG_GROUP_ order.
            IMappedSignalGroup mapped = bus.CANFrames.GetCANFrameByID(200u).MappedSignalGroups.GetMappedSignalGroupByGroupName("Controls");
            Assert.Same(group, mapped.SignalGroup);
            Assert.Equal(0u, mapped.Startbit);
            Assert.Equal(new[] { "Switch", "Level" }, mapped.MappedSignals.Select(s => s.Signal.Name));
            Assert.Equal("Command", mapped.FrameOrPDU.Name);
        }

        [Fact]
        public void MultiplexorSelectsItsSignalsByValueRanges()
        {
            IFrameOrPDU status = Open(Dbc).DBNetwork.FrameOrPDUs.GetFrameOrPDUByName("Status");
            IMappedSignal mode = status.MappedSignals.GetMappedSignalBySignalName("Mode");
            IMappedSignal temp = status.MappedSignals.GetMappedSignalBySignalName("Temp");
            IMappedSignal gear = status.MappedSignals.GetMappedSignalBySignalName("Gear");
            Assert.True(mode.IsMultiplexor);
            Assert.False(mode.IsMultiplexed);
            Assert.Equal(new[] { "Temp", "Gear" }, mode.MultiplexedSignals.Select(s => s.Signal.Name));
            Assert.Equal(new[] { "Mode" }, status.MultiplexorSignals.Select(s => s.Signal.Name));
            Assert.Equal(new[] { "Temp", "Gear" }, status.MultiplexedSignals.Select(s => s.Signal.Name));
            Assert.Same(mode, gear.Multiplexor);
            // m2 of SG_ gives way to the ranges of SG_MUL_VAL_ ("2-3" and "5 - 5").
            Assert.Equal(new[] { "2-3", "5-5" }, gear.MultiplexorValueRanges.Select(r => r.LowerBound + "-" + r.UpperBound));
            // Value 3 lies in the range 2-3 and value 4 in neither range; Temp keeps the single
            // value 0 from m0.
            Assert.True(gear.IsMultiplexedByValue(3u));
            Assert.False(gear.IsMultiplexedByValue(4u));
            Assert.True(temp.IsMultiplexedByValue(0u));

            // Byte 0 is Mode's raw value 5, which is inside Gear's range 5-5 and not Temp's 0, so
            // only Gear is valid for this data. Mode passes the multiplexor check and Gear does
            // not, and with a data length of 0 even Mode fails it.
            byte[] data = { 5, 0x2A, 0, 0, 0, 0, 0, 0 };
            Assert.True(gear.IsValidSignal(data, 8u));
            Assert.False(temp.IsValidSignal(data, 8u));
            Assert.True(mode.IsValidMultiplexorSignal(data, 8u));
            Assert.False(gear.IsValidMultiplexorSignal(data, 8u));
            Assert.False(mode.IsValidMultiplexorSignal(data, 0u));
        }

        [Fact]
        public void SignalConversionAndRuntimeValueUseTheSignalsTexts()
        {
            IFrameOrPDU status = Open(Dbc).DBNetwork.FrameOrPDUs.GetFrameOrPDUByName("Status");
            IMappedSignal mode = status.MappedSignals.GetMappedSignalBySignalName("Mode");
            ISignalValueConversion conversion = mode.Signal.SignalValueConversion;
            string text = null;
            uint raw = 0;
            // Raw 2 has the text Gear, raw 7 has no VAL_ entry and yields SigvalueRangeError, and
            // the text Speed maps back to raw 1.
            Assert.Equal(SigvalueResult.SigvalueOK, conversion.Raw2TextualValueUInt32(2u, ref text));
            Assert.Equal("Gear", text);
            Assert.Equal(SigvalueResult.SigvalueRangeError, conversion.Raw2TextualValueUInt32(7u, ref text));
            Assert.Equal(SigvalueResult.SigvalueOK, conversion.TextualValue2RawUInt32("Speed", ref raw));
            Assert.Equal(1u, raw);
            // A signal without textual encodings has no textual values.
            IMappedSignal temp = status.MappedSignals.GetMappedSignalBySignalName("Temp");
            Assert.Equal(SigvalueResult.SigvalueTypeError, temp.Signal.SignalValueConversion.Raw2TextualValueUInt32(0u, ref text));
            double phys = 0.0;
            // Trace: raw 0xFE read as Temp's signed 8 bits is -2, and -2 × 0.5 - 10 = -11.
            Assert.Equal(SigvalueResult.SigvalueOK, temp.Signal.SignalValueConversion.Raw2PhysUInt32(0xFEu, ref phys));
            Assert.Equal(-11.0, phys);

            byte[] data = new byte[8];
            // Trace: the text Temp is raw 0, written to byte 0 for Mode. Physical 20 for Temp is
            // raw (20 + 10) / 0.5 = 60 in bits 8..15, which is byte 1. Temp's mode check then
            // passes, because Mode holds Temp's m0 value 0.
            Assert.Equal(SigvalueResult.SigvalueOK, mode.SignalRuntimeValue.SetTextualValue(data, "Temp"));
            Assert.Equal(SigvalueResult.SigvalueOK, temp.SignalRuntimeValue.SetPhysValue(data, 20.0));
            Assert.Equal(new byte[] { 0, 60, 0, 0, 0, 0, 0, 0 }, data);
            Assert.Equal(SigvalueResult.SigvalueOK, mode.SignalRuntimeValue.GetTextualValue(data, ref text));
            Assert.Equal("Temp", text);
            Assert.True(temp.SignalRuntimeValue.CheckSignalModeValue(data));
        }

        [Fact]
        public void MistakesAreReportedWithTheirLinesAndTheRestOpens()
        {
            IDatabase database = Open(@"BU_: A B
BO_ 1 M: 2 A
 SG_ X m1 : 0|8@1+ (1,0) [0|0] """" B
 SG_ Y q : 8|8@1+ (1,0) [0|0] """" B
BA_DEF_ BO_ ""T"" INT 0 9;
BA_ ""U"" BO_ 1 3;
BA_ ""T"" BU_ A 3;
BA_ ""T"" BO_ 1 ""text"";
BA_DEF_REL_ BU_BO_REL_ ""R"" INT 0 9;
BA_REL_ ""R"" BU_BO_REL_ B 1 2;
BA_ ""T"" BO_ 1 4;
", OpenDatabaseResult.FatalOpenError);
            Assert.Equal(new[]
            {
                "content.dbc(4): expected the multiplexor indicator (M, m<value> or m<value>M), found 'q'",
                "content.dbc(6): attribute U is not defined (BA_DEF_)",
                "content.dbc(7): attribute T is not defined for kObjNode",
                "content.dbc(8): expected the attribute value (a number), found \"text\"",
                "content.dbc(10): node B has no BU_BO_REL_ relation to the object of attribute R",
                "content.dbc(3): message M has no multiplexor signal (M) for signal X"
            }, database.GetFormattedErrorString(0).Split(new[] { Environment.NewLine }, StringSplitOptions.None));
            // Despite FatalOpenError, the database holds what could be read: the valid BA_ on the
            // last line sets T of frame 1 to 4, and X, which has no multiplexor, is not
            // multiplexed.
            double number = 0.0;
            database.DBNetwork.FrameOrPDUs[0u].Attributes.GetNumberValue("T", ref number);
            Assert.Equal(4.0, number);
            Assert.False(database.DBNetwork.FrameOrPDUs[0u].MappedSignals[0u].IsMultiplexed);
        }
    }
}
