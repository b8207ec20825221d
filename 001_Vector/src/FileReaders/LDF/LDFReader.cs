using System;
using System.Collections.Generic;
using DataManagement;
using InternalStorage;
using InternalStorage.LIN;

namespace FileReaders.LDF
{
    //**************************************************************************
    // The reader of LIN description files (the product's own, after the LIN 2.x specification of the LDF). It writes the
    // records of one LIN bus into the object pool of a VBusinessObjectFactory (InternalStorage.LIN.cs): the master and
    // slave nodes, Signal and MappedSignal, the unconditional (and diagnostic), sporadic and event-triggered frames, the
    // configurable frames, the encoding types with their textual and linear encodings, the schedule tables with their
    // slots, the NodeTxFrameOrPDU / NodeRxSignal relations, and last the LINBus, which it links to the database record.
    //
    // Sections read: LIN_protocol_version, LIN_language_version, LIN_speed, Channel_name, Nodes, Signals,
    // Diagnostic_signals, Frames, Sporadic_frames, Event_triggered_frames, Diagnostic_frames, Node_attributes,
    // Schedule_tables, Signal_encoding_types, Signal_representation; other sections are skipped.
    // Errors (with the line) go to the parse error list: a statement with a syntax error is skipped (the open fails), a
    // name that names nothing is left out (only reported); reading goes on.
    //
    // Record order = handle order = order of the late initialisation of the NET objects: nodes, signals, unconditional
    // frames (each with its mapped signals), sporadic and event-triggered frames, configurable frames, encoding types,
    // schedule tables (each with its slots), the relations, and the bus last: the schedule table slots use the nodes'
    // configurable frames, the event-triggered frames the nodes of their associated frames, and the bus's checksum model
    // resolution (NET.LinBusBase.ResolveCSModel) the sets of all of them.
    //**************************************************************************
    internal unsafe class LDFReader : TextFileReaderBase
    {
        // The frame identifiers of the diagnostic frames.
        private const uint MasterReqID = 0x3C;
        private const uint SlaveRespID = 0x3D;

        #region Entry point

        // Reads an LDF file (OpenDatabase). The bus is named after the file.
        internal static bool ReadFile(string dbFile, VBusinessObjectFactory* factory, DatabaseOpenInfos_InterfaceLevel* openInfos, RecordBuilder* database, IParseErrorManager* parseErrors)
        {
            return ReadFile(dbFile, openInfos, new LDFReader(factory, database, parseErrors));
        }

        #endregion
        #region Reader state

        protected class NodeInfo
        {
            internal string m_Name;
            internal bool m_IsMaster;
            internal RecordBuilder* m_pBuilder;
            internal uint m_Handle;
            // Master: ms.
            internal double m_Timebase;
            internal double m_Jitter;
            // Slave (Node_attributes): the flags and values of the LINSlaveNode record.
            internal uint m_UsedOptionals;
            internal uint m_MandatoryOptionals;
            internal string m_ProtocolVersion;
            internal uint m_NAD;
            internal uint m_InitialNAD;
            internal uint m_SupplierID;
            internal uint m_FunctionID;
            internal uint m_Variant;
            internal double m_P2Min;
            internal double m_STMin;
            internal double m_NAsTimeout;
            internal double m_NCrTimeout;
            internal Token m_ResponseError;
            internal List<Token> m_FaultStateSignals = new List<Token>();
            internal List<ConfigurableFrameInfo> m_ConfigurableFrames = new List<ConfigurableFrameInfo>();
            internal bool m_HasAttributes;
        }

        protected class ConfigurableFrameInfo
        {
            internal Token m_Frame;
            internal bool m_HasMessageID;
            internal uint m_MessageID;
        }

        protected class SignalInfo
        {
            internal string m_Name;
            internal uint m_Size;
            internal ulong m_InitValue;
            internal byte[] m_InitBytes;
            internal List<NodeInfo> m_Publishers = new List<NodeInfo>();
            internal List<NodeInfo> m_Subscribers = new List<NodeInfo>();
            internal EncodingInfo m_Encoding;
            internal RecordBuilder* m_pBuilder;
            internal uint m_Handle;
            internal List<MappedSignalInfo> m_MappedSignals = new List<MappedSignalInfo>();
        }

        protected class MappedSignalInfo
        {
            internal SignalInfo m_Signal;
            /// <summary>
            /// This is the start bit within the frame, as written to Startbit.
            /// </summary>
            internal uint m_Offset;
            internal RecordBuilder* m_pBuilder;
            internal uint m_Handle;
        }

        protected enum FrameKind
        {
            Unconditional,
            Sporadic,
            EventTriggered
        }

        protected class FrameInfo
        {
            internal string m_Name;
            internal FrameKind m_Kind;
            internal uint m_ID;
            internal uint m_Size;
            /// <summary>
            /// This is false when the size comes from the LIN 1.x rule or is the fixed diagnostic
            /// size.
            /// </summary>
            internal bool m_IsSizeGiven;
            internal List<NodeInfo> m_Publishers = new List<NodeInfo>();
            internal List<MappedSignalInfo> m_Signals = new List<MappedSignalInfo>();
            // Sporadic and event-triggered frames.
            internal List<Token> m_AssociatedFrameNames = new List<Token>();
            internal List<FrameInfo> m_AssociatedFrames = new List<FrameInfo>();
            internal Token m_CollisionResolvingScheduleTable;
            internal RecordBuilder* m_pBuilder;
            internal uint m_Handle;
        }

        protected class EncodingInfo
        {
            internal string m_Name;
            internal List<KeyValuePair<long, string>> m_LogicalValues = new List<KeyValuePair<long, string>>();
            internal List<PhysicalValueInfo> m_PhysicalValues = new List<PhysicalValueInfo>();
            internal RecordBuilder* m_pBuilder;
            internal uint m_Handle;
            internal List<uint> m_TextualEncodingHandles = new List<uint>();
            internal List<uint> m_LinearEncodingHandles = new List<uint>();
        }

        protected class PhysicalValueInfo
        {
            internal long m_Min;
            internal long m_Max;
            internal double m_Scale;
            internal double m_Offset;
            internal string m_Unit;
        }

        private class ScheduleTableInfo
        {
            internal string m_Name;
            internal List<SlotInfo> m_Slots = new List<SlotInfo>();
            internal RecordBuilder* m_pBuilder;
            internal uint m_Handle;
        }

        // One command of a schedule table: a frame name (Name: the frame), MasterReq, SlaveResp or a node configuration
        // command with its arguments (Token.Text of the node/frame names, the numbers in m_Values).
        private class SlotInfo
        {
            internal Token m_Command;
            internal List<Token> m_Names = new List<Token>();
            internal List<uint> m_Values = new List<uint>();
            internal double m_Delay;
        }

        /// <summary>
        /// This starts as an empty string rather than null, so GetBaseProtocolVersion and the pool
        /// strings always get a value even when the file has no LIN_protocol_version.
        /// </summary>
        protected string m_ProtocolVersion = string.Empty;
        protected string m_LanguageVersion;
        protected double m_BaudRate;
        private string m_ChannelName;

        private NodeInfo m_Master;
        protected List<NodeInfo> m_Slaves = new List<NodeInfo>();
        private Dictionary<string, NodeInfo> m_NodesByName = new Dictionary<string, NodeInfo>();
        protected List<SignalInfo> m_Signals = new List<SignalInfo>();
        protected Dictionary<string, SignalInfo> m_SignalsByName = new Dictionary<string, SignalInfo>();
        protected List<FrameInfo> m_Frames = new List<FrameInfo>();
        private List<FrameInfo> m_DiagnosticFrames = new List<FrameInfo>();
        private List<FrameInfo> m_SporadicFrames = new List<FrameInfo>();
        protected List<FrameInfo> m_EventTriggeredFrames = new List<FrameInfo>();
        protected Dictionary<string, FrameInfo> m_FramesByName = new Dictionary<string, FrameInfo>();
        private List<EncodingInfo> m_Encodings = new List<EncodingInfo>();
        private Dictionary<string, EncodingInfo> m_EncodingsByName = new Dictionary<string, EncodingInfo>();
        private List<ScheduleTableInfo> m_ScheduleTables = new List<ScheduleTableInfo>();
        private Dictionary<string, ScheduleTableInfo> m_ScheduleTablesByName = new Dictionary<string, ScheduleTableInfo>();
        protected List<KeyValuePair<Token, List<Token>>> m_SignalRepresentations = new List<KeyValuePair<Token, List<Token>>>();
        private List<KeyValuePair<Token, NodeInfo>> m_NodeAttributes = new List<KeyValuePair<Token, NodeInfo>>();

        protected LDFReader(VBusinessObjectFactory* factory, RecordBuilder* database, IParseErrorManager* parseErrors)
            : base(factory, database, parseErrors, true)
        {
        }

        #endregion
        #region Sections

        /// <summary>
        /// Names are resolved only after the whole file is read, and records are written only after
        /// that. A section may refer to something defined later, and WriteRecords needs every
        /// reference settled to hand out handles in the fixed order.
        /// </summary>
        protected override void Read(string networkName)
        {
            ReadStatements();
            ResolveNames();
            WriteRecords(networkName);
        }

        protected override void SkipStatement()
        {
            SkipEntry();
        }

