using System;
using System.Collections.Generic;
using DataManagement;
using InternalStorage;
using InternalStorage.LIN;

namespace FileReaders.NCF
{
    //**************************************************************************
    // The reader of LIN node capability files (the product's own, after the LIN 2.x specification of the NCF). Its node
    // becomes a slave node on a LIN bus named after the file (no master node, no schedule tables): the reader fills the
    // LDF reader's state with the node, its frames, signals and encodings, which the LDF reader writes, then it writes the
    // node's capabilities: NCFBitrate, NCFSID and NCFNAD records and the slave's diagnostic class, maximum message length,
    // wake up signal and free text (the node's comment).
    //
    // Read: node_capability_file, LIN_language_version, node <name> { general, diagnostic, frames, encoding,
    // status_management, free_text }; entries of other LIN versions are skipped. What the file leaves out is not
    // available (no defaults).
    //**************************************************************************
    internal unsafe class NCFReader : LDF.LDFReader
    {
        // The entries of general and diagnostic that are no Node_attributes of an LDF.
        private static readonly string[] s_NodeEntries = { "LIN_protocol_version", "supplier", "function", "variant", "bitrate",
            "sends_wake_up_signal", "NAD", "diagnostic_class", "support_sid", "max_message_length" };

        // A node and its capabilities: bitrate ranges (bit/s), SIDs, NAD ranges.
        private class NcfNodeInfo : NodeInfo
        {
            internal List<KeyValuePair<uint, uint>> m_Bitrates = new List<KeyValuePair<uint, uint>>();
            internal List<uint> m_SIDs = new List<uint>();
            internal List<KeyValuePair<uint, uint>> m_NADs = new List<KeyValuePair<uint, uint>>();
            internal uint m_DiagnosticClass;
            internal uint m_MaxMessageLength;
            internal bool m_SendsWakeup;
            internal string m_FreeText;
        }

        // Reads an NCF file (OpenDatabase). The bus is named after the file.
        internal static new bool ReadFile(string dbFile, VBusinessObjectFactory* factory, DatabaseOpenInfos_InterfaceLevel* openInfos, RecordBuilder* database, IParseErrorManager* parseErrors)
        {
            return ReadFile(dbFile, openInfos, new NCFReader(factory, database, parseErrors));
        }

        private NCFReader(VBusinessObjectFactory* factory, RecordBuilder* database, IParseErrorManager* parseErrors)
            : base(factory, database, parseErrors)
        {
        }

        protected override void Read(string networkName)
        {
            base.Read(networkName);
            foreach (NcfNodeInfo node in m_Slaves)
                WriteCapabilities(node);
        }

        protected override void ParseStatement(Token keyword)
        {
            switch (keyword.Text)
            {
                case "node_capability_file":
                    ExpectSymbol(";", "after node_capability_file");
                    break;
                case "LIN_language_version":
                    m_LanguageVersion = ParseStringAssignment(keyword);
                    break;
                case "node":
                    ParseNode();
                    break;
                default:
                    SkipEntry();
                    break;
            }
        }

        // node <name> { general { ... } diagnostic { ... } frames { ... } encoding { ... } status_management { ... } free_text { "<text>" } }
        private void ParseNode()
        {
            Token name = Peek();
            NcfNodeInfo node = new NcfNodeInfo();
            node.m_Name = ExpectIdentifier("the node name");
            if (!AddNode(node, name))
            {
                SkipEntry();
                return;
            }
            m_Slaves.Add(node);
            ParseBlock(() =>
            {
                Token section = Peek();
                ExpectIdentifier("general, diagnostic, frames, encoding, status_management or free_text");
                switch (section.Text)
                {
                    case "general":
                    case "diagnostic":
                    case "status_management":
                        ParseBlock(() => ParseNodeEntry(node));
                        break;
                    case "frames":
                        ParseBlock(() => ParseNodeFrame(node));
                        break;
                    case "encoding":
                        ParseBlock(ParseEncodingType);
                        break;
                    case "free_text":
                        ParseBlock(() => node.m_FreeText = ExpectString("the free text"));
                        break;
                    default:
                        // sections of other LIN versions
                        SkipEntry();
                        break;
                }
            });
        }

