using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using DataManagement;
using InternalStorage;
using InternalStorage.CAN;

namespace FileReaders.DBC
{
    //**************************************************************************
    // The reader of CAN DBC files (the product's own, after the public DBC format). It writes the records of one CAN
    // network into the object pool of a VBusinessObjectFactory: CANBus, CANNode, CANFrame, Signal, MappedSignal and the
    // NodeTxFrameOrPDU / NodeRxSignal relations (InternalStorage.CAN.cs), and links the network to the database record.
    //
    // Sections read: VERSION, NS_, BS_, BU_, BO_ with its SG_ lines, BO_TX_BU_, SIG_VALTYPE_. The sections of issue 6 (CM_,
    // BA_DEF_, BA_DEF_DEF_, BA_, VAL_TABLE_, VAL_, EV_, SIG_GROUP_, SG_MUL_VAL_, the multiplexor indicators of SG_) plug
    // into ParseStatement; until then they are skipped like any unknown section (up to its ';').
    // Errors (with the line) go to the parse error list; a statement with a syntax error is skipped, reading goes on.
    //**************************************************************************
    internal unsafe class DBCReader
    {
        // The DBC name of "no node" (transmitter or receiver).
        private const string NoNodeName = "Vector__XXX";

        // The DBC pseudo frame that holds the signals of no frame.
        private const string IndependentSignalsFrameName = "VECTOR__INDEPENDENT_SIG_MSG";

        // The keywords that start a statement at the beginning of a line (reading resumes at them after an error).
        private static readonly HashSet<string> s_Keywords = new HashSet<string>
        {
            "VERSION", "NS_", "NS_DESC_", "BS_", "BU_", "BO_", "SG_", "BO_TX_BU_", "SIG_VALTYPE_", "CM_", "BA_DEF_", "BA_DEF_DEF_",
            "BA_", "VAL_TABLE_", "VAL_", "EV_", "ENVVAR_DATA_", "EV_DATA_", "SGTYPE_", "SGTYPE_VAL_", "SIG_TYPE_REF_",
            "SIGTYPE_VALTYPE_", "SIG_GROUP_", "SG_MUL_VAL_", "BA_DEF_SGTYPE_", "BA_SGTYPE_", "BA_DEF_REL_", "BA_REL_",
            "BA_DEF_DEF_REL_", "BU_SG_REL_", "BU_EV_REL_", "BU_BO_REL_", "CAT_DEF_", "CAT_", "FILTER"
        };

        #region Entry points

        // Reads a DBC file (OpenDatabase). The network is named after the file.
        internal static bool ReadFile(string dbFile, VBusinessObjectFactory* factory, DatabaseOpenInfos_InterfaceLevel* openInfos, RecordBuilder* database, IParseErrorManager* parseErrors)
        {
            byte[] bytes;
            try
            {
                bytes = File.ReadAllBytes(dbFile);
            }
            catch (IOException e)
            {
                Module1.AddParseError(parseErrors, 0, "The file can't be read: " + e.Message);
                return false;
            }
            catch (UnauthorizedAccessException e)
            {
                Module1.AddParseError(parseErrors, 0, "The file can't be read: " + e.Message);
                return false;
            }
            // Each char one byte of the file (a UTF-8 byte order mark left out).
            int start = bytes.Length >= 3 && bytes[0] == 0xEF && bytes[1] == 0xBB && bytes[2] == 0xBF ? 3 : 0;
            string text = Module1.s_FileBytesEncoding.GetString(bytes, start, bytes.Length - start);
            // The network's name: the file's name, its bytes as in the open infos' path (the database's encoding).
            int path = openInfos->m_PoolLevel.m_strDatabaseFile;
            string pathBytes = new string((sbyte*)path, 0, ((ATL.CStringData*)(path - 16))->nDataLength, Module1.s_FileBytesEncoding);
            return ReadText(text, Path.GetFileNameWithoutExtension(pathBytes), factory, database, parseErrors);
        }

        // Reads DBC text: the bytes of the text as chars (Latin-1: Module1.s_FileBytesEncoding.GetString(bytes)), the
        // network name likewise. Returns false if errors were found.
        internal static bool ReadText(string text, string networkName, VBusinessObjectFactory* factory, RecordBuilder* database, IParseErrorManager* parseErrors)
        {
            DBCReader reader = new DBCReader(text, factory, database, parseErrors);
            reader.Read(networkName);
            return reader.m_ErrorCount == 0;
        }