        protected override void ParseStatement(Token keyword)
        {
            switch (keyword.Text)
            {
                case "LIN_description_file":
                    ExpectSymbol(";", "after LIN_description_file");
                    break;
                case "LIN_protocol_version":
                    m_ProtocolVersion = ParseStringAssignment(keyword);
                    break;
                case "LIN_language_version":
                    m_LanguageVersion = ParseStringAssignment(keyword);
                    break;
                case "Channel_name":
                    m_ChannelName = ParseStringAssignment(keyword);
                    break;
                case "LIN_speed":
                    ExpectSymbol("=", "after LIN_speed");
                    // The speed is converted from kbps to bit/s: "19.2 kbps" gives 19200.
                    m_BaudRate = ExpectDouble("the speed") * 1000.0;
                    ExpectKeyword("kbps", "after the speed");
                    ExpectSymbol(";", "at the end of LIN_speed");
                    break;
                case "Nodes":
                    ParseBlock(ParseNodesEntry);
                    break;
                case "Signals":
                    ParseBlock(() => ParseSignal(false));
                    break;
                case "Diagnostic_signals":
                    ParseBlock(() => ParseSignal(true));
                    break;
                case "Frames":
                    ParseBlock(() => ParseFrame(false));
                    break;
                case "Diagnostic_frames":
                    ParseBlock(() => ParseFrame(true));
                    break;
                case "Sporadic_frames":
                    ParseBlock(ParseSporadicFrame);
                    break;
                case "Event_triggered_frames":
                    ParseBlock(ParseEventTriggeredFrame);
                    break;
                case "Node_attributes":
                    ParseBlock(ParseNodeAttributes);
                    break;
                case "Schedule_tables":
                    ParseBlock(ParseScheduleTable);
                    break;
                case "Signal_encoding_types":
                    ParseBlock(ParseEncodingType);
                    break;
                case "Signal_representation":
                    ParseBlock(ParseSignalRepresentation);
                    break;
                default:
                    // Unknown sections are skipped like an entry: up to their ';' or over their
                    // block.
                    SkipEntry();
                    break;
            }
        }

        // <keyword> = "<text>" ;
        protected string ParseStringAssignment(Token keyword)
        {
            ExpectSymbol("=", "after " + keyword.Text);
            string value = ExpectString("the " + keyword.Text);
            ExpectSymbol(";", "at the end of " + keyword.Text);
            return value;
        }

        // { <entry> ... } : an entry with a syntax error is skipped (up to its ';' or its block).
        protected void ParseBlock(Action parseEntry)
        {
            ExpectSymbol("{", "at the start of the block");
            // Each pass consumes at least one token. Either parseEntry advances or it throws;
            // SkipEntry then takes at least one token, because the token at the entry start is
            // neither '}' nor the end. The loop therefore cannot stall.
            while (!IsSymbol(Peek(), "}"))
            {
                // A block that reaches the end of the file is not caught here; the SyntaxException
                // leaves the block's parse.
                if (Peek().Type == TokenType.End)
                    throw CreateSyntaxError("expected '}' at the end of the block");
                int entryStart = m_Position;
                try
                {
                    parseEntry();
                }
                catch (SyntaxException e)
                {
                    ReportSyntaxError(e);
                    // skipped from its start: the error may be inside its arguments { ... }
                    m_Position = entryStart;
                    SkipEntry();
                }
            }
            // This takes the closing '}'.
            Next();
        }

        // Master : <name> , <time base> ms , <jitter> ms [, ...] ;   Slaves : <name> {, <name>} ;
        private void ParseNodesEntry()
        {
            Token kind = Peek();
            string what = ExpectIdentifier("Master or Slaves");
            ExpectSymbol(":", "after " + what);
            if (what == "Master")
            {
                Token name = Peek();
                NodeInfo master = new NodeInfo();
                master.m_Name = ExpectIdentifier("the master node");
                master.m_IsMaster = true;
                ExpectSymbol(",", "after the master node");
                master.m_Timebase = ExpectDouble("the time base");
                ExpectKeyword("ms", "after the time base");
                ExpectSymbol(",", "after the time base");
                master.m_Jitter = ExpectDouble("the jitter");
                ExpectKeyword("ms", "after the jitter");
                // Further master fields after the jitter are skipped unread.
                SkipToSemicolon();
                // A second Master is reported and dropped, and the first one stays. A master whose
                // name a slave already uses is reported by AddNode and leaves m_Master null.
                if (m_Master != null)
                    AddError(kind.Line, "the master node is defined twice");
                else if (AddNode(master, name))
                    m_Master = master;
            }
            else if (what == "Slaves")
            {
                List<Token> names = ExpectNameList("a slave node");
                ExpectSymbol(";", "at the end of Slaves");
                foreach (Token name in names)
                {
                    NodeInfo slave = new NodeInfo();
                    slave.m_Name = name.Text;
                    if (AddNode(slave, name))
                        m_Slaves.Add(slave);
                }
            }
            else
            {
                throw new SyntaxException(kind.Line, "expected Master or Slaves, found " + Describe(kind));
            }
        }

        protected bool AddNode(NodeInfo node, Token name)
        {
            // Names are unique over the master and the slaves together.
            if (m_NodesByName.ContainsKey(node.m_Name))
            {
                AddError(name.Line, "node " + node.m_Name + " is defined twice");
                return false;
            }
            m_NodesByName[node.m_Name] = node;
            return true;
        }

        // Signals: <name> : <size> , <init value> , <publisher> {, <subscriber>} ;
        // Diagnostic_signals: <name> : <size> , <init value> ;
        // The init value is a number or a byte array { <byte> {, <byte>} }.
        private void ParseSignal(bool isDiagnostic)
        {
            Token name = Peek();
            SignalInfo signal = new SignalInfo();
            signal.m_Name = ExpectIdentifier("the signal name");
            ExpectSymbol(":", "after the signal name");
            signal.m_Size = ExpectUnsigned("the signal size");
            ExpectSymbol(",", "after the signal size");
            ParseInitValue(signal);
            List<Token> nodes = new List<Token>();
            if (!isDiagnostic)
            {
                ExpectSymbol(",", "after the init value");
                nodes = ExpectNameList("the publisher");
            }
            ExpectSymbol(";", "at the end of the signal");
            // The duplicate check comes after the full parse so that the duplicate's tokens are
            // consumed. The first definition stays.
            if (m_SignalsByName.ContainsKey(signal.m_Name))
            {
                AddError(name.Line, "signal " + signal.m_Name + " is defined twice");
                return;
            }
            // Node names are resolved here, at parse time, so the Nodes section has to come before
            // Signals; a node not yet defined is reported and left out. The publisher is chosen by
            // position: if the first name is unknown, the remaining names are still subscribers.
            for (int i = 0; i < nodes.Count; i++)
            {
                NodeInfo node = FindNode(nodes[i], "signal " + signal.m_Name);
                if (node != null)
                    (i == 0 ? signal.m_Publishers : signal.m_Subscribers).Add(node);
            }
            m_Signals.Add(signal);
            m_SignalsByName[signal.m_Name] = signal;
        }

        // A number or a byte array { <byte> {, <byte>} }.
        protected void ParseInitValue(SignalInfo signal)
        {
            if (IsSymbol(Peek(), "{"))
            {
                Next();
                List<byte> initBytes = new List<byte>();
                do
                {
                    // Values above 255 keep their low 8 bits: 300 becomes 44.
                    initBytes.Add((byte)ExpectUnsigned("a byte of the init value"));
                }
                while (SkipSymbol(","));
                ExpectSymbol("}", "at the end of the init value");
                // A non-null m_InitBytes marks the init value as a byte array; m_InitValue then
                // stays 0.
                signal.m_InitBytes = initBytes.ToArray();
            }
            else
            {
                signal.m_InitValue = ExpectUnsigned("the init value");
            }
        }

        // Frames: <name> : <id> , <publisher> [, <size>] { <signal> , <offset> ; ... }
        // Diagnostic_frames: <name> : <id> { <signal> , <offset> ; ... }
        private void ParseFrame(bool isDiagnostic)
        {
            Token name = Peek();
            FrameInfo frame = new FrameInfo();
            frame.m_Name = ExpectIdentifier("the frame name");
            frame.m_Kind = FrameKind.Unconditional;
            ExpectSymbol(":", "after the frame name");
            frame.m_ID = ExpectUnsigned("the frame identifier");
            Token publisher = null;
            if (!isDiagnostic)
            {
                ExpectSymbol(",", "after the frame identifier");
                publisher = Peek();
                ExpectIdentifier("the publisher");
                if (SkipSymbol(","))
                {
                    frame.m_Size = ExpectUnsigned("the frame size");
                    frame.m_IsSizeGiven = true;
                }
                else
                {
                    // LIN 1.x: the size follows from the identifier
                    frame.m_Size = frame.m_ID < 32u ? 2u : frame.m_ID < 48u ? 4u : 8u;
                }
            }
            else
            {
                // Diagnostic frames are always 8 bytes and name no publisher; ResolveNames sets
                // who sends them.
                frame.m_Size = 8u;
            }
            List<KeyValuePair<Token, uint>> signals = new List<KeyValuePair<Token, uint>>();
            ParseBlock(() =>
            {
                Token signalName = Peek();
                ExpectIdentifier("a signal of the frame");
                ExpectSymbol(",", "after the signal");
                uint offset = ExpectUnsigned("the signal offset");
                ExpectSymbol(";", "after the signal offset");
                signals.Add(new KeyValuePair<Token, uint>(signalName, offset));
            });
            // Frame names are unique over every kind (unconditional, diagnostic, sporadic and
            // event-triggered), since m_FramesByName holds them all.
            if (m_FramesByName.ContainsKey(frame.m_Name))
            {
                AddError(name.Line, "frame " + frame.m_Name + " is defined twice");
                return;
            }
            if (publisher != null)
            {
                NodeInfo node = FindNode(publisher, "frame " + frame.m_Name);
                if (node != null)
                    frame.m_Publishers.Add(node);
            }
            // The publisher and signals are resolved at parse time, so Nodes and Signals have to
            // come before Frames. Unknown signals are reported and dropped. The others go into
            // both the frame's list and the signal's list, and only for a frame that is kept.
            foreach (KeyValuePair<Token, uint> entry in signals)
            {
                SignalInfo signal = FindSignal(entry.Key, "frame " + frame.m_Name);
                if (signal == null)
                    continue;
                MappedSignalInfo mappedSignal = new MappedSignalInfo();
                mappedSignal.m_Signal = signal;
                mappedSignal.m_Offset = entry.Value;
                frame.m_Signals.Add(mappedSignal);
                signal.m_MappedSignals.Add(mappedSignal);
            }
            (isDiagnostic ? m_DiagnosticFrames : m_Frames).Add(frame);
            m_FramesByName[frame.m_Name] = frame;
        }