        // general: LIN_protocol_version = "<version>" ; supplier = <id> ; function = <id> ; variant = <id> ;
        //   bitrate = <bitrates> ; sends_wake_up_signal = "yes" | "no" ;
        // diagnostic: NAD = <NAD> {, <NAD>} | <NAD> to <NAD> ; diagnostic_class = <n> ; support_sid { <SID> {, <SID>} } ;
        //   max_message_length = <n> ; and as in the Node_attributes of an LDF: P2_min, ST_min, N_As_timeout, N_Cr_timeout
        // status_management (as in the Node_attributes of an LDF): response_error = <signal> ; fault_state_signals = <signals> ;
        private void ParseNodeEntry(NcfNodeInfo node)
        {
            Token entry = Peek();
            if (entry.Type != TokenType.Identifier || Array.IndexOf(s_NodeEntries, entry.Text) < 0)
            {
                ParseNodeAttribute(node);
                return;
            }
            Next();
            if (entry.Text != "support_sid")
                ExpectSymbol("=", "after " + entry.Text);
            switch (entry.Text)
            {
                case "LIN_protocol_version":
                    // the bus's too
                    node.m_ProtocolVersion = m_ProtocolVersion = ExpectString("the protocol version");
                    break;
                case "supplier":
                    node.m_SupplierID = ExpectUnsigned("the supplier id");
                    node.m_UsedOptionals |= 128u;
                    break;
                case "function":
                    node.m_FunctionID = ExpectUnsigned("the function id");
                    node.m_UsedOptionals |= 1u;
                    break;
                case "variant":
                    node.m_Variant = ExpectUnsigned("the variant");
                    node.m_UsedOptionals |= 256u;
                    break;
                case "bitrate":
                    ParseBitrates(node);
                    break;
                case "sends_wake_up_signal":
                    node.m_SendsWakeup = ExpectString("\"yes\" or \"no\"") == "yes";
                    node.m_UsedOptionals |= 512u;
                    break;
                case "NAD":
                    // the first NAD is the initial one
                    uint nad = ExpectUnsigned("the NAD");
                    node.m_InitialNAD = nad;
                    node.m_UsedOptionals |= 2u;
                    node.m_NADs.Add(new KeyValuePair<uint, uint>(nad, SkipKeyword("to") ? ExpectUnsigned("the highest NAD") : nad));
                    while (SkipSymbol(","))
                    {
                        nad = ExpectUnsigned("the NAD");
                        node.m_NADs.Add(new KeyValuePair<uint, uint>(nad, nad));
                    }
                    break;
                case "diagnostic_class":
                    node.m_DiagnosticClass = ExpectUnsigned("the diagnostic class");
                    node.m_UsedOptionals |= 1024u;
                    break;
                case "max_message_length":
                    node.m_MaxMessageLength = ExpectUnsigned("the maximum message length");
                    node.m_UsedOptionals |= 2048u;
                    break;
                default:
                    // support_sid
                    ExpectSymbol("{", "after support_sid");
                    do
                    {
                        node.m_SIDs.Add(ExpectUnsigned("a SID"));
                    }
                    while (SkipSymbol(","));
                    ExpectSymbol("}", "at the end of the SIDs");
                    break;
            }
            ExpectSymbol(";", "at the end of " + entry.Text);
        }