        #endregion
        #region Reader state

        private class NodeInfo
        {
            internal RecordBuilder* m_pBuilder;
            internal uint m_Handle;
            internal string m_Name;
        }

        private class FrameInfo
        {
            internal RecordBuilder* m_pBuilder;
            internal uint m_Handle;
            internal string m_Name;
            internal uint m_ID;
            // The BO_ transmitter, then those of BO_TX_BU_.
            internal List<NodeInfo> m_Transmitters = new List<NodeInfo>();
            internal List<SignalInfo> m_Signals = new List<SignalInfo>();
            internal Dictionary<string, SignalInfo> m_SignalsByName = new Dictionary<string, SignalInfo>();
        }

        private class SignalInfo
        {
            internal RecordBuilder* m_pSignalBuilder;
            internal RecordBuilder* m_pMappedSignalBuilder;
            internal uint m_SignalHandle;
            internal uint m_MappedSignalHandle;
            internal string m_Name;
            internal FrameInfo m_Frame;
            internal List<NodeInfo> m_Receivers = new List<NodeInfo>();
            // The multiplexor indicator of SG_ ("M", "m<value>", "m<value>M"; null: none) for issue 6.
            internal string m_MultiplexorIndicator;
        }

        private VBusinessObjectFactory* m_pFactory;
        private RecordBuilder* m_pDatabase;
        private RecordBuilder* m_pNetwork;
        private IParseErrorManager* m_pParseErrors;
        private int m_ErrorCount;

        private List<Token> m_Tokens;
        private int m_Position;
        // The statement being read is one line (BO_, SG_): its tokens must not go on in the next line.
        private bool m_bLineBound;

        private List<NodeInfo> m_Nodes = new List<NodeInfo>();
        private Dictionary<string, NodeInfo> m_NodesByName = new Dictionary<string, NodeInfo>();
        private List<FrameInfo> m_Frames = new List<FrameInfo>();
        private Dictionary<uint, FrameInfo> m_FramesByID = new Dictionary<uint, FrameInfo>();
        private List<SignalInfo> m_Signals = new List<SignalInfo>();
        // The frame whose SG_ lines follow (the last BO_).
        private FrameInfo m_CurrentFrame;

        private DBCReader(string text, VBusinessObjectFactory* factory, RecordBuilder* database, IParseErrorManager* parseErrors)
        {
            m_pFactory = factory;
            m_pDatabase = database;
            m_pParseErrors = parseErrors;
            m_Tokens = Tokenize(text);
            m_Position = 0;
        }

        #endregion
        #region Statements

        private void Read(string networkName)
        {
            CreateNetwork(networkName);
            while (Peek().Type != TokenType.End)
            {
                Token keyword = Next();
                m_bLineBound = false;
                try
                {
                    if (keyword.Type != TokenType.Identifier)
                        throw new DBCSyntaxException(keyword.Line, "unexpected " + Describe(keyword) + " at the start of a statement");
                    ParseStatement(keyword);
                }
                catch (DBCSyntaxException e)
                {
                    AddError(e.Line, e.Message);
                    SkipStatement();
                }
            }
            Finish();
        }

        private void ParseStatement(Token keyword)
        {
            if (keyword.Text != "BO_" && keyword.Text != "SG_")
                m_CurrentFrame = null;
            switch (keyword.Text)
            {
                case "VERSION":
                    ParseVersion();
                    break;
                case "NS_":
                    ParseNewSymbols(keyword);
                    break;
                case "BS_":
                    ParseBitTiming(keyword);
                    break;
                case "BU_":
                    ParseNodes(keyword);
                    break;
                case "BO_":
                    ParseFrame(keyword);
                    break;
                case "SG_":
                    ParseSignal(keyword);
                    break;
                case "BO_TX_BU_":
                    ParseFrameTransmitters();
                    break;
                case "SIG_VALTYPE_":
                    ParseSignalValueType();
                    break;
                // issue 6: CM_, BA_DEF_, BA_DEF_DEF_, BA_, VAL_TABLE_, VAL_, EV_, SIG_GROUP_, SG_MUL_VAL_ go here (and the
                // multiplexor indicators kept in SignalInfo.m_MultiplexorIndicator are evaluated in Finish).
                default:
                    SkipStatement();
                    break;
            }
        }