        // <name> : <frame> {, <frame>} ;
        private void ParseSporadicFrame()
        {
            Token name = Peek();
            FrameInfo frame = new FrameInfo();
            frame.m_Name = ExpectIdentifier("the sporadic frame name");
            frame.m_Kind = FrameKind.Sporadic;
            ExpectSymbol(":", "after the sporadic frame name");
            frame.m_AssociatedFrameNames = ExpectNameList("an associated frame");
            ExpectSymbol(";", "at the end of the sporadic frame");
            AddFrame(frame, name, m_SporadicFrames);
        }

        // <name> : [<collision resolving schedule table> ,] <id> , <frame> {, <frame>} ;
        private void ParseEventTriggeredFrame()
        {
            Token name = Peek();
            FrameInfo frame = new FrameInfo();
            frame.m_Name = ExpectIdentifier("the event triggered frame name");
            frame.m_Kind = FrameKind.EventTriggered;
            ExpectSymbol(":", "after the event triggered frame name");
            // An identifier before the ID is the collision resolving schedule table; a number goes
            // straight to the ID. The table name is checked only in ResolveNames, and the size is
            // taken there from the first associated frame.
            if (Peek().Type == TokenType.Identifier)
            {
                frame.m_CollisionResolvingScheduleTable = Next();
                ExpectSymbol(",", "after the collision resolving schedule table");
            }
            frame.m_ID = ExpectUnsigned("the frame identifier");
            ExpectSymbol(",", "after the frame identifier");
            frame.m_AssociatedFrameNames = ExpectNameList("an associated frame");
            ExpectSymbol(";", "at the end of the event triggered frame");
            AddFrame(frame, name, m_EventTriggeredFrames);
        }

        protected bool AddFrame(FrameInfo frame, Token name, List<FrameInfo> frames)
        {
            if (m_FramesByName.ContainsKey(frame.m_Name))
            {
                AddError(name.Line, "frame " + frame.m_Name + " is defined twice");
                return false;
            }
            frames.Add(frame);
            m_FramesByName[frame.m_Name] = frame;
            return true;
        }

        // <node> { <attribute> = <value> ; ... configurable_frames { <frame> [= <message id>] ; ... } }
        private void ParseNodeAttributes()
        {
            Token name = Peek();
            ExpectIdentifier("the node name");
            // The attributes go into a scratch NodeInfo that ResolveNames matches by name, so
            // Node_attributes may come before Nodes.
            NodeInfo node = new NodeInfo();
            ParseBlock(() => ParseNodeAttribute(node));
            m_NodeAttributes.Add(new KeyValuePair<Token, NodeInfo>(name, node));
        }

        protected void ParseNodeAttribute(NodeInfo node)
        {
            Token attribute = Peek();
            ExpectIdentifier("a node attribute");
            if (attribute.Text == "configurable_frames")
            {
                ParseBlock(() =>
                {
                    ConfigurableFrameInfo configurableFrame = new ConfigurableFrameInfo();
                    configurableFrame.m_Frame = Peek();
                    ExpectIdentifier("a configurable frame");
                    if (SkipSymbol("="))
                    {
                        configurableFrame.m_MessageID = ExpectUnsigned("the message identifier");
                        configurableFrame.m_HasMessageID = true;
                    }
                    ExpectSymbol(";", "after the configurable frame");
                    node.m_ConfigurableFrames.Add(configurableFrame);
                });
                // The configurable_frames block ends without a ';', so the shared ';' check below
                // is skipped.
                return;
            }
            ExpectSymbol("=", "after " + attribute.Text);
            switch (attribute.Text)
            {
                case "LIN_protocol":
                    node.m_ProtocolVersion = ExpectString("the protocol version");
                    break;
                case "configured_NAD":
                    node.m_NAD = ExpectUnsigned("the configured NAD");
                    // Each attribute given sets its own bit in m_UsedOptionals. SetDefault tests
                    // the same bits for the timings.
                    node.m_UsedOptionals |= 4096u;
                    break;
                case "initial_NAD":
                    node.m_InitialNAD = ExpectUnsigned("the initial NAD");
                    node.m_UsedOptionals |= 2u;
                    break;
                case "product_id":
                    node.m_SupplierID = ExpectUnsigned("the supplier id");
                    ExpectSymbol(",", "after the supplier id");
                    node.m_FunctionID = ExpectUnsigned("the function id");
                    node.m_UsedOptionals |= 128u | 1u;
                    if (SkipSymbol(","))
                    {
                        node.m_Variant = ExpectUnsigned("the variant");
                        node.m_UsedOptionals |= 256u;
                    }
                    else
                    {
                        // Without a variant, its bit goes to m_MandatoryOptionals instead of
                        // m_UsedOptionals, and m_Variant stays 0.
                        node.m_MandatoryOptionals |= 256u;
                    }
                    break;
                case "response_error":
                    node.m_ResponseError = Peek();
                    ExpectIdentifier("the response error signal");
                    break;
                case "fault_state_signals":
                    node.m_FaultStateSignals = ExpectNameList("a fault state signal");
                    break;
                case "P2_min":
                    node.m_P2Min = ExpectMilliseconds("P2_min");
                    node.m_UsedOptionals |= 32u;
                    break;
                case "ST_min":
                    node.m_STMin = ExpectMilliseconds("ST_min");
                    node.m_UsedOptionals |= 64u;
                    break;
                case "N_As_timeout":
                    node.m_NAsTimeout = ExpectMilliseconds("N_As_timeout");
                    node.m_UsedOptionals |= 8u;
                    break;
                case "N_Cr_timeout":
                    node.m_NCrTimeout = ExpectMilliseconds("N_Cr_timeout");
                    node.m_UsedOptionals |= 16u;
                    break;
                default:
                    // attributes of other LIN versions
                    SkipToSemicolon();
                    return;
            }
            ExpectSymbol(";", "at the end of " + attribute.Text);
        }

        // <name> { <command> delay <time> ms ; ... }
        private void ParseScheduleTable()
        {
            Token name = Peek();
            ScheduleTableInfo table = new ScheduleTableInfo();
            table.m_Name = ExpectIdentifier("the schedule table name");
            ParseBlock(() =>
            {
                SlotInfo slot = new SlotInfo();
                slot.m_Command = Peek();
                ExpectIdentifier("a frame or command");
                if (SkipSymbol("{"))
                {
                    do
                    {
                        // Identifiers go to m_Names and numbers to m_Values, each list in its own
                        // order. How the two interleave is not kept, so CreateSlot reads them by
                        // count and index for each command.
                        if (Peek().Type == TokenType.Identifier)
                            slot.m_Names.Add(Next());
                        else
                            slot.m_Values.Add(ExpectUnsigned("an argument of " + slot.m_Command.Text));
                    }
                    while (SkipSymbol(","));
                    ExpectSymbol("}", "at the end of the arguments of " + slot.m_Command.Text);
                }
                ExpectKeyword("delay", "after " + slot.m_Command.Text);
                slot.m_Delay = ExpectMilliseconds("the delay");
                ExpectSymbol(";", "at the end of the schedule table entry");
                table.m_Slots.Add(slot);
            });
            if (m_ScheduleTablesByName.ContainsKey(table.m_Name))
            {
                AddError(name.Line, "schedule table " + table.m_Name + " is defined twice");
                return;
            }
            m_ScheduleTables.Add(table);
            m_ScheduleTablesByName[table.m_Name] = table;
        }

        // <name> { logical_value , <value> [, "<text>"] ; physical_value , <min> , <max> , <scale> , <offset> [, "<unit>"] ;
        //          bcd_value ; ascii_value ; }
        protected void ParseEncodingType()
        {
            Token name = Peek();
            EncodingInfo encoding = new EncodingInfo();
            encoding.m_Name = ExpectIdentifier("the encoding type name");
            ParseBlock(() => ParseEncodingValue(encoding));
            if (m_EncodingsByName.ContainsKey(encoding.m_Name))
            {
                AddError(name.Line, "encoding type " + encoding.m_Name + " is defined twice");
                return;
            }
            m_Encodings.Add(encoding);
            m_EncodingsByName[encoding.m_Name] = encoding;
        }