        // <bitrate> | automatic [min <bitrate>] [max <bitrate>] | select { <bitrate> {, <bitrate>} }: a range per bitrate
        // (automatic without min or max: to the end of the LIN range, 1 to 20 kbit/s); a fixed bitrate is the bus's.
        private void ParseBitrates(NcfNodeInfo node)
        {
            if (SkipKeyword("automatic"))
            {
                uint min = SkipKeyword("min") ? ExpectBitrate() : 1000u;
                uint max = SkipKeyword("max") ? ExpectBitrate() : 20000u;
                node.m_Bitrates.Add(new KeyValuePair<uint, uint>(min, max));
            }
            else if (SkipKeyword("select"))
            {
                ExpectSymbol("{", "after select");
                do
                {
                    uint bitrate = ExpectBitrate();
                    node.m_Bitrates.Add(new KeyValuePair<uint, uint>(bitrate, bitrate));
                }
                while (SkipSymbol(","));
                ExpectSymbol("}", "at the end of the bitrates");
            }
            else
            {
                uint bitrate = ExpectBitrate();
                node.m_Bitrates.Add(new KeyValuePair<uint, uint>(bitrate, bitrate));
                m_BaudRate = bitrate;
            }
        }

        // <kbit/s> kbps, in bit/s
        private uint ExpectBitrate()
        {
            double kbps = ExpectDouble("the bitrate");
            ExpectKeyword("kbps", "after the bitrate");
            return (uint)Math.Round(kbps * 1000.0);
        }

        // Takes the keyword if it is the next token.
        private bool SkipKeyword(string keyword)
        {
            if (Peek().Type != TokenType.Identifier || Peek().Text != keyword)
                return false;
            Next();
            return true;
        }

        // publish | subscribe <name> { length = <n> ; [min_period = <time> ms ;] [max_period = <time> ms ;]
        //   [event_triggered_frame = <name> ;] signals { <signal> ... } }
        // An unconditional frame that the node publishes or subscribes (the periods are not kept); the event-triggered frame
        // is made once and gets the frames that name it as its associated frames.
        private void ParseNodeFrame(NodeInfo node)
        {
            Token kind = Peek();
            bool publish = ExpectIdentifier("publish or subscribe") == "publish";
            if (!publish && kind.Text != "subscribe")
                throw new SyntaxException(kind.Line, "expected publish or subscribe, found " + Describe(kind));
            Token name = Peek();
            FrameInfo frame = new FrameInfo();
            frame.m_Name = ExpectIdentifier("the frame name");
            frame.m_Kind = FrameKind.Unconditional;
            Token eventTriggeredFrame = null;
            List<MappedSignalInfo> mappedSignals = new List<MappedSignalInfo>();
            ParseBlock(() =>
            {
                Token property = Peek();
                ExpectIdentifier("a frame property or signals");
                if (property.Text == "signals")
                {
                    ParseBlock(() =>
                    {
                        MappedSignalInfo mappedSignal = ParseNodeSignal(node, publish);
                        if (mappedSignal != null)
                            mappedSignals.Add(mappedSignal);
                    });
                    return;
                }
                ExpectSymbol("=", "after " + property.Text);
                switch (property.Text)
                {
                    case "length":
                        frame.m_Size = ExpectUnsigned("the frame length");
                        frame.m_IsSizeGiven = true;
                        break;
                    case "min_period":
                    case "max_period":
                        ExpectMilliseconds(property.Text);
                        break;
                    case "event_triggered_frame":
                        eventTriggeredFrame = Peek();
                        ExpectIdentifier("the event triggered frame");
                        break;
                    default:
                        SkipToSemicolon();
                        return;
                }
                ExpectSymbol(";", "at the end of " + property.Text);
            });
            if (!AddFrame(frame, name, m_Frames))
                return;
            if (publish)
                frame.m_Publishers.Add(node);
            foreach (MappedSignalInfo mappedSignal in mappedSignals)
            {
                frame.m_Signals.Add(mappedSignal);
                mappedSignal.m_Signal.m_MappedSignals.Add(mappedSignal);
            }
            if (eventTriggeredFrame == null)
                return;
            FrameInfo eventFrame;
            if (!m_FramesByName.TryGetValue(eventTriggeredFrame.Text, out eventFrame))
            {
                eventFrame = new FrameInfo();
                eventFrame.m_Name = eventTriggeredFrame.Text;
                eventFrame.m_Kind = FrameKind.EventTriggered;
                AddFrame(eventFrame, eventTriggeredFrame, m_EventTriggeredFrames);
            }
            eventFrame.m_AssociatedFrameNames.Add(name);
        }