        // VERSION "<version>"
        private void ParseVersion()
        {
            string version = ExpectString("the version string");
            ((Database*)Module1.GetRecord(m_pDatabase))->Version = Module1.CreatePoolString(m_pFactory, version);
        }

        // NS_ : <new symbols, one per indented line>
        private void ParseNewSymbols(Token keyword)
        {
            ExpectSymbol(":", "after NS_");
            while (Peek().Type == TokenType.Identifier && (Peek().Line == keyword.Line || Peek().LineIndented))
                Next();
        }

        // BS_ : [<baudrate> : <BTR1> , <BTR2>]
        private void ParseBitTiming(Token keyword)
        {
            ExpectSymbol(":", "after BS_");
            if (Peek().Type == TokenType.Number && Peek().Line == keyword.Line)
            {
                ExpectUnsigned("the baudrate");
                ExpectSymbol(":", "after the baudrate");
                ExpectUnsigned("BTR1");
                ExpectSymbol(",", "after BTR1");
                ExpectUnsigned("BTR2");
            }
        }

        // BU_ : <node names>
        private void ParseNodes(Token keyword)
        {
            ExpectSymbol(":", "after BU_");
            while (Peek().Type == TokenType.Identifier && (Peek().Line == keyword.Line || Peek().LineIndented))
            {
                Token name = Next();
                if (m_NodesByName.ContainsKey(name.Text))
                {
                    AddError(name.Line, "node " + name.Text + " is defined twice");
                    continue;
                }
                CreateNode(name.Text);
            }
        }

        // BO_ <id> <name> : <size> <transmitter>
        private void ParseFrame(Token keyword)
        {
            m_bLineBound = true;
            m_CurrentFrame = null;
            uint id = ExpectUnsigned("the message id");
            string name = ExpectIdentifier("the message name");
            ExpectSymbol(":", "after the message name");
            uint size = ExpectUnsigned("the message size");
            Token transmitter = Peek();
            string transmitterName = ExpectIdentifier("the transmitter");
            if (m_FramesByID.ContainsKey(id))
                AddError(keyword.Line, "message id " + id + " is defined twice");
            FrameInfo frame = CreateFrame(id, name, size);
            NodeInfo node = FindNode(transmitterName, transmitter.Line);
            if (node != null)
                frame.m_Transmitters.Add(node);
            m_CurrentFrame = frame;
        }

        // SG_ <name> [<multiplexor indicator>] : <start bit>|<length>@<byte order><sign> (<factor>,<offset>) [<min>|<max>] "<unit>" <receivers>
        private void ParseSignal(Token keyword)
        {
            m_bLineBound = true;
            FrameInfo frame = m_CurrentFrame;
            if (frame == null)
                throw new DBCSyntaxException(keyword.Line, "SG_ outside of a message (BO_)");
            string name = ExpectIdentifier("the signal name");
            string multiplexorIndicator = null;
            if (Peek().Type == TokenType.Identifier && !Peek().FirstOnLine)
                multiplexorIndicator = Next().Text;
            ExpectSymbol(":", "after the signal name");
            uint startbit = ExpectUnsigned("the start bit");
            ExpectSymbol("|", "after the start bit");
            uint bitcount = ExpectUnsigned("the signal length");
            ExpectSymbol("@", "after the signal length");
            Token byteOrder = Peek();
            uint byteOrderValue = ExpectUnsigned("the byte order (0 or 1)");
            if (byteOrderValue > 1u)
                throw new DBCSyntaxException(byteOrder.Line, "expected the byte order (0 or 1), found " + Describe(byteOrder));
            Token sign = Peek();
            if (sign.Type != TokenType.Symbol || (sign.Text != "+" && sign.Text != "-") || sign.FirstOnLine)
                throw CreateSyntaxError("expected the value type (+ or -)");
            Next();
            ExpectSymbol("(", "before the factor");
            double factor = ExpectDouble("the factor");
            ExpectSymbol(",", "after the factor");
            double offset = ExpectDouble("the offset");
            ExpectSymbol(")", "after the offset");
            ExpectSymbol("[", "before the minimum");
            double min = ExpectDouble("the minimum");
            ExpectSymbol("|", "after the minimum");
            double max = ExpectDouble("the maximum");
            ExpectSymbol("]", "after the maximum");
            string unit = ExpectString("the unit");
            List<Token> receivers = new List<Token>();
            receivers.Add(Peek());
            ExpectIdentifier("the receiver");
            while (!Peek().FirstOnLine && (Peek().Text == "," || Peek().Type == TokenType.Identifier))
            {
                if (Peek().Text == ",")
                    Next();
                receivers.Add(Peek());
                ExpectIdentifier("the receiver");
            }

            if (frame.m_SignalsByName.ContainsKey(name))
                AddError(keyword.Line, "signal " + name + " is defined twice in message " + frame.m_Name);
            SignalInfo signal = CreateSignal(frame, name, startbit, bitcount, byteOrderValue == 0u, sign.Text == "-", factor, offset, min, max, unit);
            signal.m_MultiplexorIndicator = multiplexorIndicator;
            foreach (Token receiver in receivers)
            {
                NodeInfo node = FindNode(receiver.Text, receiver.Line);
                if (node != null && !signal.m_Receivers.Contains(node))
                    signal.m_Receivers.Add(node);
            }
        }