        private void ParseEncodingValue(EncodingInfo encoding)
        {
            Token kind = Peek();
            ExpectIdentifier("logical_value, physical_value, bcd_value or ascii_value");
            switch (kind.Text)
            {
                case "logical_value":
                    ExpectSymbol(",", "after logical_value");
                    long value = ExpectUnsigned("the signal value");
                    // A logical value without text gets an empty string.
                    string text = SkipSymbol(",") ? ExpectString("the text") : string.Empty;
                    encoding.m_LogicalValues.Add(new KeyValuePair<long, string>(value, text));
                    break;
                case "physical_value":
                    PhysicalValueInfo physicalValue = new PhysicalValueInfo();
                    ExpectSymbol(",", "after physical_value");
                    // The minimum and maximum are read as unsigned and stored as long.
                    physicalValue.m_Min = ExpectUnsigned("the minimum");
                    ExpectSymbol(",", "after the minimum");
                    physicalValue.m_Max = ExpectUnsigned("the maximum");
                    ExpectSymbol(",", "after the maximum");
                    physicalValue.m_Scale = ExpectDouble("the scale");
                    ExpectSymbol(",", "after the scale");
                    physicalValue.m_Offset = ExpectDouble("the offset");
                    physicalValue.m_Unit = SkipSymbol(",") ? ExpectString("the unit") : string.Empty;
                    encoding.m_PhysicalValues.Add(physicalValue);
                    break;
                case "bcd_value":
                case "ascii_value":
                    // no encoding object of their own
                    break;
                default:
                    throw new SyntaxException(kind.Line, "expected logical_value, physical_value, bcd_value or ascii_value, found " + Describe(kind));
            }
            ExpectSymbol(";", "at the end of " + kind.Text);
        }

        // <encoding type> : <signal> {, <signal>} ;
        private void ParseSignalRepresentation()
        {
            Token encoding = Peek();
            ExpectIdentifier("the encoding type");
            ExpectSymbol(":", "after the encoding type");
            List<Token> signals = ExpectNameList("a signal");
            ExpectSymbol(";", "at the end of the signal representation");
            m_SignalRepresentations.Add(new KeyValuePair<Token, List<Token>>(encoding, signals));
        }

        #endregion
        #region Names

        // The names that the sections use, once all are read (a section may name what a later one defines).
        private void ResolveNames()
        {
            // Entries for an unknown node or for the master are reported and dropped. When a node
            // has several entries, each one overwrites the one before, so the last entry wins as a
            // whole, not attribute by attribute.
            foreach (KeyValuePair<Token, NodeInfo> entry in m_NodeAttributes)
            {
                NodeInfo node = FindNode(entry.Key, "Node_attributes");
                if (node == null)
                    continue;
                if (node.m_IsMaster)
                {
                    AddError(entry.Key.Line, "Node_attributes: " + node.m_Name + " is the master node");
                    continue;
                }
                NodeInfo attributes = entry.Value;
                node.m_HasAttributes = true;
                // The lists are taken over by reference, not copied.
                node.m_UsedOptionals = attributes.m_UsedOptionals;
                node.m_MandatoryOptionals = attributes.m_MandatoryOptionals;
                node.m_ProtocolVersion = attributes.m_ProtocolVersion;
                node.m_NAD = attributes.m_NAD;
                node.m_InitialNAD = attributes.m_InitialNAD;
                node.m_SupplierID = attributes.m_SupplierID;
                node.m_FunctionID = attributes.m_FunctionID;
                node.m_Variant = attributes.m_Variant;
                node.m_P2Min = attributes.m_P2Min;
                node.m_STMin = attributes.m_STMin;
                node.m_NAsTimeout = attributes.m_NAsTimeout;
                node.m_NCrTimeout = attributes.m_NCrTimeout;
                node.m_ResponseError = attributes.m_ResponseError;
                node.m_FaultStateSignals = attributes.m_FaultStateSignals;
                node.m_ConfigurableFrames = attributes.m_ConfigurableFrames;
            }
            foreach (FrameInfo frame in m_SporadicFrames)
                ResolveAssociatedFrames(frame);
            foreach (FrameInfo frame in m_EventTriggeredFrames)
            {
                ResolveAssociatedFrames(frame);
                // An event-triggered frame takes the size of its first valid associated frame;
                // with none, the size stays 0.
                if (frame.m_AssociatedFrames.Count > 0)
                    frame.m_Size = frame.m_AssociatedFrames[0].m_Size;
                if (frame.m_CollisionResolvingScheduleTable != null && !m_ScheduleTablesByName.ContainsKey(frame.m_CollisionResolvingScheduleTable.Text))
                    AddError(frame.m_CollisionResolvingScheduleTable.Line, "event triggered frame " + frame.m_Name + ": schedule table " + frame.m_CollisionResolvingScheduleTable.Text + " is not defined");
            }
            foreach (KeyValuePair<Token, List<Token>> entry in m_SignalRepresentations)
            {
                EncodingInfo encoding;
                if (!m_EncodingsByName.TryGetValue(entry.Key.Text, out encoding))
                {
                    AddError(entry.Key.Line, "encoding type " + entry.Key.Text + " is not defined");
                    continue;
                }
                foreach (Token signalName in entry.Value)
                {
                    SignalInfo signal = FindSignal(signalName, "Signal_representation " + encoding.m_Name);
                    if (signal != null)
                        signal.m_Encoding = encoding;
                }
            }
            // the diagnostic frames: MasterReq sent by the master to the slaves, SlaveResp the other way
            foreach (FrameInfo frame in m_DiagnosticFrames)
            {
                List<NodeInfo> publishers = new List<NodeInfo>();
                List<NodeInfo> subscribers = new List<NodeInfo>();
                // Only ID 0x3C counts as the master's request. Every other diagnostic frame,
                // whether 0x3D or not, is taken as sent by the slaves.
                if (frame.m_ID == MasterReqID)
                {
                    if (m_Master != null)
                        publishers.Add(m_Master);
                    subscribers.AddRange(m_Slaves);
                }
                else
                {
                    publishers.AddRange(m_Slaves);
                    if (m_Master != null)
                        subscribers.Add(m_Master);
                }
                // The same two list instances go to the frame and to every signal it maps,
                // replacing the lists built while parsing. A change made through one of them shows
                // up in all of them.
                frame.m_Publishers = publishers;
                foreach (MappedSignalInfo mappedSignal in frame.m_Signals)
                {
                    mappedSignal.m_Signal.m_Publishers = publishers;
                    mappedSignal.m_Signal.m_Subscribers = subscribers;
                }
            }
        }

        private void ResolveAssociatedFrames(FrameInfo frame)
        {
            foreach (Token name in frame.m_AssociatedFrameNames)
            {
                FrameInfo associatedFrame;
                // Only unconditional frames qualify. That includes diagnostic frames, which carry
                // the Unconditional kind as well.
                if (!m_FramesByName.TryGetValue(name.Text, out associatedFrame) || associatedFrame.m_Kind != FrameKind.Unconditional)
                    AddError(name.Line, "frame " + frame.m_Name + ": " + name.Text + " is not an unconditional frame");
                else
                    frame.m_AssociatedFrames.Add(associatedFrame);
            }
        }

        private NodeInfo FindNode(Token name, string where)
        {
            NodeInfo node;
            if (!m_NodesByName.TryGetValue(name.Text, out node))
                AddError(name.Line, where + ": node " + name.Text + " is not defined in Nodes");
            // This returns null after reporting an unknown name, and callers then skip the
            // reference.
            return node;
        }

        private SignalInfo FindSignal(Token name, string where)
        {
            SignalInfo signal;
            if (!m_SignalsByName.TryGetValue(name.Text, out signal))
                AddError(name.Line, where + ": signal " + name.Text + " is not defined");
            return signal;
        }

        private FrameInfo FindFrame(Token name, string where)
        {
            FrameInfo frame;
            if (!m_FramesByName.TryGetValue(name.Text, out frame))
                AddError(name.Line, where + ": frame " + name.Text + " is not defined");
            return frame;
        }

        /// <summary>
        /// This returns the first diagnostic frame with that ID, or null.
        /// </summary>
        private FrameInfo FindDiagnosticFrame(uint id)
        {
            foreach (FrameInfo frame in m_DiagnosticFrames)
                if (frame.m_ID == id)
                    return frame;
            return null;
        }

        // The base protocol version of a protocol version string ("2.1", "2.2A" ...; LIN 2.1 for others).
        private static Vector.COMdbLib.LINBaseProtocolVersion GetBaseProtocolVersion(string version)
        {
            // The index is cast to LINBaseProtocolVersion, so this order has to match the enum's
            // values. Matching is by prefix: "2.2A" gives index 6. A version matching none of
            // these, which includes a file without LIN_protocol_version, gives ver_2_1.
            string[] versions = { "1.0", "1.1", "1.2", "1.3", "2.0", "2.1", "2.2" };
            for (int i = 0; i < versions.Length; i++)
                if (version.StartsWith(versions[i], StringComparison.Ordinal))
                    return (Vector.COMdbLib.LINBaseProtocolVersion)i;
            return Vector.COMdbLib.LINBaseProtocolVersion.ver_2_1;
        }

        #endregion
        #region Records

