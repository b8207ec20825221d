/*
 * Parses DBC text statement by statement into pool records. For each node, frame, signal, env var
 * and attribute definition it keeps an Info object holding the record builder, its handle and any
 * pending relations. Read creates the CANBus record first, since every node, frame, signal and
 * group points at it, then dispatches statements through ParseStatement and calls Finish last to
 * append the gathered cross-record lists. m_CurrentFrame ties SG_ lines to the last BO_, and
 * m_bLineBound tells SkipStatement whether a failed statement ends at the next line. A failed
 * lookup is reported and returns null, so its statement is consumed and dropped.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using DataManagement;
using InternalStorage;
using InternalStorage.CAN;
using InternalStorage.Common;
using Vector.COMdbLib;

namespace FileReaders.DBC
{
    //**************************************************************************
    // The reader of CAN DBC files (the product's own, after the public DBC format). It writes the records of one CAN
    // network into the object pool of a VBusinessObjectFactory: CANBus, CANNode, CANFrame, Signal, MappedSignal and the
    // NodeTxFrameOrPDU / NodeRxSignal relations (InternalStorage.CAN.cs), and links the network to the database record.
    //
    // Sections read: VERSION, NS_, BS_, BU_, BO_ with its SG_ lines (and their multiplexor indicators), BO_TX_BU_,
    // SIG_VALTYPE_, CM_, BA_DEF_, BA_DEF_REL_, BA_DEF_DEF_, BA_DEF_DEF_REL_, BA_, BA_REL_, VAL_TABLE_, VAL_, EV_,
    // ENVVAR_DATA_, SIG_GROUP_, SG_MUL_VAL_; the others are skipped (up to their ';'). Besides the records above: the
    // attribute definitions and values, textual encodings (value tables, VAL_, enum values), the signals' linear
    // encodings, env vars and their nodes (InternalStorage.Common.cs), signal groups and multiplexor value ranges.
    // Errors (with the line) go to the parse error list; a statement with a syntax error is skipped, reading goes on.
    //**************************************************************************
    internal unsafe class DBCReader : TextFileReaderBase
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
            // Each call builds a fresh reader, so nodes, frames and attribute definitions never
            // carry over from an earlier file; the three-argument ReadFile receives that reader
            // together with the open infos.
            return ReadFile(dbFile, openInfos, new DBCReader(factory, database, parseErrors));
        }

        // Reads DBC text: the bytes of the text as chars (Latin-1: Module1.s_FileBytesEncoding.GetString(bytes)), the
        // network name likewise. Returns false if syntax errors were found.
        internal static bool ReadText(string text, string networkName, VBusinessObjectFactory* factory, RecordBuilder* database, IParseErrorManager* parseErrors)
        {
            // Builds a new reader per call, as ReadFile does; if the text sets the DBName network
            // attribute, Finish renames the network to that value.
            return new DBCReader(factory, database, parseErrors).ReadText(text, networkName);
        }

        #endregion
        #region Reader state

        /// <summary>
        /// Parse-time state of one BU_ node. Its record stays reachable through m_pBuilder, and
        /// other records refer to it by m_Handle.
        /// </summary>
        private class NodeInfo
        {
            internal RecordBuilder* m_pBuilder;
            internal uint m_Handle;
            internal string m_Name;
            /// <summary>
            /// Handles of the AttributeValue records of BA_ BU_ statements; they are appended to
            /// the CANNode only in FinishAttributes.
            /// </summary>
            internal List<uint> m_AttributeValues = new List<uint>();
            // The BA_REL_ values of the node's relation to a frame (BU_BO_REL_), signal (BU_SG_REL_) or env var (BU_EV_REL_).
            internal Dictionary<object, List<uint>> m_RelationAttributeValues = new Dictionary<object, List<uint>>();
        }

        /// <summary>
        /// Parse-time state of one BO_ frame; its transmitters and its signals' receivers become
        /// relation records only in Finish.
        /// </summary>
        private class FrameInfo
        {
            internal RecordBuilder* m_pBuilder;
            internal uint m_Handle;
            internal string m_Name;
            // The BO_ transmitter, then those of BO_TX_BU_.
            internal List<NodeInfo> m_Transmitters = new List<NodeInfo>();
            /// <summary>
            /// All signals of the frame in SG_ order, repeated names included; Finish and
            /// FinishMultiplexing walk this list.
            /// </summary>
            internal List<SignalInfo> m_Signals = new List<SignalInfo>();
            /// <summary>
            /// Name lookup for SIG_VALTYPE_, CM_, BA_, VAL_, SIG_GROUP_ and SG_MUL_VAL_; when a
            /// name repeats, it holds the first signal.
            /// </summary>
            internal Dictionary<string, SignalInfo> m_SignalsByName = new Dictionary<string, SignalInfo>();
            internal List<uint> m_AttributeValues = new List<uint>();
        }

        /// <summary>
        /// Parse-time state of one SG_ signal with two builders. Comments, attributes, value
        /// descriptions and TxNodes go to the Signal record, while start bit, byte order,
        /// multiplexing and the NodeRxSignal relations go to the MappedSignal record.
        /// </summary>
        private class SignalInfo
        {
            internal RecordBuilder* m_pSignalBuilder;
            internal RecordBuilder* m_pMappedSignalBuilder;
            internal uint m_SignalHandle;
            internal uint m_MappedSignalHandle;
            internal string m_Name;
            /// <summary>
            /// Back link used by SG_MUL_VAL_ to find the multiplexor in the same frame, and by
            /// Finish to take the frame's transmitters as the signal's TxNodes.
            /// </summary>
            internal FrameInfo m_Frame;
            internal List<NodeInfo> m_Receivers = new List<NodeInfo>();
            // The multiplexor indicator of SG_ ("M", "m<value>", "m<value>M"; null: none), its value and the SG_ line.
            internal string m_MultiplexorIndicator;
            /// <summary>
            /// Parsed from m_MultiplexorIndicator; it stays 0 when the indicator is M or missing.
            /// </summary>
            internal uint m_MultiplexorValue;
            internal int m_Line;
            // SG_MUL_VAL_: the multiplexor and the ranges of its values that select the signal.
            internal SignalInfo m_Multiplexor;
            /// <summary>
            /// Inclusive (lower, upper) pairs from SG_MUL_VAL_. When none were given,
            /// FinishMultiplexing adds the single pair (m_MultiplexorValue, m_MultiplexorValue).
            /// </summary>
            internal List<KeyValuePair<uint, uint>> m_MultiplexorValueRanges = new List<KeyValuePair<uint, uint>>();
            /// <summary>
            /// Filled on the multiplexor's side in FinishMultiplexing, then appended to its
            /// MappedSignal's MultiplexedSignals list.
            /// </summary>
            internal List<SignalInfo> m_MultiplexedSignals = new List<SignalInfo>();
            internal List<uint> m_AttributeValues = new List<uint>();
        }

        /// <summary>
        /// Parse-time state of one EV_ env var and its access nodes.
        /// </summary>
        private class EnvVarInfo
        {
            internal RecordBuilder* m_pBuilder;
            internal uint m_Handle;
            /// <summary>
            /// Parallel to m_EnvVarNodes: ParseEnvVar adds a node and its EnvVarNode record
            /// together, so both lists have the same length and order.
            /// </summary>
            internal List<NodeInfo> m_Nodes = new List<NodeInfo>();
            internal List<EnvVarNodeInfo> m_EnvVarNodes = new List<EnvVarNodeInfo>();
            internal List<uint> m_AttributeValues = new List<uint>();
        }

        /// <summary>
        /// One EnvVarNode record, the link between an env var and one of its access nodes; m_Node
        /// lets Finish find its BA_REL_ values.
        /// </summary>
        private class EnvVarNodeInfo
        {
            internal RecordBuilder* m_pBuilder;
            internal uint m_Handle;
            internal NodeInfo m_Node;
        }

        /// <summary>
        /// One BA_DEF_ or BA_DEF_REL_ definition. Its object and data type are kept here so that
        /// BA_, BA_REL_ and the defaults can be checked without reading the record back.
        /// </summary>
        private class AttributeDefinitionInfo
        {
            internal RecordBuilder* m_pBuilder;
            internal uint m_Handle;
            internal COMdbLibObjectType m_ObjectType;
            internal COMdbLibDataType m_DataType;
        }

        /// <summary>
        /// The CANBus builder made by CreateNetwork; it must exist before any node, frame, signal
        /// or group is created, since they store its handle.
        /// </summary>
        private RecordBuilder* m_pNetwork;

        private List<NodeInfo> m_Nodes = new List<NodeInfo>();
        /// <summary>
        /// Name index for FindNode; ParseNodes keeps it free of duplicates by rejecting a name that
        /// is already present.
        /// </summary>
        private Dictionary<string, NodeInfo> m_NodesByName = new Dictionary<string, NodeInfo>();
        private List<FrameInfo> m_Frames = new List<FrameInfo>();
        /// <summary>
        /// Holds only the first frame for each id, while m_Frames keeps every frame, including one
        /// whose id repeats.
        /// </summary>
        private Dictionary<uint, FrameInfo> m_FramesByID = new Dictionary<uint, FrameInfo>();
        /// <summary>
        /// Every signal of every frame in SG_ order; most passes of Finish iterate over it.
        /// </summary>
        private List<SignalInfo> m_Signals = new List<SignalInfo>();
        // The frame whose SG_ lines follow (the last BO_).
        private FrameInfo m_CurrentFrame;
        private List<EnvVarInfo> m_EnvVars = new List<EnvVarInfo>();
        private Dictionary<string, EnvVarInfo> m_EnvVarsByName = new Dictionary<string, EnvVarInfo>();
        private List<AttributeDefinitionInfo> m_AttributeDefinitions = new List<AttributeDefinitionInfo>();
        /// <summary>
        /// A single name index across all object types, so an attribute name can be defined only
        /// once, whatever object type it targets.
        /// </summary>
        private Dictionary<string, AttributeDefinitionInfo> m_AttributeDefinitionsByName = new Dictionary<string, AttributeDefinitionInfo>();
        private List<uint> m_NetworkAttributeValues = new List<uint>();
        /// <summary>
        /// Handles of GlobalValueTable records; Finish appends them to the Database record, not the
        /// network.
        /// </summary>
        private List<uint> m_GlobalValueTables = new List<uint>();
        /// <summary>
        /// Handles of SignalGroup records, appended to the network's SignalGroups in Finish.
        /// </summary>
        private List<uint> m_SignalGroups = new List<uint>();
        // The network's name from its DBName attribute (BA_ "DBName"), null: none.
        private string m_DBName;

        private DBCReader(VBusinessObjectFactory* factory, RecordBuilder* database, IParseErrorManager* parseErrors)
            : base(factory, database, parseErrors, false)
        {
        }

        #endregion
        #region Statements

        /// <summary>
        /// The order is required: records built while reading store m_pNetwork's handle, and Finish
        /// needs every statement read before it links relations.
        /// </summary>
        protected override void Read(string networkName)
        {
            CreateNetwork(networkName);
            ReadStatements();
            Finish();
        }

        protected override void ParseStatement(Token keyword)
        {
            // Any statement other than BO_ and SG_ ends the current frame. After BO_ 100 A: 8 N, a
            // CM_ line and then an SG_ line, that SG_ fails with "SG_ outside of a message".
            if (keyword.Text != "BO_" && keyword.Text != "SG_")
                m_CurrentFrame = null;
            // Each case consumes its whole statement. Keywords without a case, such as SGTYPE_,
            // BU_SG_REL_ or CAT_DEF_, fall to SkipStatement.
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
                case "CM_":
                    ParseComment();
                    break;
                case "BA_DEF_":
                // Both keywords share one parser, which tells them apart by keyword.Text.
                case "BA_DEF_REL_":
                    ParseAttributeDefinition(keyword);
                    break;
                case "BA_DEF_DEF_":
                case "BA_DEF_DEF_REL_":
                    ParseAttributeDefault(keyword);
                    break;
                case "BA_":
                    ParseAttributeValue();
                    break;
                case "BA_REL_":
                    ParseRelationAttributeValue();
                    break;
                case "VAL_TABLE_":
                    ParseValueTable();
                    break;
                case "VAL_":
                    ParseValueDescriptions();
                    break;
                case "EV_":
                    ParseEnvVar();
                    break;
                case "ENVVAR_DATA_":
                case "EV_DATA_":
                    ParseEnvVarData(keyword);
                    break;
                case "SIG_GROUP_":
                    ParseSignalGroup();
                    break;
                case "SG_MUL_VAL_":
                    ParseMultiplexorValueRanges();
                    break;
                default:
                    SkipStatement();
                    break;
            }
        }

        // VERSION "<version>"
        private void ParseVersion()
        {
            // The version becomes a pool string in the Database record, so with two VERSION
            // statements the last one stays.
            string version = ExpectString("the version string");
            ((Database*)Module1.GetRecord(m_pDatabase))->Version = Module1.CreatePoolString(m_pFactory, version);
        }

        // NS_ : <new symbols, one per indented line>
        private void ParseNewSymbols(Token keyword)
        {
            ExpectSymbol(":", "after NS_");
            // Symbols are consumed, not stored. The loop stops at the first identifier that lies
            // neither on the NS_ line nor on an indented line, which leaves the next statement's
            // keyword unread.
            while (Peek().Type == TokenType.Identifier && (Peek().Line == keyword.Line || Peek().LineIndented))
                Next();
        }

        // BS_ : [<baudrate> : <BTR1> , <BTR2>]
        private void ParseBitTiming(Token keyword)
        {
            ExpectSymbol(":", "after BS_");
            // Baudrate and BTR values are optional and are read only when a number follows on the
            // BS_ line itself; they are checked and then discarded.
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
            // Names may continue on indented lines. A repeated name is reported and skipped, so
            // the node keeps the record of its first occurrence.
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
            // Marks BO_ as a one-line statement, so that if it fails, SkipStatement stops at the
            // next line instead of searching for ';'.
            m_bLineBound = true;
            // Cleared before parsing, so a BO_ with a syntax error leaves no current frame, and
            // its SG_ lines are rejected rather than added to the previous frame.
            m_CurrentFrame = null;
            uint id = ExpectUnsigned("the message id");
            string name = ExpectIdentifier("the message name");
            ExpectSymbol(":", "after the message name");
            uint size = ExpectUnsigned("the message size");
            Token transmitter = Peek();
            string transmitterName = ExpectIdentifier("the transmitter");
            // A repeated id is reported, yet the frame is still created. Its SG_ lines attach to
            // it, while lookups by id keep resolving to the first frame with that id.
            if (m_FramesByID.ContainsKey(id))
                AddError(keyword.Line, "message id " + id + " is defined twice");
            FrameInfo frame = CreateFrame(id, name, size);
            // Vector__XXX yields no node and therefore no transmitter; an unknown name is reported
            // and likewise left out.
            NodeInfo node = FindNode(transmitterName, transmitter.Line);
            if (node != null)
                frame.m_Transmitters.Add(node);
            m_CurrentFrame = frame;
        }

        // SG_ <name> [<multiplexor indicator>] : <start bit>|<length>@<byte order><sign> (<factor>,<offset>) [<min>|<max>] "<unit>" <receivers>
        private void ParseSignal(Token keyword)
        {
            // SG_ is also line bound, so an error skips just this line and the frame's following
            // SG_ lines are still read, since ParseStatement leaves m_CurrentFrame alone for SG_.
            m_bLineBound = true;
            FrameInfo frame = m_CurrentFrame;
            if (frame == null)
                throw new SyntaxException(keyword.Line, "SG_ outside of a message (BO_)");
            string name = ExpectIdentifier("the signal name");
            string multiplexorIndicator = null;
            // The indicator is the identifier right after the name on the same line; the
            // FirstOnLine test keeps a name on the next line from being taken.
            if (Peek().Type == TokenType.Identifier && !Peek().FirstOnLine)
                multiplexorIndicator = Next().Text;
            uint multiplexorValue = 0;
            // M gives value 0, while m5 and m5M both give 5 because the M is trimmed before
            // parsing. m alone, or m followed by a non-digit, fails the TryParse with
            // NumberStyles.None and throws.
            if (multiplexorIndicator != null && multiplexorIndicator != "M" && !(multiplexorIndicator[0] == 'm'
                && uint.TryParse(multiplexorIndicator.Substring(1).TrimEnd('M'), NumberStyles.None, CultureInfo.InvariantCulture, out multiplexorValue)))
                throw new SyntaxException(keyword.Line, "expected the multiplexor indicator (M, m<value> or m<value>M), found '" + multiplexorIndicator + "'");
            ExpectSymbol(":", "after the signal name");
            uint startbit = ExpectUnsigned("the start bit");
            ExpectSymbol("|", "after the start bit");
            uint bitcount = ExpectUnsigned("the signal length");
            ExpectSymbol("@", "after the signal length");
            Token byteOrder = Peek();
            // Only 0 and 1 are accepted; 0 reaches CreateSignal as isMotorola true, and 1 as
            // false.
            uint byteOrderValue = ExpectUnsigned("the byte order (0 or 1)");
            if (byteOrderValue > 1u)
                throw new SyntaxException(byteOrder.Line, "expected the byte order (0 or 1), found " + Describe(byteOrder));
            Token sign = Peek();
            // The sign must follow on the same line; "-" makes the signal signed, "+" unsigned.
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
            // Receivers run to the end of the line, and commas between them are optional, so "A,B"
            // and "A B" both give two receivers.
            while (!Peek().FirstOnLine && (Peek().Text == "," || Peek().Type == TokenType.Identifier))
            {
                if (Peek().Text == ",")
                    Next();
                receivers.Add(Peek());
                ExpectIdentifier("the receiver");
            }

            // A repeated name in one frame is reported, but the signal is still created, and
            // lookups by name keep finding the first one.
            if (frame.m_SignalsByName.ContainsKey(name))
                AddError(keyword.Line, "signal " + name + " is defined twice in message " + frame.m_Name);
            SignalInfo signal = CreateSignal(frame, name, startbit, bitcount, byteOrderValue == 0u, sign.Text == "-", factor, offset, min, max, unit);
            signal.m_MultiplexorIndicator = multiplexorIndicator;
            signal.m_MultiplexorValue = multiplexorValue;
            signal.m_Line = keyword.Line;
            foreach (Token receiver in receivers)
            {
                // Vector__XXX and unknown names add no receiver, and a node listed twice is added
                // only once.
                NodeInfo node = FindNode(receiver.Text, receiver.Line);
                if (node != null && !signal.m_Receivers.Contains(node))
                    signal.m_Receivers.Add(node);
            }
        }

        // BO_TX_BU_ <id> : <node> {, <node>} ;
        private void ParseFrameTransmitters()
        {
            // The id token is kept for its line, which the error uses if no frame has that id.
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
            // The frame is looked up only after the whole statement is consumed, so an unknown id
            // is reported without leaving tokens behind; BO_TX_BU_ must follow the frame's BO_.
            FrameInfo frame = FindFrame(id, idToken.Line);
            if (frame == null)
                return;
            foreach (Token transmitter in transmitters)
            {
                NodeInfo node = FindNode(transmitter.Text, transmitter.Line);
                // Added after the BO_ transmitter. A node already present is not added again, so
                // Finish creates one NodeTxFrameOrPDU per node and frame.
                if (node != null && !frame.m_Transmitters.Contains(node))
                    frame.m_Transmitters.Add(node);
            }
        }

        // SIG_VALTYPE_ <id> <signal> [:] <0 integer, 1 float, 2 double> ; (the format description has no ':', the tools write one)
        private void ParseSignalValueType()
        {
            Token idToken = Peek();
            uint id = ExpectUnsigned("the message id");
            string signalName = ExpectIdentifier("the signal name");
            SkipSymbol(":");
            Token typeToken = Peek();
            uint valueType = ExpectUnsigned("the value type (0, 1 or 2)");
            ExpectSymbol(";", "at the end of SIG_VALTYPE_");
            // The type is checked after ';' is consumed, so an invalid value leaves the statement
            // fully read; without SIG_VALTYPE_ the integer type from CreateSignal stays.
            if (valueType > 2u)
                throw new SyntaxException(typeToken.Line, "expected the value type (0, 1 or 2), found " + Describe(typeToken));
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

        // CM_ [BU_ <node> | BO_ <id> | SG_ <id> <signal> | EV_ <env var>] "<comment>" ;
        private void ParseComment()
        {
            RecordBuilder* target;
            List<uint> attributeValues;
            // In CM_ "text" ; the next token is a string, not an identifier, so
            // ParseObjectReference takes it as the network's comment.
            COMdbLibObjectType objectType = ParseObjectReference(out target, out attributeValues);
            string comment = ExpectString("the comment");
            ExpectSymbol(";", "at the end of CM_");
            // An unknown node, frame, signal or env var has already been reported, and the comment
            // is dropped before any pool string is made.
            if (target == null)
                return;
            int text = Module1.CreatePoolString(m_pFactory, comment);
            switch (objectType)
            {
                case COMdbLibObjectType.kObjNetwork:
                    ((CANBus*)Module1.GetRecord(target))->Comment = text;
                    break;
                case COMdbLibObjectType.kObjNode:
                    ((CANNode*)Module1.GetRecord(target))->Comment = text;
                    break;
                case COMdbLibObjectType.kObjMessage:
                    ((CANFrame*)Module1.GetRecord(target))->Comment = text;
                    break;
                case COMdbLibObjectType.kObjSignal:
                    ((Signal*)Module1.GetRecord(target))->Comment = text;
                    break;
                // ParseObjectReference returns only the five types handled here or throws, so the
                // default case is the EV_ one.
                default:
                    ((EnvVar*)Module1.GetRecord(target))->Comment = text;
                    break;
            }
        }

        // BA_DEF_ [BU_ | BO_ | SG_ | EV_] "<name>" <type> ; and BA_DEF_REL_ <BU_EV_REL_ | BU_BO_REL_ | BU_SG_REL_> "<name>" <type> ;
        // with the type INT <min> <max>, HEX <min> <max>, FLOAT <min> <max>, STRING or ENUM "<value>" {, "<value>"}.
        private void ParseAttributeDefinition(Token keyword)
        {
            // With no object keyword (the next token being the name string), a BA_DEF_ defines a
            // network attribute; BA_DEF_REL_ requires a relation keyword.
            COMdbLibObjectType objectType = COMdbLibObjectType.kObjNetwork;
            Token objectToken = Peek();
            if (objectToken.Type == TokenType.Identifier)
            {
                int index = Array.IndexOf(keyword.Text == "BA_DEF_" ? new[] { "BU_", "BO_", "SG_", "EV_" } : new[] { "BU_SG_REL_", "BU_BO_REL_", "BU_EV_REL_" }, Next().Text);
                if (index < 0)
                    throw new SyntaxException(objectToken.Line, "expected the object type of the attribute, found " + Describe(objectToken));
                // The position in the keyword list gives the type value: BU_, BO_, SG_ and EV_ map
                // to 1 to 4, and BU_SG_REL_, BU_BO_REL_ and BU_EV_REL_ map to 6, 7 and 8. These
                // must equal the COMdbLibObjectType members that ParseObjectReference and
                // ParseRelationAttributeValue pass to FindAttributeDefinition, or every value of
                // the attribute is rejected.
                objectType = keyword.Text == "BA_DEF_" ? (COMdbLibObjectType)(index + 1) : (COMdbLibObjectType)(index + 6);
            }
            else if (keyword.Text != "BA_DEF_")
                throw CreateSyntaxError("expected BU_EV_REL_, BU_BO_REL_ or BU_SG_REL_");
            string name = ExpectString("the attribute name");
            Token typeToken = Peek();
            // The array position is the data type value (INT 0, FLOAT 1, STRING 2, ENUM 3, HEX 4),
            // compared below with COMdbLibDataType members cast to int, so the two orders must
            // agree.
            int dataType = Array.IndexOf(new[] { "INT", "FLOAT", "STRING", "ENUM", "HEX" }, ExpectIdentifier("the attribute type"));
            if (dataType < 0)
                throw new SyntaxException(typeToken.Line, "expected the attribute type (INT, HEX, FLOAT, STRING or ENUM), found " + Describe(typeToken));
            double min = 0.0;
            double max = 0.0;
            List<string> enumValues = new List<string>();
            // INT, FLOAT and HEX carry a range read as doubles, STRING carries nothing, and ENUM
            // carries one or more quoted values.
            if (dataType == (int)COMdbLibDataType.kDtypInt || dataType == (int)COMdbLibDataType.kDtypFloat || dataType == (int)COMdbLibDataType.kDtypHex)
            {
                min = ExpectDouble("the minimum");
                max = ExpectDouble("the maximum");
            }
            else if (dataType == (int)COMdbLibDataType.kDtypEnum)
            {
                enumValues.Add(ExpectString("the first enum value"));
                while (Peek().Text == "," && Peek().Type == TokenType.Symbol)
                {
                    Next();
                    enumValues.Add(ExpectString("the next enum value"));
                }
            }
            ExpectSymbol(";", "at the end of " + keyword.Text);
            // A repeated name is reported after the statement has been read, and the first
            // definition stays, whatever object type the second one names.
            if (m_AttributeDefinitionsByName.ContainsKey(name))
            {
                AddError(keyword.Line, "attribute " + name + " is defined twice");
                return;
            }
            AttributeDefinitionInfo definition = new AttributeDefinitionInfo();
            definition.m_pBuilder = Module1.CreateRecordBuilder(m_pFactory, (uint)sizeof(AttributeDefinition), 13);
            definition.m_Handle = Module1.GetRecordHandle(definition.m_pBuilder);
            definition.m_ObjectType = objectType;
            definition.m_DataType = (COMdbLibDataType)dataType;
            AttributeDefinition* record = (AttributeDefinition*)Module1.GetRecord(definition.m_pBuilder);
            record->ObjectType = objectType;
            record->DataType = (COMdbLibDataType)dataType;
            record->Min = min;
            record->Max = max;
            record->Name = Module1.CreatePoolString(m_pFactory, name);
            // Definitions belong to the database rather than the CANBus record; FinishAttributes
            // appends them to the database's list.
            record->Database.handle = Module1.GetRecordHandle(m_pDatabase);
            // Enum values become TextualEncodings numbered from 0 in order, so ENUM "Off","On"
            // gives 0 Off and 1 On, the indexes that BA_ values of this attribute use.
            for (int i = 0; i < enumValues.Count; i++)
                Module1.AddToRecordList(definition.m_pBuilder, &((AttributeDefinition*)Module1.GetRecord(definition.m_pBuilder))->TextualEncodings, CreateTextualEncoding(i, enumValues[i]));
            m_AttributeDefinitions.Add(definition);
            m_AttributeDefinitionsByName[name] = definition;
        }

        // BA_DEF_DEF_ "<name>" <default> ; (and BA_DEF_DEF_REL_): a string for STRING and ENUM attributes, else a number.
        private void ParseAttributeDefault(Token keyword)
        {
            Token nameToken = Peek();
            // A default may name a definition of any object type, hence the null type; without a
            // definition the value is still consumed.
            AttributeDefinitionInfo definition = FindAttributeDefinition(ExpectString("the attribute name"), null, nameToken.Line);
            // enumAsText is true because an ENUM default names the value's text, whereas BA_ gives
            // its index.
            Token value = ExpectAttributeValue(definition, true);
            ExpectSymbol(";", "at the end of " + keyword.Text);
            if (definition == null)
                return;
            AttributeDefinition* record = (AttributeDefinition*)Module1.GetRecord(definition.m_pBuilder);
            // A string token sets DefaultString and a number sets DefaultNumber, so only one of
            // the two fields is filled.
            if (value.Type == TokenType.String)
                record->DefaultString = Module1.CreatePoolString(m_pFactory, value.Text);
            else
                record->DefaultNumber = ParseDouble(value);
        }

        // BA_ "<name>" [BU_ <node> | BO_ <id> | SG_ <id> <signal> | EV_ <env var>] <value> ; (a string for STRING attributes,
        // else a number; ENUM: the index of the enum value).
        private void ParseAttributeValue()
        {
            Token nameToken = Peek();
            string name = ExpectString("the attribute name");
            RecordBuilder* target;
            List<uint> attributeValues;
            // The object is parsed before the definition is looked up, so the definition's object
            // type can be checked against it.
            COMdbLibObjectType objectType = ParseObjectReference(out target, out attributeValues);
            AttributeDefinitionInfo definition = FindAttributeDefinition(name, objectType, nameToken.Line);
            Token value = ExpectAttributeValue(definition, false);
            ExpectSymbol(";", "at the end of BA_");
            // A missing definition or object has already been reported; the value is consumed and
            // then dropped.
            if (definition == null || target == null)
                return;
            attributeValues.Add(CreateAttributeValue(definition, value));
            // The network's DBName value also renames the network at the end of Finish; an empty
            // string leaves the initial name.
            if (objectType == COMdbLibObjectType.kObjNetwork && name == "DBName" && value.Type == TokenType.String)
                m_DBName = value.Text;
        }

        // BA_REL_ "<name>" <BU_EV_REL_ <node> <env var> | BU_BO_REL_ <node> <id> | BU_SG_REL_ <node> SG_ <id> <signal>> <value> ;
        private void ParseRelationAttributeValue()
        {
            Token nameToken = Peek();
            string name = ExpectString("the attribute name");
            Token relation = Peek();
            string relationName = ExpectIdentifier("BU_EV_REL_, BU_BO_REL_ or BU_SG_REL_");
            // The node may be null (Vector__XXX or unknown); the rest is still parsed so that the
            // statement is fully consumed.
            NodeInfo node = FindNode(ExpectIdentifier("the node name"), relation.Line);
            COMdbLibObjectType objectType;
            object target;
            bool related;
            switch (relationName)
            {
                case "BU_EV_REL_":
                    objectType = COMdbLibObjectType.kRelNodeEnvVar;
                    EnvVarInfo envVar = FindEnvVar(ExpectIdentifier("the environment variable name"), relation.Line);
                    target = envVar;
                    // A node qualifies for BU_EV_REL_ only as an access node of the env var in its
                    // EV_; a null node never matches.
                    related = envVar != null && envVar.m_Nodes.Contains(node);
                    break;
                case "BU_BO_REL_":
                    objectType = COMdbLibObjectType.kRelNodeTxMsg;
                    FrameInfo frame = FindFrame(ExpectUnsigned("the message id"), relation.Line);
                    target = frame;
                    // For BU_BO_REL_ the node must transmit the frame, through BO_ or a BO_TX_BU_
                    // that comes earlier in the text.
                    related = frame != null && frame.m_Transmitters.Contains(node);
                    break;
                case "BU_SG_REL_":
                    objectType = COMdbLibObjectType.kRelNodeRxSig;
                    // BU_SG_REL_ has the fixed word SG_ after the node name; any other identifier
                    // is a syntax error.
                    if (ExpectIdentifier("SG_") != "SG_")
                        throw new SyntaxException(relation.Line, "expected SG_ after the node name");
                    SignalInfo signal = ParseSignalReference(relation.Line);
                    target = signal;
                    // For BU_SG_REL_ the node must be a receiver of the signal in its SG_ line.
                    related = signal != null && signal.m_Receivers.Contains(node);
                    break;
                default:
                    throw new SyntaxException(relation.Line, "expected BU_EV_REL_, BU_BO_REL_ or BU_SG_REL_, found " + Describe(relation));
            }
            AttributeDefinitionInfo definition = FindAttributeDefinition(name, objectType, nameToken.Line);
            Token value = ExpectAttributeValue(definition, false);
            ExpectSymbol(";", "at the end of BA_REL_");
            if (definition == null || node == null || target == null)
                return;
            if (!related)
            {
                AddError(relation.Line, "node " + node.m_Name + " has no " + relationName + " relation to the object of attribute " + name);
                return;
            }
            // Values are grouped per related object and keyed by the FrameInfo, SignalInfo or
            // EnvVarInfo instance by reference; Finish and FinishAttributes look them up with the
            // same instances.
            if (!node.m_RelationAttributeValues.ContainsKey(target))
                node.m_RelationAttributeValues[target] = new List<uint>();
            node.m_RelationAttributeValues[target].Add(CreateAttributeValue(definition, value));
        }

        // VAL_TABLE_ <name> {<value> "<text>"} ;
        private void ParseValueTable()
        {
            string name = ExpectIdentifier("the value table name");
            // Entries are read up to ';'. Table names are not checked, so a name used twice gives
            // two tables.
            List<KeyValuePair<long, string>> values = ParseValueTexts("VAL_TABLE_");
            RecordBuilder* builder = Module1.CreateRecordBuilder(m_pFactory, (uint)sizeof(GlobalValueTable), 15);
            GlobalValueTable* record = (GlobalValueTable*)Module1.GetRecord(builder);
            record->Name = Module1.CreatePoolString(m_pFactory, name);
            record->Database.handle = Module1.GetRecordHandle(m_pDatabase);
            foreach (KeyValuePair<long, string> value in values)
                Module1.AddToRecordList(builder, &((GlobalValueTable*)Module1.GetRecord(builder))->TextualEncodings, CreateTextualEncoding(value.Key, value.Value));
            m_GlobalValueTables.Add(Module1.GetRecordHandle(builder));
        }

        // VAL_ <id> <signal> {<value> "<text>"} ; or VAL_ <env var> {<value> "<text>"} ;
        private void ParseValueDescriptions()
        {
            Token first = Peek();
            SignalInfo signal = null;
            EnvVarInfo envVar = null;
            // A number first means a signal (frame id, then signal name); otherwise the identifier
            // names an env var.
            if (first.Type == TokenType.Number)
                signal = ParseSignalReference(first.Line);
            else
                envVar = FindEnvVar(ExpectIdentifier("the message id or the environment variable name"), first.Line);
            // Pairs are read even when the signal or env var was not found; in that case both are
            // null and the pairs are dropped.
            List<KeyValuePair<long, string>> values = ParseValueTexts("VAL_");
            foreach (KeyValuePair<long, string> value in values)
            {
                // Each pair becomes a TextualEncoding of one value: VAL_ 100 Gear 0 "P" 1 "R" ;
                // gives P for 0 and R for 1 on signal Gear of frame 100.
                if (signal != null)
                    Module1.AddToRecordList(signal.m_pSignalBuilder, &((Signal*)Module1.GetRecord(signal.m_pSignalBuilder))->TextualEncodings, CreateTextualEncoding(value.Key, value.Value));
                else if (envVar != null)
                    Module1.AddToRecordList(envVar.m_pBuilder, &((EnvVar*)Module1.GetRecord(envVar.m_pBuilder))->TextualEncodings, CreateTextualEncoding(value.Key, value.Value));
            }
        }

        // {<value> "<text>"} ;
        private List<KeyValuePair<long, string>> ParseValueTexts(string statement)
        {
            List<KeyValuePair<long, string>> values = new List<KeyValuePair<long, string>>();
            // Pairs continue while the next token is a number; ExpectLong allows a sign, so -1
            // "Error" is a valid pair.
            while (Peek().Type == TokenType.Number)
            {
                long value = ExpectLong("the value");
                values.Add(new KeyValuePair<long, string>(value, ExpectString("the value's text")));
            }
            ExpectSymbol(";", "at the end of " + statement);
            return values;
        }

        // EV_ <name> : <0 integer, 1 float, 2 string> [<min>|<max>] "<unit>" <initial value> <id> DUMMY_NODE_VECTOR<access, hex>
        // <access nodes separated by ','> ; The access: bits 0-1 AccessType (3: read and write), bit 15 string.
        private void ParseEnvVar()
        {
            Token nameToken = Peek();
            string name = ExpectIdentifier("the environment variable name");
            ExpectSymbol(":", "after the environment variable name");
            Token typeToken = Peek();
            uint type = ExpectUnsigned("the type (0, 1 or 2)");
            // The type must be 0, 1 or 2; bit 15 of the access value below can still override it
            // with the string type.
            if (type > 2u)
                throw new SyntaxException(typeToken.Line, "expected the type (0, 1 or 2), found " + Describe(typeToken));
            ExpectSymbol("[", "before the minimum");
            double min = ExpectDouble("the minimum");
            ExpectSymbol("|", "after the minimum");
            double max = ExpectDouble("the maximum");
            ExpectSymbol("]", "after the maximum");
            string unit = ExpectString("the unit");
            double startValue = ExpectDouble("the initial value");
            // The env var id is read and not stored.
            ExpectUnsigned("the environment variable id");
            Token accessToken = Peek();
            string access = ExpectIdentifier("the access type (DUMMY_NODE_VECTOR<n>)");
            uint accessValue;
            // DUMMY_NODE_VECTOR has 17 characters, so Substring(17) is the hex access value.
            // DUMMY_NODE_VECTOR8003 gives 0x8003: bit 15 makes a string env var and the low bits
            // give access type 3. The bare keyword leaves an empty string, which fails the
            // TryParse.
            if (!access.StartsWith("DUMMY_NODE_VECTOR", StringComparison.Ordinal)
                || !uint.TryParse(access.Substring(17), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out accessValue))
                throw new SyntaxException(accessToken.Line, "expected the access type (DUMMY_NODE_VECTOR<n>), found " + Describe(accessToken));
            List<Token> nodeNames = new List<Token>();
            nodeNames.Add(Peek());
            ExpectIdentifier("the access node");
            while (Peek().Text == "," && Peek().Type == TokenType.Symbol)
            {
                Next();
                nodeNames.Add(Peek());
                ExpectIdentifier("the access node");
            }
            ExpectSymbol(";", "at the end of EV_");
            // The duplicate check comes after the whole statement has been read, so it is
            // consumed, and the first definition stays.
            if (m_EnvVarsByName.ContainsKey(name))
            {
                AddError(nameToken.Line, "environment variable " + name + " is defined twice");
                return;
            }
            EnvVarInfo envVar = new EnvVarInfo();
            envVar.m_pBuilder = Module1.CreateRecordBuilder(m_pFactory, (uint)sizeof(EnvVar), 2);
            envVar.m_Handle = Module1.GetRecordHandle(envVar.m_pBuilder);
            EnvVar* record = (EnvVar*)Module1.GetRecord(envVar.m_pBuilder);
            record->Name = Module1.CreatePoolString(m_pFactory, name);
            record->Unit = Module1.CreatePoolString(m_pFactory, unit);
            record->DataType = (accessValue & 0x8000u) != 0 ? EnvVarDataType.kEvTypeString : (EnvVarDataType)type;
            record->Min = min;
            record->Max = max;
            record->StartValue = startValue;
            // Only bits 0 and 1 select the access type, and only bit 15 is read besides them.
            record->AccessType = (EnvVarAccessType)(accessValue & 3u);
            record->Database.handle = Module1.GetRecordHandle(m_pDatabase);
            foreach (Token nodeName in nodeNames)
            {
                NodeInfo node = FindNode(nodeName.Text, nodeName.Line);
                // Vector__XXX and unknown names give no node, and a node listed twice gets only
                // one EnvVarNode record.
                if (node == null || envVar.m_Nodes.Contains(node))
                    continue;
                EnvVarNodeInfo envVarNode = new EnvVarNodeInfo();
                envVarNode.m_pBuilder = Module1.CreateRecordBuilder(m_pFactory, (uint)sizeof(EnvVarNode), 4);
                envVarNode.m_Handle = Module1.GetRecordHandle(envVarNode.m_pBuilder);
                envVarNode.m_Node = node;
                ((EnvVarNode*)Module1.GetRecord(envVarNode.m_pBuilder))->EnvVar.handle = envVar.m_Handle;
                ((EnvVarNode*)Module1.GetRecord(envVarNode.m_pBuilder))->Node.handle = node.m_Handle;
                envVar.m_Nodes.Add(node);
                envVar.m_EnvVarNodes.Add(envVarNode);
            }
            m_EnvVars.Add(envVar);
            m_EnvVarsByName[name] = envVar;
        }

        // ENVVAR_DATA_ <env var> : <data length> ; (EV_DATA_ likewise): the env var holds data of that length.
        private void ParseEnvVarData(Token keyword)
        {
            Token nameToken = Peek();
            // The env var must be defined by an EV_ earlier in the text; otherwise it is reported
            // and the length is dropped.
            EnvVarInfo envVar = FindEnvVar(ExpectIdentifier("the environment variable name"), nameToken.Line);
            ExpectSymbol(":", "after the environment variable name");
            uint dataLength = ExpectUnsigned("the data length");
            ExpectSymbol(";", "at the end of " + keyword.Text);
            if (envVar == null)
                return;
            EnvVar* record = (EnvVar*)Module1.GetRecord(envVar.m_pBuilder);
            // DataType becomes the data type whatever EV_ set, including the string type from
            // access bit 15.
            record->DataType = EnvVarDataType.kEvTypeData;
            record->DataLength = dataLength;
        }

        // SIG_GROUP_ <id> <name> <repetitions> : {<signal>} ;
        private void ParseSignalGroup()
        {
            Token idToken = Peek();
            uint id = ExpectUnsigned("the message id");
            string name = ExpectIdentifier("the signal group name");
            // The repetitions count is read and not stored.
            ExpectUnsigned("the repetitions");
            ExpectSymbol(":", "after the repetitions");
            List<Token> signalNames = new List<Token>();
            // Names are read until a token that is not an identifier, and ExpectSymbol then
            // requires that token to be ';'.
            while (Peek().Type == TokenType.Identifier)
                signalNames.Add(Next());
            ExpectSymbol(";", "at the end of SIG_GROUP_");
            FrameInfo frame = FindFrame(id, idToken.Line);
            if (frame == null)
                return;
            List<SignalInfo> signals = new List<SignalInfo>();
            foreach (Token signalName in signalNames)
            {
                // Unknown names are reported and left out; the group is still created from the
                // rest, even when none remain.
                SignalInfo signal = FindSignal(frame, signalName.Text, signalName.Line);
                if (signal != null)
                    signals.Add(signal);
            }
            // The group in the frame starts at its lowest signal.
            uint bitcount = 0;
            // Starting at uint.MaxValue lets Math.Min find the lowest start bit, while an empty
            // group keeps 0. Signals at start bits 16 and 8 with 8 bits each give a startbit of 8
            // and a bitcount of 16.
            uint startbit = signals.Count != 0 ? uint.MaxValue : 0u;
            foreach (SignalInfo signal in signals)
            {
                bitcount += ((Signal*)Module1.GetRecord(signal.m_pSignalBuilder))->Bitcount;
                startbit = Math.Min(startbit, ((MappedSignal*)Module1.GetRecord(signal.m_pMappedSignalBuilder))->Startbit);
            }
            RecordBuilder* groupBuilder = Module1.CreateRecordBuilder(m_pFactory, (uint)sizeof(SignalGroup), 9);
            SignalGroup* group = (SignalGroup*)Module1.GetRecord(groupBuilder);
            group->Name = Module1.CreatePoolString(m_pFactory, name);
            group->Bitcount = bitcount;
            group->DBNetwork.handle = Module1.GetRecordHandle(m_pNetwork);
            // The MappedSignalGroup is created from the frame's builder, the start bit and the
            // group; the loop below appends each member's MappedSignal to its MappedSignals.
            MappedSignalGroupBuilder* mappedGroupBuilder = Module1.CreateMappedSignalGroup(m_pFactory, (FrameBuilder*)frame.m_pBuilder, startbit, (SignalGroupBuilder*)groupBuilder);
            foreach (SignalInfo signal in signals)
            {
                // For each member, a MappedGroupSignal record links the group to the Signal and is
                // listed in the group's MappedGroupSignals.
                RecordBuilder* groupSignalBuilder = Module1.CreateRecordBuilder(m_pFactory, (uint)sizeof(MappedGroupSignal), 7);
                ((MappedGroupSignal*)Module1.GetRecord(groupSignalBuilder))->SignalGroup.handle = Module1.GetRecordHandle(groupBuilder);
                ((MappedGroupSignal*)Module1.GetRecord(groupSignalBuilder))->Signal.handle = signal.m_SignalHandle;
                Module1.AddToRecordList(groupBuilder, &((SignalGroup*)Module1.GetRecord(groupBuilder))->MappedGroupSignals, Module1.GetRecordHandle(groupSignalBuilder));
                Module1.AppendSignalGroupRep(mappedGroupBuilder, &Module1.GetMappedSignalGroup(mappedGroupBuilder)->MappedSignals, (MappedSignalBuilder*)signal.m_pMappedSignalBuilder);
            }
            m_SignalGroups.Add(Module1.GetRecordHandle(groupBuilder));
        }

        // SG_MUL_VAL_ <id> <multiplexed signal> <multiplexor signal> <from>-<to> {, <from>-<to>} ;
        private void ParseMultiplexorValueRanges()
        {
            Token idToken = Peek();
            // The multiplexed signal is found by frame id and name; its multiplexor is then looked
            // up in that same frame.
            SignalInfo signal = ParseSignalReference(idToken.Line);
            Token multiplexorToken = Peek();
            string multiplexorName = ExpectIdentifier("the multiplexor signal name");
            List<KeyValuePair<uint, uint>> ranges = new List<KeyValuePair<uint, uint>>();
            do
            {
                // After the first range, the current token is the ',' that kept the loop going,
                // and it is consumed here.
                if (ranges.Count != 0)
                    Next();
                uint from = ExpectUnsigned("the lower bound");
                uint to;
                // "<from>-<to>" reads as the numbers <from> and -<to>.
                Token toToken = Peek();
                // In 1-3 the second token is -3, which is parsed without its sign as 3; when '-'
                // comes as a separate symbol, the else branch reads it and then the bound.
                if (toToken.Type == TokenType.Number && toToken.Text.StartsWith("-", StringComparison.Ordinal))
                {
                    Next();
                    if (!uint.TryParse(toToken.Text.Substring(1), NumberStyles.None, CultureInfo.InvariantCulture, out to))
                        throw new SyntaxException(toToken.Line, "expected the upper bound (an unsigned integer), found " + Describe(toToken));
                }
                else
                {
                    ExpectSymbol("-", "between the bounds");
                    to = ExpectUnsigned("the upper bound");
                }
                // Ranges are inclusive, so 1-3, 7-7 gives (1,3) and (7,7).
                ranges.Add(new KeyValuePair<uint, uint>(from, to));
            }
            while (Peek().Text == "," && Peek().Type == TokenType.Symbol);
            ExpectSymbol(";", "at the end of SG_MUL_VAL_");
            if (signal == null)
                return;
            SignalInfo multiplexor = FindSignal(signal.m_Frame, multiplexorName, multiplexorToken.Line);
            if (multiplexor == null)
                return;
            // A later SG_MUL_VAL_ for the same signal replaces the multiplexor and adds its ranges
            // to the earlier ones.
            signal.m_Multiplexor = multiplexor;
            signal.m_MultiplexorValueRanges.AddRange(ranges);
        }

        // The object of CM_ and BA_: nothing (the network), BU_ <node>, BO_ <id>, SG_ <id> <signal> or EV_ <env var>. Its
        // type, its record and its attribute values (target null: not found, reported).
        private COMdbLibObjectType ParseObjectReference(out RecordBuilder* target, out List<uint> attributeValues)
        {
            target = null;
            attributeValues = null;
            Token token = Peek();
            // A non-identifier (the text of CM_ or the value of BA_) means the statement names no
            // object, so it applies to the network.
            if (token.Type != TokenType.Identifier)
            {
                target = m_pNetwork;
                attributeValues = m_NetworkAttributeValues;
                return COMdbLibObjectType.kObjNetwork;
            }
            Next();
            switch (token.Text)
            {
                case "BU_":
                    // Each branch returns its type even when the lookup fails, leaving target and
                    // attributeValues null; callers test target before using either.
                    NodeInfo node = FindNode(ExpectIdentifier("the node name"), token.Line);
                    if (node != null)
                    {
                        target = node.m_pBuilder;
                        attributeValues = node.m_AttributeValues;
                    }
                    return COMdbLibObjectType.kObjNode;
                case "BO_":
                    FrameInfo frame = FindFrame(ExpectUnsigned("the message id"), token.Line);
                    if (frame != null)
                    {
                        target = frame.m_pBuilder;
                        attributeValues = frame.m_AttributeValues;
                    }
                    return COMdbLibObjectType.kObjMessage;
                case "SG_":
                    SignalInfo signal = ParseSignalReference(token.Line);
                    if (signal != null)
                    {
                        target = signal.m_pSignalBuilder;
                        attributeValues = signal.m_AttributeValues;
                    }
                    return COMdbLibObjectType.kObjSignal;
                case "EV_":
                    EnvVarInfo envVar = FindEnvVar(ExpectIdentifier("the environment variable name"), token.Line);
                    if (envVar != null)
                    {
                        target = envVar.m_pBuilder;
                        attributeValues = envVar.m_AttributeValues;
                    }
                    return COMdbLibObjectType.kObjEnvVar;
                default:
                    throw new SyntaxException(token.Line, "expected BU_, BO_, SG_ or EV_, found " + Describe(token));
            }
        }

        // <id> <signal>: the signal of a frame (null: not found, reported).
        private SignalInfo ParseSignalReference(int line)
        {
            FrameInfo frame = FindFrame(ExpectUnsigned("the message id"), line);
            string name = ExpectIdentifier("the signal name");
            // The signal name is consumed even when the frame is unknown, keeping the statement in
            // step; in that case only the frame error is reported.
            return frame != null ? FindSignal(frame, name, line) : null;
        }

        // The definition of an attribute for objects of the type (null: any type); an error if there is none.
        private AttributeDefinitionInfo FindAttributeDefinition(string name, COMdbLibObjectType? objectType, int line)
        {
            AttributeDefinitionInfo definition;
            if (!m_AttributeDefinitionsByName.TryGetValue(name, out definition))
            {
                AddError(line, "attribute " + name + " is not defined (BA_DEF_)");
                return null;
            }
            // If BA_DEF_ SG_ defined Cycle, then BA_ "Cycle" BO_ 100 5 ; fails here; a null
            // objectType skips this check.
            if (objectType != null && definition.m_ObjectType != objectType)
            {
                AddError(line, "attribute " + name + " is not defined for " + objectType);
                return null;
            }
            return definition;
        }

        // The value of an attribute: a string for STRING attributes (and for ENUM if enumAsText), else a number.
        private Token ExpectAttributeValue(AttributeDefinitionInfo definition, bool enumAsText)
        {
            // With no definition the value's form is unknown, so a string or a number is accepted
            // and the statement can still be consumed.
            if (definition == null)
                return Peek().Type == TokenType.String ? Next() : Expect(TokenType.Number, "the attribute value");
            if (definition.m_DataType == COMdbLibDataType.kDtypString || (enumAsText && definition.m_DataType == COMdbLibDataType.kDtypEnum))
                return Expect(TokenType.String, "the attribute value (a string)");
            Token value = Expect(TokenType.Number, "the attribute value (a number)");
            // The number is parsed here only to raise a syntax error on malformed text before any
            // record is made; ParseAttributeDefault and CreateAttributeValue parse it again.
            ParseDouble(value);
            return value;
        }

        // Skips the rest of a statement: up to its ';', or to the next line that starts a statement (a keyword; after a
        // one-line statement any next line).
        protected override void SkipStatement()
        {
            // Stops before a keyword that begins a line, leaving it for the next statement, or
            // right after a ';'. With m_bLineBound, any token that begins a line ends the skip, so
            // a one-line statement never swallows the following lines, even those that do not
            // start with a keyword.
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
            // LongName starts out equal to Name; Finish sets both again when a DBName value is
            // present.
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
            // LongName shares the Name pool string.
            record->LongName = record->Name;
            record->DBNetwork.handle = Module1.GetRecordHandle(m_pNetwork);
            m_Nodes.Add(node);
            // Callers check for the name first, so each name is indexed only once.
            m_NodesByName[name] = node;
            return node;
        }

        private FrameInfo CreateFrame(uint id, string name, uint size)
        {
            FrameInfo frame = new FrameInfo();
            frame.m_pBuilder = Module1.CreateRecordBuilder(m_pFactory, (uint)sizeof(CANFrame), 17);
            frame.m_Handle = Module1.GetRecordHandle(frame.m_pBuilder);
            frame.m_Name = name;
            CANFrame* record = (CANFrame*)Module1.GetRecord(frame.m_pBuilder);
            record->Name = Module1.CreatePoolString(m_pFactory, name);
            record->LongName = record->Name;
            record->ID = id;
            record->DBNetwork.handle = Module1.GetRecordHandle(m_pNetwork);
            record->Bytecount = size;
            // GetDLC maps the byte count to the DLC: 8 bytes give 8, 12 give 9, and 64 give 15.
            record->DLC = GetDLC(size);
            // Flags the pseudo frame VECTOR__INDEPENDENT_SIG_MSG by an exact, case-sensitive name
            // comparison.
            record->IsHelperMessageVectorIndependentSigMsg = (byte)(name == IndependentSignalsFrameName ? 1 : 0);
            m_Frames.Add(frame);
            // Only the first frame of an id is indexed; later ones stay in m_Frames and get
            // records, but no lookup by id reaches them.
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
            // Integer until a SIG_VALTYPE_ for the signal sets 1 or 2.
            signalRecord->ValueType = Vector.COMdbLib.SignalValueType.kSigvalInteger;
            signalRecord->IsSigned = (byte)(isSigned ? 1 : 0);
            signalRecord->Min = min;
            signalRecord->Max = max;
            signalRecord->Factor = factor;
            signalRecord->Offset = offset;
            signalRecord->Unit = Module1.CreatePoolString(m_pFactory, unit);
            // The linear encoding of SG_ over the raw values of the signal's bitcount.
            RecordBuilder* encodingBuilder = Module1.CreateRecordBuilder(m_pFactory, (uint)sizeof(LinearEncoding), 10);
            LinearEncoding* encoding = (LinearEncoding*)Module1.GetRecord(encodingBuilder);
            // Raw bounds come from the bit count, clamped to 64. Eight unsigned bits give 0 to 255
            // and eight signed bits give -128 to 127, while 0 bits give 0 to 0. C# masks a long
            // shift count to 6 bits, so a shift by 64 would wrap, hence the explicit long.MinValue
            // and long.MaxValue cases for 64 bits.
            int bits = (int)Math.Min(bitcount, 64u);
            encoding->LowerBound = isSigned && bits > 0 ? (bits == 64 ? long.MinValue : -(1L << (bits - 1))) : 0L;
            // The signed upper bound is the lower bound's magnitude minus one: -(-128 + 1) gives
            // 127, and -(long.MinValue + 1) gives long.MaxValue without overflow.
            encoding->UpperBound = bits == 0 ? 0L : isSigned ? -(encoding->LowerBound + 1L) : (bits >= 63 ? long.MaxValue : (1L << bits) - 1L);
            encoding->Factor = factor;
            encoding->Offset = offset;
            // The encoding shares the signal's unit pool string rather than creating a second one.
            encoding->Unit = signalRecord->Unit;
            Module1.AddToRecordList(signal.m_pSignalBuilder, &((Signal*)Module1.GetRecord(signal.m_pSignalBuilder))->LinearEncodings, Module1.GetRecordHandle(encodingBuilder));

            signal.m_pMappedSignalBuilder = Module1.CreateRecordBuilder(m_pFactory, (uint)sizeof(MappedSignal), 1);
            signal.m_MappedSignalHandle = Module1.GetRecordHandle(signal.m_pMappedSignalBuilder);
            MappedSignal* mappedSignalRecord = (MappedSignal*)Module1.GetRecord(signal.m_pMappedSignalBuilder);
            mappedSignalRecord->Startbit = startbit;
            mappedSignalRecord->IsMotorola = (byte)(isMotorola ? 1 : 0);
            mappedSignalRecord->Signal.handle = signal.m_SignalHandle;
            // The MappedSignal links the Signal with its frame, the two halves of one SG_ line.
            mappedSignalRecord->FrameOrPDU.handle = frame.m_Handle;

            // The frame's MappedSignals list is filled here during parsing, in SG_ order, not in
            // Finish.
            Module1.AddToRecordList(frame.m_pBuilder, &((CANFrame*)Module1.GetRecord(frame.m_pBuilder))->MappedSignals, signal.m_MappedSignalHandle);
            frame.m_Signals.Add(signal);
            // When a name repeats in one frame, the first signal stays indexed, matching the error
            // that ParseSignal reports.
            if (!frame.m_SignalsByName.ContainsKey(name))
                frame.m_SignalsByName[name] = signal;
            m_Signals.Add(signal);
            return signal;
        }

        // A textual encoding: the text of one raw value. Returns its handle.
        private uint CreateTextualEncoding(long value, string text)
        {
            RecordBuilder* builder = Module1.CreateRecordBuilder(m_pFactory, (uint)sizeof(TextualEncoding), 11);
            TextualEncoding* record = (TextualEncoding*)Module1.GetRecord(builder);
            // Lower and upper bound are equal, so a VAL_, VAL_TABLE_ or enum entry covers exactly
            // one raw value.
            record->LowerBound = value;
            record->UpperBound = value;
            record->Text = Module1.CreatePoolString(m_pFactory, text);
            return Module1.GetRecordHandle(builder);
        }

        // An attribute value (a string, or a number) of a definition. Returns its handle.
        private uint CreateAttributeValue(AttributeDefinitionInfo definition, Token value)
        {
            RecordBuilder* builder = Module1.CreateRecordBuilder(m_pFactory, (uint)sizeof(AttributeValue), 14);
            AttributeValue* record = (AttributeValue*)Module1.GetRecord(builder);
            // The token type picks the field: a string token fills StringValue, a number token
            // fills NumberValue.
            if (value.Type == TokenType.String)
                record->StringValue = Module1.CreatePoolString(m_pFactory, value.Text);
            else
                record->NumberValue = ParseDouble(value);
            record->AttributeDefinition.handle = definition.m_Handle;
            return Module1.GetRecordHandle(builder);
        }

        // The relations, once all statements are read. Each pass appends to one list per record, so that a list's entries
        // stay together in its record's buffer.
        private void Finish()
        {
            // Who sends what: NodeTxFrameOrPDU records (frame +44, node +28), then frame +64 / node +60.
            foreach (FrameInfo frame in m_Frames)
                foreach (NodeInfo node in frame.m_Transmitters)
                {
                    // One NodeTxFrameOrPDU is made per transmitter of each frame, carrying the
                    // BA_REL_ BU_BO_REL_ values of that node and frame.
                    RecordBuilder* nodeTx = (RecordBuilder*)Module1.CreateTxFrameOrPdu(m_pFactory, (FlexRayNodeStorage*)node.m_pBuilder, (FrameBuilder*)frame.m_pBuilder);
                    foreach (uint value in GetRelationAttributeValues(node, frame))
                        Module1.AddToRecordList(nodeTx, &((NodeTxFrameOrPDU*)Module1.GetRecord(nodeTx))->AttributeValues, value);
                }
            // Linking runs in a second pass, after every NodeTxFrameOrPDU record has been created
            // and filled.
            foreach (FrameInfo frame in m_Frames)
                foreach (NodeInfo node in frame.m_Transmitters)
                    Module1.LinkTxFrameToNode(m_pFactory, (FrameBuilder*)frame.m_pBuilder, (FlexRayNodeStorage*)node.m_pBuilder);
            // Who receives what: NodeRxSignal records (node +36, mapped signal +28).
            foreach (SignalInfo signal in m_Signals)
                foreach (NodeInfo node in signal.m_Receivers)
                {
                    // One NodeRxSignal is made per receiver of each signal, carrying the BA_REL_
                    // BU_SG_REL_ values of that node and signal.
                    RecordBuilder* nodeRx = (RecordBuilder*)Module1.CreateRxMappedSignal(m_pFactory, (MappedSignalBuilder*)signal.m_pMappedSignalBuilder, (FlexRayNodeStorage*)node.m_pBuilder);
                    foreach (uint value in GetRelationAttributeValues(node, signal))
                        Module1.AddToRecordList(nodeRx, &((NodeRxSignal*)Module1.GetRecord(nodeRx))->AttributeValues, value);
                }

            // A frame's receivers are the union of its signals' receivers, each listed once.
            // Signals A (N1, N2) and B (N2) give the frame RxNodes N1 and N2, and both nodes get
            // the frame in rxFramesOfNode.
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
            // A signal's TxNodes are its frame's transmitters, including those added by BO_TX_BU_.
            foreach (SignalInfo signal in m_Signals)
                foreach (NodeInfo node in signal.m_Frame.m_Transmitters)
                    Module1.AddToRecordList(signal.m_pSignalBuilder, &((Signal*)Module1.GetRecord(signal.m_pSignalBuilder))->TxNodes, node.m_Handle);
            foreach (SignalInfo signal in m_Signals)
                foreach (NodeInfo node in signal.m_Receivers)
                    Module1.AddToRecordList(signal.m_pSignalBuilder, &((Signal*)Module1.GetRecord(signal.m_pSignalBuilder))->RxNodes, node.m_Handle);
            // Each Signal lists its one MappedSignal.
            foreach (SignalInfo signal in m_Signals)
                Module1.AddToRecordList(signal.m_pSignalBuilder, &((Signal*)Module1.GetRecord(signal.m_pSignalBuilder))->MappedSignals, signal.m_MappedSignalHandle);

            // RxFrames are appended per node, in m_Frames order, from the map built above; a node
            // that receives nothing gets no entry.
            foreach (NodeInfo node in m_Nodes)
            {
                List<FrameInfo> rxFrames;
                if (rxFramesOfNode.TryGetValue(node, out rxFrames))
                    foreach (FrameInfo frame in rxFrames)
                        Module1.AddToRecordList(node.m_pBuilder, &((CANNode*)Module1.GetRecord(node.m_pBuilder))->RxFrames, frame.m_Handle);
            }
            // A node's TxSignals are all the signals of every frame it transmits.
            foreach (NodeInfo node in m_Nodes)
                foreach (FrameInfo frame in m_Frames)
                    if (frame.m_Transmitters.Contains(node))
                        foreach (SignalInfo signal in frame.m_Signals)
                            Module1.AddToRecordList(node.m_pBuilder, &((CANNode*)Module1.GetRecord(node.m_pBuilder))->TxSignals, signal.m_SignalHandle);
            foreach (NodeInfo node in m_Nodes)
                foreach (SignalInfo signal in m_Signals)
                    if (signal.m_Receivers.Contains(node))
                        Module1.AddToRecordList(node.m_pBuilder, &((CANNode*)Module1.GetRecord(node.m_pBuilder))->RxSignals, signal.m_SignalHandle);

            // The network lists every node, frame, signal, mapped signal and signal group,
            // including frames and signals whose id or name repeats.
            foreach (NodeInfo node in m_Nodes)
                Module1.AddToRecordList(m_pNetwork, &((CANBus*)Module1.GetRecord(m_pNetwork))->Nodes, node.m_Handle);
            foreach (FrameInfo frame in m_Frames)
                Module1.AddToRecordList(m_pNetwork, &((CANBus*)Module1.GetRecord(m_pNetwork))->Frames, frame.m_Handle);
            foreach (SignalInfo signal in m_Signals)
                Module1.AddToRecordList(m_pNetwork, &((CANBus*)Module1.GetRecord(m_pNetwork))->Signals, signal.m_SignalHandle);
            foreach (SignalInfo signal in m_Signals)
                Module1.AddToRecordList(m_pNetwork, &((CANBus*)Module1.GetRecord(m_pNetwork))->MappedSignals, signal.m_MappedSignalHandle);
            foreach (uint signalGroup in m_SignalGroups)
                Module1.AddToRecordList(m_pNetwork, &((CANBus*)Module1.GetRecord(m_pNetwork))->SignalGroups, signalGroup);

            // Multiplexing, env vars and attributes each append to their own lists, after all the
            // relation lists above.
            FinishMultiplexing();
            FinishEnvVars();
            FinishAttributes();
            // Value tables belong to the whole database and go to the Database record.
            foreach (uint valueTable in m_GlobalValueTables)
                Module1.AddToRecordList(m_pDatabase, &((Database*)Module1.GetRecord(m_pDatabase))->GlobalValueTables, valueTable);
            // DBName renames the network last, replacing the initial name, and LongName follows
            // it.
            if (!string.IsNullOrEmpty(m_DBName))
            {
                CANBus* network = (CANBus*)Module1.GetRecord(m_pNetwork);
                network->Name = Module1.CreatePoolString(m_pFactory, m_DBName);
                network->LongName = network->Name;
            }
        }

        // Multiplexing: M (multiplexor), m<value> (multiplexed, by the frame's M signal), m<value>M (both) of SG_; a
        // multiplexed signal's multiplexor and value ranges from SG_MUL_VAL_ where it has one.
        private void FinishMultiplexing()
        {
            foreach (FrameInfo frame in m_Frames)
            {
                // Only a signal marked exactly M is the frame's default multiplexor; when a frame
                // has several, the first one is used.
                SignalInfo frameMultiplexor = frame.m_Signals.Find(signal => signal.m_MultiplexorIndicator == "M");
                foreach (SignalInfo signal in frame.m_Signals)
                {
                    string indicator = signal.m_MultiplexorIndicator;
                    // A signal without an indicator is not multiplexed, even when a SG_MUL_VAL_
                    // names it.
                    if (indicator == null)
                        continue;
                    ((MappedSignal*)Module1.GetRecord(signal.m_pMappedSignalBuilder))->IsMultiplexor = (byte)(indicator.EndsWith("M", StringComparison.Ordinal) ? 1 : 0);
                    // IsMultiplexor is set for M and for m<value>M, the latter being multiplexed
                    // and a multiplexor at once; plain M needs nothing more.
                    if (indicator == "M")
                        continue;
                    // SG_MUL_VAL_ takes precedence over the frame's M signal. With Mux M and S m2,
                    // S gets Mux and the range (2,2); a SG_MUL_VAL_ giving S the multiplexor Mux
                    // with range 1-3 yields (1,3) instead.
                    SignalInfo multiplexor = signal.m_Multiplexor ?? frameMultiplexor;
                    if (multiplexor == null)
                    {
                        AddError(signal.m_Line, "message " + frame.m_Name + " has no multiplexor signal (M) for signal " + signal.m_Name);
                        continue;
                    }
                    ((MappedSignal*)Module1.GetRecord(signal.m_pMappedSignalBuilder))->Multiplexor.handle = multiplexor.m_MappedSignalHandle;
                    if (signal.m_MultiplexorValueRanges.Count == 0)
                        signal.m_MultiplexorValueRanges.Add(new KeyValuePair<uint, uint>(signal.m_MultiplexorValue, signal.m_MultiplexorValue));
                    foreach (KeyValuePair<uint, uint> range in signal.m_MultiplexorValueRanges)
                    {
                        RecordBuilder* rangeBuilder = Module1.CreateRecordBuilder(m_pFactory, (uint)sizeof(MultiplexorValueRange), 12);
                        ((MultiplexorValueRange*)Module1.GetRecord(rangeBuilder))->LowerBound = range.Key;
                        ((MultiplexorValueRange*)Module1.GetRecord(rangeBuilder))->UpperBound = range.Value;
                        Module1.AddToRecordList(signal.m_pMappedSignalBuilder, &((MappedSignal*)Module1.GetRecord(signal.m_pMappedSignalBuilder))->MultiplexorValueRanges, Module1.GetRecordHandle(rangeBuilder));
                    }
                    // The multiplexor collects its multiplexed signals for the pass below.
                    multiplexor.m_MultiplexedSignals.Add(signal);
                }
            }
            // A separate pass appends each multiplexor's MultiplexedSignals in one run, after all
            // the MultiplexorValueRanges.
            foreach (SignalInfo multiplexor in m_Signals)
                foreach (SignalInfo signal in multiplexor.m_MultiplexedSignals)
                    Module1.AddToRecordList(multiplexor.m_pMappedSignalBuilder, &((MappedSignal*)Module1.GetRecord(multiplexor.m_pMappedSignalBuilder))->MultiplexedSignals, signal.m_MappedSignalHandle);
        }

        // The env vars of the database, their nodes and the nodes' env vars.
        private void FinishEnvVars()
        {
            // Env vars belong to the whole database and are listed on the Database record, not the
            // network.
            foreach (EnvVarInfo envVar in m_EnvVars)
                Module1.AddToRecordList(m_pDatabase, &((Database*)Module1.GetRecord(m_pDatabase))->EnvVars, envVar.m_Handle);
            foreach (EnvVarInfo envVar in m_EnvVars)
            {
                // Nodes and EnvVarNodes are appended in the same order, since ParseEnvVar filled
                // both lists together.
                foreach (NodeInfo node in envVar.m_Nodes)
                    Module1.AddToRecordList(envVar.m_pBuilder, &((EnvVar*)Module1.GetRecord(envVar.m_pBuilder))->Nodes, node.m_Handle);
                foreach (EnvVarNodeInfo envVarNode in envVar.m_EnvVarNodes)
                    Module1.AddToRecordList(envVar.m_pBuilder, &((EnvVar*)Module1.GetRecord(envVar.m_pBuilder))->EnvVarNodes, envVarNode.m_Handle);
            }
            // Each node gets the env vars it is an access node of, in m_EnvVars order.
            foreach (NodeInfo node in m_Nodes)
                foreach (EnvVarInfo envVar in m_EnvVars)
                    if (envVar.m_Nodes.Contains(node))
                        Module1.AddToRecordList(node.m_pBuilder, &((CANNode*)Module1.GetRecord(node.m_pBuilder))->EnvVars, envVar.m_Handle);
            // Each node also gets its own EnvVarNode links, one per env var it accesses.
            foreach (NodeInfo node in m_Nodes)
                foreach (EnvVarInfo envVar in m_EnvVars)
                    foreach (EnvVarNodeInfo envVarNode in envVar.m_EnvVarNodes)
                        if (envVarNode.m_Node == node)
                            Module1.AddToRecordList(node.m_pBuilder, &((CANNode*)Module1.GetRecord(node.m_pBuilder))->EnvVarNodes, envVarNode.m_Handle);
        }

        // The attribute definitions of the database and the attribute values of the objects (BA_REL_: see the relations).
        private void FinishAttributes()
        {
            foreach (AttributeDefinitionInfo definition in m_AttributeDefinitions)
                Module1.AddToRecordList(m_pDatabase, &((Database*)Module1.GetRecord(m_pDatabase))->AttributeDefinitions, definition.m_Handle);
            // BA_ values that name no object go to the CANBus record.
            foreach (uint value in m_NetworkAttributeValues)
                Module1.AddToRecordList(m_pNetwork, &((CANBus*)Module1.GetRecord(m_pNetwork))->AttributeValues, value);
            foreach (NodeInfo node in m_Nodes)
                foreach (uint value in node.m_AttributeValues)
                    Module1.AddToRecordList(node.m_pBuilder, &((CANNode*)Module1.GetRecord(node.m_pBuilder))->AttributeValues, value);
            foreach (FrameInfo frame in m_Frames)
                foreach (uint value in frame.m_AttributeValues)
                    Module1.AddToRecordList(frame.m_pBuilder, &((CANFrame*)Module1.GetRecord(frame.m_pBuilder))->AttributeValues, value);
            foreach (SignalInfo signal in m_Signals)
                foreach (uint value in signal.m_AttributeValues)
                    Module1.AddToRecordList(signal.m_pSignalBuilder, &((Signal*)Module1.GetRecord(signal.m_pSignalBuilder))->AttributeValues, value);
            foreach (EnvVarInfo envVar in m_EnvVars)
            {
                foreach (uint value in envVar.m_AttributeValues)
                    Module1.AddToRecordList(envVar.m_pBuilder, &((EnvVar*)Module1.GetRecord(envVar.m_pBuilder))->AttributeValues, value);
                // An EnvVarNode carries the BA_REL_ BU_EV_REL_ values of its node and env var;
                // NodeTxFrameOrPDU and NodeRxSignal got theirs in Finish.
                foreach (EnvVarNodeInfo envVarNode in envVar.m_EnvVarNodes)
                    foreach (uint value in GetRelationAttributeValues(envVarNode.m_Node, envVar))
                        Module1.AddToRecordList(envVarNode.m_pBuilder, &((EnvVarNode*)Module1.GetRecord(envVarNode.m_pBuilder))->AttributeValues, value);
            }
        }

        // The BA_REL_ values of a node's relation to a frame, signal or env var.
        private static List<uint> GetRelationAttributeValues(NodeInfo node, object target)
        {
            List<uint> values;
            // Returns an empty list, never null, when the relation has no BA_REL_ value, so
            // callers can loop without a check.
            if (!node.m_RelationAttributeValues.TryGetValue(target, out values))
                return new List<uint>();
            return values;
        }

        // The node of a name (null for Vector__XXX, in EV_ also VECTOR__XXX; an error if BU_ has no such node).
        private NodeInfo FindNode(string name, int line)
        {
            // Either spelling returns null without an error, in every statement that calls this.
            if (name == NoNodeName || name == "VECTOR__XXX")
                return null;
            NodeInfo node;
            // An unknown name is reported and null is returned, so the caller drops that
            // reference.
            if (!m_NodesByName.TryGetValue(name, out node))
                AddError(line, "node " + name + " is not defined in BU_");
            return node;
        }

        private FrameInfo FindFrame(uint id, int line)
        {
            FrameInfo frame;
            // A frame can be found only after its BO_ has been read, so a reference to an id
            // defined later in the text is reported as undefined.
            if (!m_FramesByID.TryGetValue(id, out frame))
                AddError(line, "message id " + id + " is not defined");
            return frame;
        }

        private SignalInfo FindSignal(FrameInfo frame, string name, int line)
        {
            SignalInfo signal;
            // Looks only within the given frame; signals of the same name in other frames are
            // never matched.
            if (!frame.m_SignalsByName.TryGetValue(name, out signal))
                AddError(line, "message " + frame.m_Name + " has no signal " + name);
            return signal;
        }

        private EnvVarInfo FindEnvVar(string name, int line)
        {
            EnvVarInfo envVar;
            // Like frames, an env var is found only after its EV_ has been read.
            if (!m_EnvVarsByName.TryGetValue(name, out envVar))
                AddError(line, "environment variable " + name + " is not defined (EV_)");
            return envVar;
        }

        // The data length code of a frame of size bytes (CAN FD sizes above 8 bytes: codes 9 to 15).
        private static ushort GetDLC(uint size)
        {
            // Sizes up to 8 are their own code. Above that, each code covers a range: 9 to 12
            // bytes give 9, 33 to 48 give 14, and anything above 48 gives 15.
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

        #endregion
        #region Tokens

        private long ExpectLong(string what)
        {
            Token token = Expect(TokenType.Number, what);
            long value;
            // AllowLeadingSign accepts -5 but not 1.5 or 0x10, which raise a syntax error.
            if (!long.TryParse(token.Text, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out value))
                throw new SyntaxException(token.Line, "expected " + what + " (an integer), found " + Describe(token));
            return value;
        }

        private double ParseDouble(Token token)
        {
            double value;
            // NumberStyles.Float with the invariant culture reads -1.5 and 1e-3, using '.' as the
            // decimal point whatever the machine's locale.
            if (!double.TryParse(token.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                throw new SyntaxException(token.Line, "expected a number, found " + Describe(token));
            return value;
        }

        #endregion
    }
}