        // BO_TX_BU_ <id> : <node> {, <node>} ;
        private void ParseFrameTransmitters()
        {
            Token idToken = Peek();
            uint id = ExpectUnsigned("the message id");
            ExpectSymbol(":", "after the message id");
            List<Token> transmitters = new List<Token>();
            transmitters.Add(Peek());
            ExpectIdentifier("the transmitter");
            while (Peek().Text == ",")
            {
                Next();
                transmitters.Add(Peek());
                ExpectIdentifier("the transmitter");
            }
            ExpectSymbol(";", "at the end of BO_TX_BU_");
            FrameInfo frame = FindFrame(id, idToken.Line);
            if (frame == null)
                return;
            foreach (Token transmitter in transmitters)
            {
                NodeInfo node = FindNode(transmitter.Text, transmitter.Line);
                if (node != null && !frame.m_Transmitters.Contains(node))
                    frame.m_Transmitters.Add(node);
            }
        }

        // SIG_VALTYPE_ <id> <signal> : <0 integer, 1 float, 2 double> ;
        private void ParseSignalValueType()
        {
            Token idToken = Peek();
            uint id = ExpectUnsigned("the message id");
            string signalName = ExpectIdentifier("the signal name");
            ExpectSymbol(":", "after the signal name");
            Token typeToken = Peek();
            uint valueType = ExpectUnsigned("the value type (0, 1 or 2)");
            ExpectSymbol(";", "at the end of SIG_VALTYPE_");
            if (valueType > 2u)
                throw new DBCSyntaxException(typeToken.Line, "expected the value type (0, 1 or 2), found " + Describe(typeToken));
            FrameInfo frame = FindFrame(id, idToken.Line);
            if (frame == null)
                return;
            SignalInfo signal;
            if (!frame.m_SignalsByName.TryGetValue(signalName, out signal))
            {
                AddError(idToken.Line, "message " + frame.m_Name + " has no signal " + signalName);
                return;
            }
            ((Signal*)Module1.GetRecord(signal.m_pSignalBuilder))->ValueType = (Vector.COMdbLib.SignalValueType)valueType;
        }

        // Skips the rest of a statement: up to its ';', or to the next line that starts a statement (a keyword; after a
        // one-line statement any next line).
        private void SkipStatement()
        {
            while (Peek().Type != TokenType.End)
            {
                Token token = Peek();
                if (token.FirstOnLine && (m_bLineBound || (token.Type == TokenType.Identifier && s_Keywords.Contains(token.Text))))
                    return;
                Next();
                if (token.Type == TokenType.Symbol && token.Text == ";")
                    return;
            }
        }

        #endregion
        #region Records

        private void CreateNetwork(string networkName)
        {
            m_pNetwork = Module1.CreateRecordBuilder(m_pFactory, (uint)sizeof(CANBus), 16);
            CANBus* network = (CANBus*)Module1.GetRecord(m_pNetwork);
            network->Name = Module1.CreatePoolString(m_pFactory, networkName);
            network->LongName = network->Name;
            network->Database.handle = Module1.GetRecordHandle(m_pDatabase);
            ((Database*)Module1.GetRecord(m_pDatabase))->DBNetwork.handle = Module1.GetRecordHandle(m_pNetwork);
        }