        private void WriteRecords(string networkName)
        {
            Vector.COMdbLib.LINBaseProtocolVersion busProtocolVersion = GetBaseProtocolVersion(m_ProtocolVersion);
            List<NodeInfo> nodes = new List<NodeInfo>();
            if (m_Master != null)
                nodes.Add(m_Master);
            nodes.AddRange(m_Slaves);
            List<FrameInfo> unconditionalFrames = new List<FrameInfo>(m_Frames);
            unconditionalFrames.AddRange(m_DiagnosticFrames);
            List<FrameInfo> allFrames = new List<FrameInfo>(unconditionalFrames);
            allFrames.AddRange(m_SporadicFrames);
            allFrames.AddRange(m_EventTriggeredFrames);

            // The creation order sets the handles and must stay as the class comment lists it:
            // master, slaves, signals, frames with their mapped signals, and configurable frames
            // only after all frames, since they hold frame handles. Encoding types and schedule
            // tables follow.
            foreach (NodeInfo node in nodes)
                CreateNode(node);
            foreach (SignalInfo signal in m_Signals)
                CreateSignal(signal);
            foreach (FrameInfo frame in allFrames)
                CreateFrame(frame);
            // Only slaves are handled here, since ResolveNames gives no attributes to the master.
            foreach (NodeInfo slave in m_Slaves)
                CreateConfigurableFrames(slave);
            foreach (EncodingInfo encoding in m_Encodings)
                CreateEncodingType(encoding);
            foreach (ScheduleTableInfo table in m_ScheduleTables)
                CreateScheduleTable(table);

            // the references to records written after their referrers
            foreach (SignalInfo signal in m_Signals)
            {
                Signal* record = (Signal*)Module1.GetRecord(signal.m_pBuilder);
                if (signal.m_Encoding != null)
                    record->LDFEncodingType.handle = signal.m_Encoding.m_Handle;
                // The first publisher becomes LDFPublisher; any further publishers appear only in
                // TxNodes.
                if (signal.m_Publishers.Count > 0)
                    record->LDFPublisher.handle = signal.m_Publishers[0].m_Handle;
            }
            foreach (FrameInfo frame in m_EventTriggeredFrames)
            {
                ScheduleTableInfo table;
                // A table name that ResolveNames reported as undefined leaves the handle empty.
                if (frame.m_CollisionResolvingScheduleTable != null && m_ScheduleTablesByName.TryGetValue(frame.m_CollisionResolvingScheduleTable.Text, out table))
                    ((LINEventTriggeredFrame*)Module1.GetRecord(frame.m_pBuilder))->CollisionResolvingScheduleTable.handle = table.m_Handle;
            }

            WriteRelations(nodes, unconditionalFrames, allFrames);

            // The bus is created after all relations, and its handle is then written back into
            // every record that points to it.
            RecordBuilder* bus = CreateBus(networkName, busProtocolVersion, nodes, unconditionalFrames, allFrames);
            uint busHandle = Module1.GetRecordHandle(bus);
            foreach (NodeInfo node in nodes)
                ((LINNode*)Module1.GetRecord(node.m_pBuilder))->LINBus.handle = busHandle;
            foreach (SignalInfo signal in m_Signals)
                ((Signal*)Module1.GetRecord(signal.m_pBuilder))->DBNetwork.handle = busHandle;
            foreach (FrameInfo frame in allFrames)
                ((LINFrame*)Module1.GetRecord(frame.m_pBuilder))->LINBus.handle = busHandle;
            foreach (EncodingInfo encoding in m_Encodings)
                ((LDFEncodingType*)Module1.GetRecord(encoding.m_pBuilder))->LINBus.handle = busHandle;
            foreach (ScheduleTableInfo table in m_ScheduleTables)
                ((LINScheduleTable*)Module1.GetRecord(table.m_pBuilder))->LINBus.handle = busHandle;
            Database* database = (Database*)Module1.GetRecord(m_pDatabase);
            database->DBNetwork.handle = busHandle;
            // LINLanguageVersion is written only when the file gives one.
            if (m_LanguageVersion != null)
                database->LINLanguageVersion = Module1.CreatePoolString(m_pFactory, m_LanguageVersion);
        }

        private void CreateNode(NodeInfo node)
        {
            if (node.m_IsMaster)
            {
                node.m_pBuilder = Module1.CreateRecordBuilder(m_pFactory, (uint)sizeof(LINMasterNode), 46);
                LINMasterNode* master = (LINMasterNode*)Module1.GetRecord(node.m_pBuilder);
                master->m_fTimebase = node.m_Timebase;
                master->m_fJitter = node.m_Jitter;
            }
            else
            {
                node.m_pBuilder = Module1.CreateRecordBuilder(m_pFactory, (uint)sizeof(LINSlaveNode), 48);
                LINSlaveNode* slave = (LINSlaveNode*)Module1.GetRecord(node.m_pBuilder);
                // LIN_protocol, else the bus's
                string protocolVersion = node.m_ProtocolVersion ?? m_ProtocolVersion;
                slave->ProtocolVersion = Module1.CreatePoolString(m_pFactory, protocolVersion);
                slave->baseProtocolVersion = GetBaseProtocolVersion(protocolVersion);
                slave->usedOptionals = node.m_UsedOptionals;
                slave->mandatoryOptionals = node.m_MandatoryOptionals;
                slave->nad = node.m_NAD;
                slave->initialNad = node.m_InitialNAD;
                slave->supplierId = node.m_SupplierID;
                slave->functionId = node.m_FunctionID;
                slave->variant = node.m_Variant;
                slave->p2Min = node.m_P2Min;
                slave->stMin = node.m_STMin;
                slave->nAsTimeOut = node.m_NAsTimeout;
                slave->nCrTimeOut = node.m_NCrTimeout;
                // LIN 2.x: the transport layer timings have defaults
                if (node.m_HasAttributes && slave->baseProtocolVersion >= Vector.COMdbLib.LINBaseProtocolVersion.ver_2_0)
                {
                    SetDefault(slave, 32u, ref slave->p2Min, 50.0);
                    SetDefault(slave, 64u, ref slave->stMin, 0.0);
                    SetDefault(slave, 8u, ref slave->nAsTimeOut, 1000.0);
                    SetDefault(slave, 16u, ref slave->nCrTimeOut, 1000.0);
                }
            }
            node.m_Handle = Module1.GetRecordHandle(node.m_pBuilder);
            LINNode* record = (LINNode*)Module1.GetRecord(node.m_pBuilder);
            record->Name = Module1.CreatePoolString(m_pFactory, node.m_Name);
            // Name and LongName share one pool string.
            record->LongName = record->Name;
        }

        private static void SetDefault(LINSlaveNode* slave, uint flag, ref double value, double defaultValue)
        {
            // A value given in the file is kept. Only a missing value is defaulted, and its bit
            // then goes into mandatoryOptionals. Example: a LIN 2.1 slave without P2_min gets 50
            // ms and bit 32 in mandatoryOptionals.
            if ((slave->usedOptionals & flag) != 0u)
                return;
            slave->mandatoryOptionals |= flag;
            value = defaultValue;
        }

        // A signal's record: the raw value range, factor, offset and unit of the first physical value of its encoding type.
        private void CreateSignal(SignalInfo signal)
        {
            signal.m_pBuilder = Module1.CreateRecordBuilder(m_pFactory, (uint)sizeof(Signal), 0);
            signal.m_Handle = Module1.GetRecordHandle(signal.m_pBuilder);
            Signal* record = (Signal*)Module1.GetRecord(signal.m_pBuilder);
            record->Name = Module1.CreatePoolString(m_pFactory, signal.m_Name);
            record->LongName = record->Name;
            record->Bitcount = signal.m_Size;
            record->ValueType = Vector.COMdbLib.SignalValueType.kSigvalInteger;
            record->Factor = 1.0;
            // This is the raw maximum of an unsigned signal: 10 bits give 1023. C# takes a ulong
            // shift count modulo 64, so 1UL << 64 would be 1; that is why 64 bits and more use
            // ulong.MaxValue. Min stays 0.
            record->Max = signal.m_Size >= 64u ? ulong.MaxValue : (double)((1UL << (int)signal.m_Size) - 1UL);
            string unit = string.Empty;
            if (signal.m_Encoding != null && signal.m_Encoding.m_PhysicalValues.Count > 0)
            {
                PhysicalValueInfo physicalValue = signal.m_Encoding.m_PhysicalValues[0];
                record->Factor = physicalValue.m_Scale;
                record->Offset = physicalValue.m_Offset;
                // Only the first physical_value sets the signal's scaling. Example: min 0, max
                // 100, scale 0.5 and offset -10 give Min -10 and Max 40.
                record->Min = physicalValue.m_Min * physicalValue.m_Scale + physicalValue.m_Offset;
                record->Max = physicalValue.m_Max * physicalValue.m_Scale + physicalValue.m_Offset;
                unit = physicalValue.m_Unit;
            }
            record->Unit = Module1.CreatePoolString(m_pFactory, unit);
            record->IsLDFSignal = 1;
            if (signal.m_InitBytes != null)
            {
                record->IsLDFByteArray = 1;
                // At most 8 bytes are kept. Byte i goes to bits 8*i and up, so { 0x12, 0x34 }
                // gives 0x3412.
                record->LDFByteArrayLength = (byte)Math.Min(signal.m_InitBytes.Length, 8);
                for (int i = 0; i < record->LDFByteArrayLength; i++)
                    record->LDFByteArrayInitValue |= (ulong)signal.m_InitBytes[i] << (8 * i);
            }
            else
            {
                // The numeric init value is cut to its low 32 bits.
                record->LDFInitValue = (uint)signal.m_InitValue;
            }
        }