        // <signal> { size = <n> ; init_value = <value> ; offset = <n> ; [<encoding> ;] }: the signal, which the node
        // publishes or subscribes, and its place in the frame (null: the signal is defined twice).
        private MappedSignalInfo ParseNodeSignal(NodeInfo node, bool publish)
        {
            Token name = Peek();
            SignalInfo signal = new SignalInfo();
            signal.m_Name = ExpectIdentifier("the signal name");
            MappedSignalInfo mappedSignal = new MappedSignalInfo();
            mappedSignal.m_Signal = signal;
            Token encoding = null;
            ParseBlock(() =>
            {
                Token property = Peek();
                ExpectIdentifier("size, init_value, offset or an encoding");
                if (!SkipSymbol("="))
                    encoding = property;
                else if (property.Text == "size")
                    signal.m_Size = ExpectUnsigned("the signal size");
                else if (property.Text == "init_value")
                    ParseInitValue(signal);
                else if (property.Text == "offset")
                    mappedSignal.m_Offset = ExpectUnsigned("the signal offset");
                else
                {
                    SkipToSemicolon();
                    return;
                }
                ExpectSymbol(";", "at the end of " + property.Text);
            });
            if (m_SignalsByName.ContainsKey(signal.m_Name))
            {
                AddError(name.Line, "signal " + signal.m_Name + " is defined twice");
                return null;
            }
            (publish ? signal.m_Publishers : signal.m_Subscribers).Add(node);
            m_Signals.Add(signal);
            m_SignalsByName[signal.m_Name] = signal;
            if (encoding != null)
                m_SignalRepresentations.Add(new KeyValuePair<Token, List<Token>>(encoding, new List<Token> { name }));
            return mappedSignal;
        }

        // The node's capabilities, behind the records that the LDF reader wrote.
        private void WriteCapabilities(NcfNodeInfo node)
        {
            LINSlaveNode* slave = (LINSlaveNode*)Module1.GetRecord(node.m_pBuilder);
            slave->diagClass = node.m_DiagnosticClass;
            slave->maxMessageLength = node.m_MaxMessageLength;
            slave->sendsWakeup = node.m_SendsWakeup ? 1 : 0;
            if (node.m_FreeText != null)
                slave->m_LINNode.Comment = Module1.CreatePoolString(m_pFactory, node.m_FreeText);
            foreach (KeyValuePair<uint, uint> bitrate in node.m_Bitrates)
            {
                RecordBuilder* builder = Module1.CreateRecordBuilder(m_pFactory, (uint)sizeof(NCFBitrate), 55);
                NCFBitrate* record = (NCFBitrate*)Module1.GetRecord(builder);
                record->Min = bitrate.Key;
                record->Max = bitrate.Value;
                Module1.AddToRecordList(node.m_pBuilder, &((LINSlaveNode*)Module1.GetRecord(node.m_pBuilder))->Bitrates, Module1.GetRecordHandle(builder));
            }
            foreach (uint sid in node.m_SIDs)
            {
                RecordBuilder* builder = Module1.CreateRecordBuilder(m_pFactory, (uint)sizeof(NCFSID), 56);
                ((NCFSID*)Module1.GetRecord(builder))->SID = (int)sid;
                Module1.AddToRecordList(node.m_pBuilder, &((LINSlaveNode*)Module1.GetRecord(node.m_pBuilder))->SIDs, Module1.GetRecordHandle(builder));
            }
            foreach (KeyValuePair<uint, uint> nad in node.m_NADs)
            {
                RecordBuilder* builder = Module1.CreateRecordBuilder(m_pFactory, (uint)sizeof(NCFNAD), 57);
                NCFNAD* record = (NCFNAD*)Module1.GetRecord(builder);
                record->Min = nad.Key;
                record->Max = nad.Value;
                Module1.AddToRecordList(node.m_pBuilder, &((LINSlaveNode*)Module1.GetRecord(node.m_pBuilder))->NADs, Module1.GetRecordHandle(builder));
            }
        }
    }
}