        private NodeInfo CreateNode(string name)
        {
            NodeInfo node = new NodeInfo();
            node.m_pBuilder = Module1.CreateRecordBuilder(m_pFactory, (uint)sizeof(CANNode), 18);
            node.m_Handle = Module1.GetRecordHandle(node.m_pBuilder);
            node.m_Name = name;
            CANNode* record = (CANNode*)Module1.GetRecord(node.m_pBuilder);
            record->Name = Module1.CreatePoolString(m_pFactory, name);
            record->LongName = record->Name;
            record->DBNetwork.handle = Module1.GetRecordHandle(m_pNetwork);
            m_Nodes.Add(node);
            m_NodesByName[name] = node;
            return node;
        }

        private FrameInfo CreateFrame(uint id, string name, uint size)
        {
            FrameInfo frame = new FrameInfo();
            frame.m_pBuilder = Module1.CreateRecordBuilder(m_pFactory, (uint)sizeof(CANFrame), 17);
            frame.m_Handle = Module1.GetRecordHandle(frame.m_pBuilder);
            frame.m_Name = name;
            frame.m_ID = id;
            CANFrame* record = (CANFrame*)Module1.GetRecord(frame.m_pBuilder);
            record->Name = Module1.CreatePoolString(m_pFactory, name);
            record->LongName = record->Name;
            record->ID = id;
            record->DBNetwork.handle = Module1.GetRecordHandle(m_pNetwork);
            record->Bytecount = size;
            record->DLC = GetDLC(size);
            record->IsHelperMessageVectorIndependentSigMsg = (byte)(name == IndependentSignalsFrameName ? 1 : 0);
            m_Frames.Add(frame);
            if (!m_FramesByID.ContainsKey(id))
                m_FramesByID[id] = frame;
            return frame;
        }

        // A signal of a frame: its Signal record and its MappedSignal record (in DBC a signal lies in one frame).
        private SignalInfo CreateSignal(FrameInfo frame, string name, uint startbit, uint bitcount, bool isMotorola, bool isSigned, double factor, double offset, double min, double max, string unit)
        {
            SignalInfo signal = new SignalInfo();
            signal.m_Name = name;
            signal.m_Frame = frame;
            signal.m_pSignalBuilder = Module1.CreateRecordBuilder(m_pFactory, (uint)sizeof(Signal), 0);
            signal.m_SignalHandle = Module1.GetRecordHandle(signal.m_pSignalBuilder);
            Signal* signalRecord = (Signal*)Module1.GetRecord(signal.m_pSignalBuilder);
            signalRecord->Name = Module1.CreatePoolString(m_pFactory, name);
            signalRecord->LongName = signalRecord->Name;
            signalRecord->DBNetwork.handle = Module1.GetRecordHandle(m_pNetwork);
            signalRecord->Bitcount = bitcount;
            signalRecord->ValueType = Vector.COMdbLib.SignalValueType.kSigvalInteger;
            signalRecord->IsSigned = (byte)(isSigned ? 1 : 0);
            signalRecord->Min = min;
            signalRecord->Max = max;
            signalRecord->Factor = factor;
            signalRecord->Offset = offset;
            signalRecord->Unit = Module1.CreatePoolString(m_pFactory, unit);

            signal.m_pMappedSignalBuilder = Module1.CreateRecordBuilder(m_pFactory, (uint)sizeof(MappedSignal), 1);
            signal.m_MappedSignalHandle = Module1.GetRecordHandle(signal.m_pMappedSignalBuilder);
            MappedSignal* mappedSignalRecord = (MappedSignal*)Module1.GetRecord(signal.m_pMappedSignalBuilder);
            mappedSignalRecord->Startbit = startbit;
            mappedSignalRecord->IsMotorola = (byte)(isMotorola ? 1 : 0);
            mappedSignalRecord->Signal.handle = signal.m_SignalHandle;
            mappedSignalRecord->FrameOrPDU.handle = frame.m_Handle;

            Module1.AddToRecordList(frame.m_pBuilder, &((CANFrame*)Module1.GetRecord(frame.m_pBuilder))->MappedSignals, signal.m_MappedSignalHandle);
            frame.m_Signals.Add(signal);
            if (!frame.m_SignalsByName.ContainsKey(name))
                frame.m_SignalsByName[name] = signal;
            m_Signals.Add(signal);
            return signal;
        }