        // A frame's record; an unconditional frame's mapped signals follow it.
        private void CreateFrame(FrameInfo frame)
        {
            switch (frame.m_Kind)
            {
                case FrameKind.Sporadic:
                    frame.m_pBuilder = Module1.CreateRecordBuilder(m_pFactory, (uint)sizeof(LINSporadicFrame), 49);
                    break;
                case FrameKind.EventTriggered:
                    frame.m_pBuilder = Module1.CreateRecordBuilder(m_pFactory, (uint)sizeof(LINEventTriggeredFrame), 45);
                    break;
                default:
                    frame.m_pBuilder = Module1.CreateRecordBuilder(m_pFactory, (uint)sizeof(LINUnconditionalFrame), 50);
                    break;
            }
            frame.m_Handle = Module1.GetRecordHandle(frame.m_pBuilder);
            LINFrame* record = (LINFrame*)Module1.GetRecord(frame.m_pBuilder);
            record->Name = Module1.CreatePoolString(m_pFactory, frame.m_Name);
            record->LongName = record->Name;
            record->ID = frame.m_ID;
            record->Size = frame.m_Size;
            record->IsSizeGiven = (byte)(frame.m_IsSizeGiven ? 1 : 0);

            // Mapped signals are created right after their frame, so their handles follow the
            // frame's. Sporadic and event-triggered frames have none.
            foreach (MappedSignalInfo mappedSignal in frame.m_Signals)
            {
                mappedSignal.m_pBuilder = Module1.CreateRecordBuilder(m_pFactory, (uint)sizeof(MappedSignal), 1);
                mappedSignal.m_Handle = Module1.GetRecordHandle(mappedSignal.m_pBuilder);
                MappedSignal* mappedSignalRecord = (MappedSignal*)Module1.GetRecord(mappedSignal.m_pBuilder);
                mappedSignalRecord->Startbit = mappedSignal.m_Offset;
                mappedSignalRecord->Signal.handle = mappedSignal.m_Signal.m_Handle;
                mappedSignalRecord->FrameOrPDU.handle = frame.m_Handle;
                Module1.AddToRecordList(frame.m_pBuilder, &((LINFrame*)Module1.GetRecord(frame.m_pBuilder))->MappedSignals, mappedSignal.m_Handle);
            }
            // Only sporadic and event-triggered frames have associated frames, so the cast matches
            // the kind.
            foreach (FrameInfo associatedFrame in frame.m_AssociatedFrames)
            {
                PoolObjectRepList* associatedFrames = frame.m_Kind == FrameKind.Sporadic
                    ? &((LINSporadicFrame*)Module1.GetRecord(frame.m_pBuilder))->AssociatedFrames
                    : &((LINEventTriggeredFrame*)Module1.GetRecord(frame.m_pBuilder))->AssociatedFrames;
                Module1.AddToRecordList(frame.m_pBuilder, associatedFrames, associatedFrame.m_Handle);
            }
        }

        // The configurable frames of a slave (configurable_frames of Node_attributes), in their order.
        private void CreateConfigurableFrames(NodeInfo slave)
        {
            // Only frames that resolve are counted, so an unknown name leaves no gap in the
            // position indexes.
            uint positionIndex = 0u;
            foreach (ConfigurableFrameInfo configurableFrame in slave.m_ConfigurableFrames)
            {
                FrameInfo frame = FindFrame(configurableFrame.m_Frame, "configurable frames of " + slave.m_Name);
                if (frame == null)
                    continue;
                RecordBuilder* builder = Module1.CreateRecordBuilder(m_pFactory, (uint)sizeof(ConfigurableFrame), 39);
                ConfigurableFrame* record = (ConfigurableFrame*)Module1.GetRecord(builder);
                record->m_PositionIndex = positionIndex++;
                record->LINFrame.handle = frame.m_Handle;
                if (configurableFrame.m_HasMessageID)
                {
                    record->m_MessageID = configurableFrame.m_MessageID;
                    // Only a message ID given in the file sets the optional property flag.
                    record->m_optionalPropertiesFlags = NET.PropertyFlags.rfstMessageID;
                }
                Module1.AddToRecordList(slave.m_pBuilder, &((LINSlaveNode*)Module1.GetRecord(slave.m_pBuilder))->ConfigurableFrames, Module1.GetRecordHandle(builder));
            }
        }

        // An encoding type with a textual encoding per logical value and a linear encoding per physical value.
        private void CreateEncodingType(EncodingInfo encoding)
        {
            encoding.m_pBuilder = Module1.CreateRecordBuilder(m_pFactory, (uint)sizeof(LDFEncodingType), 58);
            encoding.m_Handle = Module1.GetRecordHandle(encoding.m_pBuilder);
            ((LDFEncodingType*)Module1.GetRecord(encoding.m_pBuilder))->Name = Module1.CreatePoolString(m_pFactory, encoding.m_Name);
            foreach (KeyValuePair<long, string> logicalValue in encoding.m_LogicalValues)
            {
                RecordBuilder* builder = Module1.CreateRecordBuilder(m_pFactory, (uint)sizeof(InternalStorage.Common.TextualEncoding), 11);
                InternalStorage.Common.TextualEncoding* record = (InternalStorage.Common.TextualEncoding*)Module1.GetRecord(builder);
                record->LowerBound = logicalValue.Key;
                record->UpperBound = logicalValue.Key;
                record->Text = Module1.CreatePoolString(m_pFactory, logicalValue.Value);
                encoding.m_TextualEncodingHandles.Add(Module1.GetRecordHandle(builder));
            }
            foreach (PhysicalValueInfo physicalValue in encoding.m_PhysicalValues)
            {
                RecordBuilder* builder = Module1.CreateRecordBuilder(m_pFactory, (uint)sizeof(InternalStorage.Common.LinearEncoding), 10);
                InternalStorage.Common.LinearEncoding* record = (InternalStorage.Common.LinearEncoding*)Module1.GetRecord(builder);
                record->LowerBound = physicalValue.m_Min;
                record->UpperBound = physicalValue.m_Max;
                record->Factor = physicalValue.m_Scale;
                record->Offset = physicalValue.m_Offset;
                record->Unit = Module1.CreatePoolString(m_pFactory, physicalValue.m_Unit);
                encoding.m_LinearEncodingHandles.Add(Module1.GetRecordHandle(builder));
            }
            foreach (uint handle in encoding.m_TextualEncodingHandles)
                Module1.AddToRecordList(encoding.m_pBuilder, &((LDFEncodingType*)Module1.GetRecord(encoding.m_pBuilder))->TextualEncodings, handle);
            foreach (uint handle in encoding.m_LinearEncodingHandles)
                Module1.AddToRecordList(encoding.m_pBuilder, &((LDFEncodingType*)Module1.GetRecord(encoding.m_pBuilder))->LinearEncodings, handle);
        }

        private void CreateScheduleTable(ScheduleTableInfo table)
        {
            table.m_pBuilder = Module1.CreateRecordBuilder(m_pFactory, (uint)sizeof(LINScheduleTable), 47);
            table.m_Handle = Module1.GetRecordHandle(table.m_pBuilder);
            ((LINScheduleTable*)Module1.GetRecord(table.m_pBuilder))->Name = Module1.CreatePoolString(m_pFactory, table.m_Name);
            foreach (SlotInfo slot in table.m_Slots)
            {
                RecordBuilder* builder = CreateSlot(table, slot);
                if (builder != null)
                    Module1.AddToRecordList(table.m_pBuilder, &((LINScheduleTable*)Module1.GetRecord(table.m_pBuilder))->Slots, Module1.GetRecordHandle(builder));
            }
        }