        // The relations, once all statements are read. Each pass appends to one list per record, so that a list's entries
        // stay together in its record's buffer.
        private void Finish()
        {
            // Who sends what: NodeTxFrameOrPDU records (frame +44, node +28), then frame +64 / node +60.
            foreach (FrameInfo frame in m_Frames)
                foreach (NodeInfo node in frame.m_Transmitters)
                    Module1.CreateTxFrameOrPdu(m_pFactory, (FlexRayNodeStorage*)node.m_pBuilder, (FrameBuilder*)frame.m_pBuilder);
            foreach (FrameInfo frame in m_Frames)
                foreach (NodeInfo node in frame.m_Transmitters)
                    Module1.LinkTxFrameToNode(m_pFactory, (FrameBuilder*)frame.m_pBuilder, (FlexRayNodeStorage*)node.m_pBuilder);
            // Who receives what: NodeRxSignal records (node +36, mapped signal +28).
            foreach (SignalInfo signal in m_Signals)
                foreach (NodeInfo node in signal.m_Receivers)
                    Module1.CreateRxMappedSignal(m_pFactory, (MappedSignalBuilder*)signal.m_pMappedSignalBuilder, (FlexRayNodeStorage*)node.m_pBuilder);

            Dictionary<NodeInfo, List<FrameInfo>> rxFramesOfNode = new Dictionary<NodeInfo, List<FrameInfo>>();
            foreach (FrameInfo frame in m_Frames)
            {
                List<NodeInfo> rxNodes = new List<NodeInfo>();
                foreach (SignalInfo signal in frame.m_Signals)
                    foreach (NodeInfo node in signal.m_Receivers)
                        if (!rxNodes.Contains(node))
                            rxNodes.Add(node);
                foreach (NodeInfo node in rxNodes)
                {
                    Module1.AddToRecordList(frame.m_pBuilder, &((CANFrame*)Module1.GetRecord(frame.m_pBuilder))->RxNodes, node.m_Handle);
                    if (!rxFramesOfNode.ContainsKey(node))
                        rxFramesOfNode[node] = new List<FrameInfo>();
                    rxFramesOfNode[node].Add(frame);
                }
            }
            foreach (SignalInfo signal in m_Signals)
                foreach (NodeInfo node in signal.m_Frame.m_Transmitters)
                    Module1.AddToRecordList(signal.m_pSignalBuilder, &((Signal*)Module1.GetRecord(signal.m_pSignalBuilder))->TxNodes, node.m_Handle);
            foreach (SignalInfo signal in m_Signals)
                foreach (NodeInfo node in signal.m_Receivers)
                    Module1.AddToRecordList(signal.m_pSignalBuilder, &((Signal*)Module1.GetRecord(signal.m_pSignalBuilder))->RxNodes, node.m_Handle);
            foreach (SignalInfo signal in m_Signals)
                Module1.AddToRecordList(signal.m_pSignalBuilder, &((Signal*)Module1.GetRecord(signal.m_pSignalBuilder))->MappedSignals, signal.m_MappedSignalHandle);

            foreach (NodeInfo node in m_Nodes)
            {
                List<FrameInfo> rxFrames;
                if (rxFramesOfNode.TryGetValue(node, out rxFrames))
                    foreach (FrameInfo frame in rxFrames)
                        Module1.AddToRecordList(node.m_pBuilder, &((CANNode*)Module1.GetRecord(node.m_pBuilder))->RxFrames, frame.m_Handle);
            }
            foreach (NodeInfo node in m_Nodes)
                foreach (FrameInfo frame in m_Frames)
                    if (frame.m_Transmitters.Contains(node))
                        foreach (SignalInfo signal in frame.m_Signals)
                            Module1.AddToRecordList(node.m_pBuilder, &((CANNode*)Module1.GetRecord(node.m_pBuilder))->TxSignals, signal.m_SignalHandle);
            foreach (NodeInfo node in m_Nodes)
                foreach (SignalInfo signal in m_Signals)
                    if (signal.m_Receivers.Contains(node))
                        Module1.AddToRecordList(node.m_pBuilder, &((CANNode*)Module1.GetRecord(node.m_pBuilder))->RxSignals, signal.m_SignalHandle);

            foreach (NodeInfo node in m_Nodes)
                Module1.AddToRecordList(m_pNetwork, &((CANBus*)Module1.GetRecord(m_pNetwork))->Nodes, node.m_Handle);
            foreach (FrameInfo frame in m_Frames)
                Module1.AddToRecordList(m_pNetwork, &((CANBus*)Module1.GetRecord(m_pNetwork))->Frames, frame.m_Handle);
            foreach (SignalInfo signal in m_Signals)
                Module1.AddToRecordList(m_pNetwork, &((CANBus*)Module1.GetRecord(m_pNetwork))->Signals, signal.m_SignalHandle);
            foreach (SignalInfo signal in m_Signals)
                Module1.AddToRecordList(m_pNetwork, &((CANBus*)Module1.GetRecord(m_pNetwork))->MappedSignals, signal.m_MappedSignalHandle);
        }

        // The node of a name (null for Vector__XXX; an error if BU_ has no such node).
        private NodeInfo FindNode(string name, int line)
        {
            if (name == NoNodeName)
                return null;
            NodeInfo node;
            if (!m_NodesByName.TryGetValue(name, out node))
                AddError(line, "node " + name + " is not defined in BU_");
            return node;
        }

        private FrameInfo FindFrame(uint id, int line)
        {
            FrameInfo frame;
            if (!m_FramesByID.TryGetValue(id, out frame))
                AddError(line, "message id " + id + " is not defined");
            return frame;
        }

        // The data length code of a frame of size bytes (CAN FD sizes above 8 bytes: codes 9 to 15).
        private static ushort GetDLC(uint size)
        {
            if (size <= 8u)
                return (ushort)size;
            if (size <= 12u)
                return 9;
            if (size <= 16u)
                return 10;
            if (size <= 20u)
                return 11;
            if (size <= 24u)
                return 12;
            if (size <= 32u)
                return 13;
            if (size <= 48u)
                return 14;
            return 15;
        }

        private void AddError(int line, string message)
        {
            m_ErrorCount++;
            Module1.AddParseError(m_pParseErrors, line, message);
        }

        #endregion
        #region Tokens

        private enum TokenType
        {
            End,
            Identifier,
            Number,
            String,
            Symbol
        }

        private struct Token
        {
            internal TokenType Type;
            internal string Text;
            internal int Line;
            // The token is the first of its line / its line starts with white space.
            internal bool FirstOnLine;
            internal bool LineIndented;
        }

        private class DBCSyntaxException : Exception
        {
            internal int Line;

            internal DBCSyntaxException(int line, string message) : base(message)
            {
                Line = line;
            }
        }

        private Token Peek()
        {
            return m_Tokens[m_Position];
        }

        private Token Next()
        {
            Token token = m_Tokens[m_Position];
            if (token.Type != TokenType.End)
                m_Position++;
            return token;
        }

        // The next token if it is of the type (and, in a one-line statement, on the same line); else a syntax error.
        private Token Expect(TokenType type, string what)
        {
            Token token = Peek();
            if (token.Type != type || (m_bLineBound && token.FirstOnLine))
                throw CreateSyntaxError("expected " + what);
            return Next();
        }

        private void ExpectSymbol(string symbol, string where)
        {
            if (Expect(TokenType.Symbol, "'" + symbol + "' " + where).Text != symbol)
            {
                m_Position--;
                throw CreateSyntaxError("expected '" + symbol + "' " + where);
            }
        }

        // "<expected>, found <the next token>" at the next token's line (at the end of a line or of the file: at the line
        // of the token before).
        private DBCSyntaxException CreateSyntaxError(string expected)
        {
            Token token = Peek();
            int line = token.Line;
            if ((token.Type == TokenType.End || (m_bLineBound && token.FirstOnLine)) && m_Position > 0)
                line = m_Tokens[m_Position - 1].Line;
            return new DBCSyntaxException(line, expected + ", found " + Describe(token));
        }

        private string ExpectIdentifier(string what)
        {
            return Expect(TokenType.Identifier, what).Text;
        }

        private string ExpectString(string what)
        {
            return Expect(TokenType.String, what).Text;
        }

        private uint ExpectUnsigned(string what)
        {
            Token token = Expect(TokenType.Number, what);
            uint value;
            if (!uint.TryParse(token.Text, NumberStyles.None, CultureInfo.InvariantCulture, out value))
                throw new DBCSyntaxException(token.Line, "expected " + what + " (an unsigned integer), found " + Describe(token));
            return value;
        }