        // The slot of a schedule table command (null if the command is wrong).
        private RecordBuilder* CreateSlot(ScheduleTableInfo table, SlotInfo slot)
        {
            string command = slot.m_Command.Text;
            string where = "schedule table " + table.m_Name + ", " + command;
            // Every node configuration command refers to the MasterReq diagnostic frame. Without
            // one, its LINFrame handle is 0.
            FrameInfo masterReq = FindDiagnosticFrame(MasterReqID);
            RecordBuilder* builder;
            switch (command)
            {
                case "MasterReq":
                case "SlaveResp":
                    if (!CheckArguments(slot, 0, 0))
                        return null;
                    builder = CreateSlotRecord(table, slot, (uint)sizeof(DiagnosticFrameSlot), 41, Vector.COMdbLib.LINScheduleTableSlotType.LINDiagnosticFrameSlot, FindDiagnosticFrame(command == "MasterReq" ? MasterReqID : SlaveRespID));
                    break;
                case "AssignNAD":
                {
                    // The slave is looked up before the count check, so an unknown node is
                    // reported even when the argument count is also wrong.
                    NodeInfo node = GetSlaveArgument(slot, 0, where);
                    if (!CheckArguments(slot, 1, 0) || node == null)
                        return null;
                    builder = CreateSlotRecord(table, slot, (uint)sizeof(AssignNADSlot), 37, Vector.COMdbLib.LINScheduleTableSlotType.LINAssignNADSlot, masterReq);
                    ((AssignNADSlot*)Module1.GetRecord(builder))->LINSlaveNode.handle = node.m_Handle;
                    break;
                }
                case "ConditionalChangeNAD":
                {
                    if (!CheckArguments(slot, 0, 6))
                        return null;
                    builder = CreateSlotRecord(table, slot, (uint)sizeof(ConditionalChangeNADSlot), 38, Vector.COMdbLib.LINScheduleTableSlotType.LINConditionalChangeNADSlot, masterReq);
                    ConditionalChangeNADSlot* record = (ConditionalChangeNADSlot*)Module1.GetRecord(builder);
                    record->m_NAD = slot.m_Values[0];
                    record->m_ID = slot.m_Values[1];
                    record->m_ByteIndex = slot.m_Values[2];
                    // The byte casts keep only the low 8 bits.
                    record->m_Mask = (byte)slot.m_Values[3];
                    record->m_Invert = (byte)slot.m_Values[4];
                    record->m_NewNAD = slot.m_Values[5];
                    break;
                }
                case "DataDump":
                {
                    NodeInfo node = GetSlaveArgument(slot, 0, where);
                    if (!CheckArguments(slot, 1, 5) || node == null)
                        return null;
                    builder = CreateSlotRecord(table, slot, (uint)sizeof(DataDumpSlot), 40, Vector.COMdbLib.LINScheduleTableSlotType.LINDataDumpSlot, masterReq);
                    DataDumpSlot* record = (DataDumpSlot*)Module1.GetRecord(builder);
                    record->LINSlaveNode.handle = node.m_Handle;
                    record->m_D1 = (byte)slot.m_Values[0];
                    record->m_D2 = (byte)slot.m_Values[1];
                    record->m_D3 = (byte)slot.m_Values[2];
                    record->m_D4 = (byte)slot.m_Values[3];
                    record->m_D5 = (byte)slot.m_Values[4];
                    break;
                }
                case "SaveConfiguration":
                {
                    NodeInfo node = GetSlaveArgument(slot, 0, where);
                    if (!CheckArguments(slot, 1, 0) || node == null)
                        return null;
                    builder = CreateSlotRecord(table, slot, (uint)sizeof(SaveConfigurationSlot), 51, Vector.COMdbLib.LINScheduleTableSlotType.LINSaveConfigurationSlot, masterReq);
                    ((SaveConfigurationSlot*)Module1.GetRecord(builder))->LINSlaveNode.handle = node.m_Handle;
                    break;
                }
                case "AssignFrameIdRange":
                {
                    // <node> , <frame index> [, <PID> , <PID> , <PID> , <PID>]
                    NodeInfo node = GetSlaveArgument(slot, 0, where);
                    // The command takes one number (the frame index) or five (the index and four
                    // PIDs). Any count other than 5 is checked against 1.
                    if (!CheckArguments(slot, 1, slot.m_Values.Count == 5 ? 5 : 1) || node == null)
                        return null;
                    builder = CreateSlotRecord(table, slot, (uint)sizeof(AssignFrameIdRangeSlot), 35, Vector.COMdbLib.LINScheduleTableSlotType.LINAssignFrameIdRangeSlot, masterReq);
                    AssignFrameIdRangeSlot* record = (AssignFrameIdRangeSlot*)Module1.GetRecord(builder);
                    record->LINSlaveNode.handle = node.m_Handle;
                    record->FrameIndex = slot.m_Values[0];
                    if (slot.m_Values.Count == 5)
                    {
                        record->FrameID1 = (ushort)slot.m_Values[1];
                        record->FrameID2 = (ushort)slot.m_Values[2];
                        record->FrameID3 = (ushort)slot.m_Values[3];
                        record->FrameID4 = (ushort)slot.m_Values[4];
                        record->IsAvailable = 15;
                    }
                    break;
                }
                case "FreeFormat":
                {
                    if (!CheckArguments(slot, 0, 8))
                        return null;
                    builder = CreateSlotRecord(table, slot, (uint)sizeof(FreeFormatSlot), 43, Vector.COMdbLib.LINScheduleTableSlotType.LINFreeFormatSlot, masterReq);
                    FreeFormatSlot* record = (FreeFormatSlot*)Module1.GetRecord(builder);
                    record->m_Data0 = (byte)slot.m_Values[0];
                    record->m_Data1 = (byte)slot.m_Values[1];
                    record->m_Data2 = (byte)slot.m_Values[2];
                    record->m_Data3 = (byte)slot.m_Values[3];
                    record->m_Data4 = (byte)slot.m_Values[4];
                    record->m_Data5 = (byte)slot.m_Values[5];
                    record->m_Data6 = (byte)slot.m_Values[6];
                    record->m_Data7 = (byte)slot.m_Values[7];
                    break;
                }
                case "AssignFrameId":
                case "UnassignFrameId":
                {
                    NodeInfo node = GetSlaveArgument(slot, 0, where);
                    // The frame is looked up only when there are exactly two names, so a wrong
                    // count is reported once, as wrong arguments.
                    FrameInfo frame = slot.m_Names.Count == 2 ? FindFrame(slot.m_Names[1], where) : null;
                    if (!CheckArguments(slot, 2, 0) || node == null || frame == null)
                        return null;
                    if (command == "AssignFrameId")
                    {
                        builder = CreateSlotRecord(table, slot, (uint)sizeof(AssignFrameIdSlot), 36, Vector.COMdbLib.LINScheduleTableSlotType.LINAssignFrameIdSlot, masterReq);
                        AssignFrameIdSlot* record = (AssignFrameIdSlot*)Module1.GetRecord(builder);
                        record->LINSlaveNode.handle = node.m_Handle;
                        record->FrameToAssign.handle = frame.m_Handle;
                    }
                    else
                    {
                        builder = CreateSlotRecord(table, slot, (uint)sizeof(UnassignFrameIdSlot), 53, Vector.COMdbLib.LINScheduleTableSlotType.LINUnassignFrameIdSlot, masterReq);
                        UnassignFrameIdSlot* record = (UnassignFrameIdSlot*)Module1.GetRecord(builder);
                        record->LINSlaveNode.handle = node.m_Handle;
                        record->FrameToUnassign.handle = frame.m_Handle;
                    }
                    break;
                }
                default:
                {
                    // a frame
                    FrameInfo frame = FindFrame(slot.m_Command, "schedule table " + table.m_Name);
                    if (frame == null || !CheckArguments(slot, 0, 0))
                        return null;
                    if (frame.m_Kind == FrameKind.Sporadic)
                        builder = CreateSlotRecord(table, slot, (uint)sizeof(SporadicFrameSlot), 52, Vector.COMdbLib.LINScheduleTableSlotType.LINSporadicFrameSlot, frame);
                    else if (frame.m_Kind == FrameKind.EventTriggered)
                        builder = CreateSlotRecord(table, slot, (uint)sizeof(EventTriggeredFrameSlot), 42, Vector.COMdbLib.LINScheduleTableSlotType.LINEventTriggeredFrameSlot, frame);
                    else if (m_DiagnosticFrames.Contains(frame))
                        builder = CreateSlotRecord(table, slot, (uint)sizeof(DiagnosticFrameSlot), 41, Vector.COMdbLib.LINScheduleTableSlotType.LINDiagnosticFrameSlot, frame);
                    else
                        builder = CreateSlotRecord(table, slot, (uint)sizeof(UnconditionalFrameSlot), 54, Vector.COMdbLib.LINScheduleTableSlotType.LINUnconditionalFrameSlot, frame);
                    break;
                }
            }
            return builder;
        }

        private RecordBuilder* CreateSlotRecord(ScheduleTableInfo table, SlotInfo slot, uint recordSize, int factoryIndex, Vector.COMdbLib.LINScheduleTableSlotType slotType, FrameInfo frame)
        {
            RecordBuilder* builder = Module1.CreateRecordBuilder(m_pFactory, recordSize, factoryIndex);
            LINScheduleTableSlot* record = (LINScheduleTableSlot*)Module1.GetRecord(builder);
            record->SlotType = (uint)slotType;
            record->SlotDelay = slot.m_Delay;
            record->LINScheduleTable.handle = table.m_Handle;
            record->LINFrame.handle = frame != null ? frame.m_Handle : 0u;
            return builder;
        }

        // The command has names node/frame names and numbers numbers (else an error).
        private bool CheckArguments(SlotInfo slot, int names, int numbers)
        {
            // The counts must be exact: extra arguments fail as well as missing ones.
            if (slot.m_Names.Count == names && slot.m_Values.Count == numbers)
                return true;
            AddError(slot.m_Command.Line, slot.m_Command.Text + ": wrong arguments");
            return false;
        }

        private NodeInfo GetSlaveArgument(SlotInfo slot, int index, string where)
        {
            // Too few names give null without an error; CheckArguments then reports the count.
            if (slot.m_Names.Count <= index)
                return null;
            NodeInfo node = FindNode(slot.m_Names[index], where);
            if (node != null && node.m_IsMaster)
            {
                AddError(slot.m_Names[index].Line, where + ": " + node.m_Name + " is not a slave node");
                return null;
            }
            return node;
        }