        private double ExpectDouble(string what)
        {
            Token token = Expect(TokenType.Number, what);
            double value;
            if (!double.TryParse(token.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                throw new DBCSyntaxException(token.Line, "expected " + what + " (a number), found " + Describe(token));
            return value;
        }

        private string Describe(Token token)
        {
            if (token.Type == TokenType.End)
                return "the end of the file";
            if (m_bLineBound && token.FirstOnLine)
                return "the end of the line";
            if (token.Type == TokenType.String)
                return "\"" + token.Text + "\"";
            return "'" + token.Text + "'";
        }

        // Identifiers (letters, digits, '_'), numbers (sign, digits, fraction, exponent), "strings" (\" and \\ inside),
        // and every other char as a symbol; the list ends with an End token.
        private List<Token> Tokenize(string text)
        {
            List<Token> tokens = new List<Token>();
            int line = 1;
            bool atLineStart = true;
            bool lineIndented = false;
            int i = 0;
            while (i < text.Length)
            {
                char c = text[i];
                if (c == '\n')
                {
                    line++;
                    atLineStart = true;
                    lineIndented = false;
                    i++;
                    continue;
                }
                if (char.IsWhiteSpace(c))
                {
                    if (atLineStart && c != '\r')
                        lineIndented = true;
                    i++;
                    continue;
                }
                Token token = new Token();
                token.Line = line;
                token.FirstOnLine = atLineStart;
                token.LineIndented = lineIndented;
                atLineStart = false;
                int start = i;
                if (IsIdentifierStart(c))
                {
                    while (i < text.Length && IsIdentifierPart(text[i]))
                        i++;
                    token.Type = TokenType.Identifier;
                    token.Text = text.Substring(start, i - start);
                }
                else if (IsNumberStart(text, i))
                {
                    if (c == '+' || c == '-')
                        i++;
                    while (i < text.Length && char.IsDigit(text[i]))
                        i++;
                    if (i < text.Length && text[i] == '.')
                    {
                        i++;
                        while (i < text.Length && char.IsDigit(text[i]))
                            i++;
                    }
                    if (i + 1 < text.Length && (text[i] == 'e' || text[i] == 'E')
                        && (char.IsDigit(text[i + 1]) || ((text[i + 1] == '+' || text[i + 1] == '-') && i + 2 < text.Length && char.IsDigit(text[i + 2]))))
                    {
                        i += 2;
                        while (i < text.Length && char.IsDigit(text[i]))
                            i++;
                    }
                    token.Type = TokenType.Number;
                    token.Text = text.Substring(start, i - start);
                }
                else if (c == '"')
                {
                    System.Text.StringBuilder value = new System.Text.StringBuilder();
                    i++;
                    while (i < text.Length && text[i] != '"')
                    {
                        if (text[i] == '\\' && i + 1 < text.Length && (text[i + 1] == '"' || text[i + 1] == '\\'))
                            i++;
                        if (text[i] == '\n')
                            line++;
                        value.Append(text[i]);
                        i++;
                    }
                    if (i >= text.Length)
                        AddError(token.Line, "the string that starts here has no closing '\"'");
                    i++;
                    token.Type = TokenType.String;
                    token.Text = value.ToString();
                }
                else
                {
                    i++;
                    token.Type = TokenType.Symbol;
                    token.Text = c.ToString();
                }
                tokens.Add(token);
            }
            Token end = new Token();
            end.Type = TokenType.End;
            end.Text = string.Empty;
            end.Line = line;
            end.FirstOnLine = true;
            tokens.Add(end);
            return tokens;
        }

        private static bool IsIdentifierStart(char c)
        {
            return (c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z') || c == '_';
        }

        private static bool IsIdentifierPart(char c)
        {
            return IsIdentifierStart(c) || (c >= '0' && c <= '9');
        }

        private static bool IsNumberStart(string text, int i)
        {
            char c = text[i];
            if (char.IsDigit(c))
                return true;
            if (c == '.')
                return i + 1 < text.Length && char.IsDigit(text[i + 1]);
            if (c == '+' || c == '-')
                return i + 1 < text.Length && (char.IsDigit(text[i + 1]) || (text[i + 1] == '.' && i + 2 < text.Length && char.IsDigit(text[i + 2])));
            return false;
        }

        #endregion
    }
}