        // Who sends and receives what. Each pass appends to one list per record, so that a list's entries stay together in
        // its record's buffer.
        private void WriteRelations(List<NodeInfo> nodes, List<FrameInfo> unconditionalFrames, List<FrameInfo> allFrames)
        {
            // NodeTxFrameOrPDU records (frame +44, node +28), then frame +64 / node +60.
            foreach (FrameInfo frame in unconditionalFrames)
                foreach (NodeInfo node in frame.m_Publishers)
                    Module1.CreateTxFrameOrPdu(m_pFactory, (FlexRayNodeStorage*)node.m_pBuilder, (FrameBuilder*)frame.m_pBuilder);
            // This is a second pass over the same pairs, run after every NodeTxFrameOrPDU record
            // exists, so each pass appends to one list per record.
            foreach (FrameInfo frame in unconditionalFrames)
                foreach (NodeInfo node in frame.m_Publishers)
                    Module1.LinkTxFrameToNode(m_pFactory, (FrameBuilder*)frame.m_pBuilder, (FlexRayNodeStorage*)node.m_pBuilder);
            // NodeRxSignal records (node +36, mapped signal +28).
            foreach (FrameInfo frame in unconditionalFrames)
                foreach (MappedSignalInfo mappedSignal in frame.m_Signals)
                    foreach (NodeInfo node in mappedSignal.m_Signal.m_Subscribers)
                        Module1.CreateRxMappedSignal(m_pFactory, (MappedSignalBuilder*)mappedSignal.m_pBuilder, (FlexRayNodeStorage*)node.m_pBuilder);

            // Only unconditional and diagnostic frames carry publishers and mapped signals, so the
            // relations leave sporadic and event-triggered frames out.
            Dictionary<NodeInfo, List<FrameInfo>> rxFramesOfNode = new Dictionary<NodeInfo, List<FrameInfo>>();
            foreach (FrameInfo frame in unconditionalFrames)
            {
                // A node that subscribes to several signals of one frame is listed once for that
                // frame.
                List<NodeInfo> rxNodes = new List<NodeInfo>();
                foreach (MappedSignalInfo mappedSignal in frame.m_Signals)
                    foreach (NodeInfo node in mappedSignal.m_Signal.m_Subscribers)
                        if (!rxNodes.Contains(node))
                            rxNodes.Add(node);
                foreach (NodeInfo node in rxNodes)
                {
                    Module1.AddToRecordList(frame.m_pBuilder, &((LINFrame*)Module1.GetRecord(frame.m_pBuilder))->RxNodes, node.m_Handle);
                    if (!rxFramesOfNode.ContainsKey(node))
                        rxFramesOfNode[node] = new List<FrameInfo>();
                    rxFramesOfNode[node].Add(frame);
                }
            }
            // This walks the nodes in order rather than the dictionary, so each node's RxFrames
            // list comes out in unconditionalFrames order.
            foreach (NodeInfo node in nodes)
            {
                List<FrameInfo> rxFrames;
                if (rxFramesOfNode.TryGetValue(node, out rxFrames))
                    foreach (FrameInfo frame in rxFrames)
                        Module1.AddToRecordList(node.m_pBuilder, &((LINNode*)Module1.GetRecord(node.m_pBuilder))->RxFrames, frame.m_Handle);
            }
            // TxSignals and RxSignals follow the m_Signals order and hold each signal once per
            // node.
            foreach (NodeInfo node in nodes)
                foreach (SignalInfo signal in m_Signals)
                    if (signal.m_Publishers.Contains(node))
                        Module1.AddToRecordList(node.m_pBuilder, &((LINNode*)Module1.GetRecord(node.m_pBuilder))->TxSignals, signal.m_Handle);
            foreach (NodeInfo node in nodes)
                foreach (SignalInfo signal in m_Signals)
                    if (signal.m_Subscribers.Contains(node))
                        Module1.AddToRecordList(node.m_pBuilder, &((LINNode*)Module1.GetRecord(node.m_pBuilder))->RxSignals, signal.m_Handle);
            // Response error and fault state names are resolved only here, so unknown ones are
            // reported at this point and left out.
            foreach (NodeInfo slave in m_Slaves)
            {
                if (slave.m_ResponseError != null)
                {
                    SignalInfo signal = FindSignal(slave.m_ResponseError, "response error of " + slave.m_Name);
                    if (signal != null)
                        ((LINSlaveNode*)Module1.GetRecord(slave.m_pBuilder))->ResponseErrorSignal.handle = signal.m_Handle;
                }
                foreach (Token name in slave.m_FaultStateSignals)
                {
                    SignalInfo signal = FindSignal(name, "fault state signals of " + slave.m_Name);
                    if (signal != null)
                        Module1.AddToRecordList(slave.m_pBuilder, &((LINSlaveNode*)Module1.GetRecord(slave.m_pBuilder))->FaultStateSignals, signal.m_Handle);
                }
            }

            foreach (SignalInfo signal in m_Signals)
                foreach (NodeInfo node in signal.m_Publishers)
                    Module1.AddToRecordList(signal.m_pBuilder, &((Signal*)Module1.GetRecord(signal.m_pBuilder))->TxNodes, node.m_Handle);
            foreach (SignalInfo signal in m_Signals)
                foreach (NodeInfo node in signal.m_Subscribers)
                    Module1.AddToRecordList(signal.m_pBuilder, &((Signal*)Module1.GetRecord(signal.m_pBuilder))->RxNodes, node.m_Handle);
            foreach (SignalInfo signal in m_Signals)
                foreach (MappedSignalInfo mappedSignal in signal.m_MappedSignals)
                    Module1.AddToRecordList(signal.m_pBuilder, &((Signal*)Module1.GetRecord(signal.m_pBuilder))->MappedSignals, mappedSignal.m_Handle);
            // the signal's encodings: those of its encoding type
            foreach (SignalInfo signal in m_Signals)
                if (signal.m_Encoding != null)
                    foreach (uint handle in signal.m_Encoding.m_TextualEncodingHandles)
                        Module1.AddToRecordList(signal.m_pBuilder, &((Signal*)Module1.GetRecord(signal.m_pBuilder))->TextualEncodings, handle);
            foreach (SignalInfo signal in m_Signals)
                if (signal.m_Encoding != null)
                    foreach (uint handle in signal.m_Encoding.m_LinearEncodingHandles)
                        Module1.AddToRecordList(signal.m_pBuilder, &((Signal*)Module1.GetRecord(signal.m_pBuilder))->LinearEncodings, handle);
        }

        // The bus, the last record: its header values and lists.
        private RecordBuilder* CreateBus(string networkName, Vector.COMdbLib.LINBaseProtocolVersion baseProtocolVersion, List<NodeInfo> nodes, List<FrameInfo> unconditionalFrames, List<FrameInfo> allFrames)
        {
            RecordBuilder* bus = Module1.CreateRecordBuilder(m_pFactory, (uint)sizeof(LINBus), 44);
            LINBus* record = (LINBus*)Module1.GetRecord(bus);
            record->Name = Module1.CreatePoolString(m_pFactory, networkName);
            record->LongName = record->Name;
            record->Database.handle = Module1.GetRecordHandle(m_pDatabase);
            record->ProtocolVersion = Module1.CreatePoolString(m_pFactory, m_ProtocolVersion);
            if (m_ChannelName != null)
                record->LINChannelPostfix = Module1.CreatePoolString(m_pFactory, m_ChannelName);
            record->BaudRate = m_BaudRate;
            record->BaseProtocolVersion = baseProtocolVersion;
            if (m_Master != null)
                record->LINMasterNode.handle = m_Master.m_Handle;

            foreach (NodeInfo node in nodes)
                Module1.AddToRecordList(bus, &((LINBus*)Module1.GetRecord(bus))->Nodes, node.m_Handle);
            foreach (FrameInfo frame in allFrames)
                Module1.AddToRecordList(bus, &((LINBus*)Module1.GetRecord(bus))->Frames, frame.m_Handle);
            foreach (SignalInfo signal in m_Signals)
                Module1.AddToRecordList(bus, &((LINBus*)Module1.GetRecord(bus))->Signals, signal.m_Handle);
            // The bus's mapped signals go in frame order, which is also their handle order.
            foreach (FrameInfo frame in unconditionalFrames)
                foreach (MappedSignalInfo mappedSignal in frame.m_Signals)
                    Module1.AddToRecordList(bus, &((LINBus*)Module1.GetRecord(bus))->MappedSignals, mappedSignal.m_Handle);
            foreach (FrameInfo frame in unconditionalFrames)
                Module1.AddToRecordList(bus, &((LINBus*)Module1.GetRecord(bus))->UnconditionalFrames, frame.m_Handle);
            foreach (FrameInfo frame in m_SporadicFrames)
                Module1.AddToRecordList(bus, &((LINBus*)Module1.GetRecord(bus))->SporadicFrames, frame.m_Handle);
            foreach (FrameInfo frame in m_EventTriggeredFrames)
                Module1.AddToRecordList(bus, &((LINBus*)Module1.GetRecord(bus))->EventTriggeredFrames, frame.m_Handle);
            foreach (NodeInfo slave in m_Slaves)
                Module1.AddToRecordList(bus, &((LINBus*)Module1.GetRecord(bus))->SlaveNodes, slave.m_Handle);
            foreach (ScheduleTableInfo table in m_ScheduleTables)
                Module1.AddToRecordList(bus, &((LINBus*)Module1.GetRecord(bus))->ScheduleTables, table.m_Handle);
            foreach (EncodingInfo encoding in m_Encodings)
                Module1.AddToRecordList(bus, &((LINBus*)Module1.GetRecord(bus))->LDFEncodingTypes, encoding.m_Handle);
            return bus;
        }

        #endregion
        #region Tokens

        protected void ExpectKeyword(string keyword, string where)
        {
            // A keyword must be an identifier token with exactly this text.
            if (Peek().Type != TokenType.Identifier || Peek().Text != keyword)
                throw CreateSyntaxError("expected " + keyword + " " + where);
            Next();
        }

        // <name> {, <name>}
        private List<Token> ExpectNameList(string what)
        {
            List<Token> names = new List<Token>();
            do
            {
                names.Add(Expect(TokenType.Identifier, what));
            }
            while (SkipSymbol(","));
            return names;
        }

        // <time> ms
        protected double ExpectMilliseconds(string what)
        {
            double value = ExpectDouble(what);
            ExpectKeyword("ms", "after " + what);
            return value;
        }

        // Skips the rest of an entry: up to its ';' at this nesting level (taken), or to the '}' that ends the enclosing
        // block (left), or over a '{ ... }' block that ends the entry.
        protected void SkipEntry()
        {
            // depth counts the '{' tokens taken since the start of the entry.
            int depth = 0;
            while (Peek().Type != TokenType.End)
            {
                Token token = Peek();
                if (IsSymbol(token, "}"))
                {
                    if (depth == 0)
                        return;
                    depth--;
                    Next();
                    // a block that ends the entry (a schedule table command's arguments are followed by its delay, an init value array by a ,)
                    if (depth == 0 && !IsSymbol(Peek(), ";") && !IsSymbol(Peek(), ",") && Peek().Text != "delay")
                        return;
                    continue;
                }
                Next();
                if (IsSymbol(token, "{"))
                    depth++;
                else if (depth == 0 && IsSymbol(token, ";"))
                    return;
            }
        }

        // Skips to the end of a statement whose rest is not read (the ';' taken).
        protected void SkipToSemicolon()
        {
            // This also stops at '}', where ExpectSymbol then throws. So an entry missing its ';'
            // becomes a syntax error and is not skipped into the next block.
            while (Peek().Type != TokenType.End && !IsSymbol(Peek(), ";") && !IsSymbol(Peek(), "}"))
                Next();
            ExpectSymbol(";", "at the end of the entry");
        }

        #endregion
    }
}
