/*
 * Turns the AUTOSAR System Template into the DBC text of one CAN cluster, with hand-written
 * methods that follow XSLT templates and run on XmlQueryRuntime. RootTemplate first has
 * MessageTemplate write one ar:MESSAGE per frame triggering into a result tree fragment, and
 * SignalTemplate adds one ar:SIGNAL per signal mapping, plus one per update bit. RootTemplate then
 * reads that tree back in several passes and writes the BU_, VAL_TABLE_, BO_/SG_, CM_,
 * BA_DEF_/BA_DEF_DEF_, BA_ and VAL_ sections in that order. References are looked up through the
 * ArPath key by ResolveReference, and Dereference reports the ones it cannot find through
 * NodeErrorTemplate. The small helpers at the end select elements by atomized name index, read
 * element and attribute text, and write attributes and elements to the runtime's current output.
 */
using System;
using System.Collections.Generic;
using System.Xml.XPath;
using System.Xml.Xsl.Runtime;

public static partial class SystemTemplate2DBC {

    /// <summary>
    /// Base URI handed to StartRtfConstruction when RootTemplate builds the Messages fragment.
    /// </summary>
    private const string BaseUri = "file:///d:/Entwicklung/Converter/trunk/Converter/SystemTemplateToDBC/XSLT/SystemTemplateToDBC.xslt";

    // <xsl:template match="/">: the DBC of the CAN cluster $ClusterName.
    private static void RootTemplate(XmlQueryRuntime runtime, XPathNavigator current, double position, double last, IList<XPathNavigator> namespaces) {
        // The runtime's current writer. StartRtfConstruction and EndRtfConstruction below swap it,
        // so anything written between those two calls goes into the fragment and not into the DBC
        // text.
        XmlQueryOutput output = runtime.Output;

        // <xsl:if test="not($ClusterPackage)"> <xsl:call-template name="Error"> ...
        if (XsltConvert.EnsureNodeSet(ClusterPackage(runtime)).Count == 0) {
            // Both location arguments are empty, and the message lists the clusters that do exist.
            // The return that follows leaves the output empty apart from whatever ErrorTemplate
            // writes.
            ErrorTemplate(runtime, current, position, last, namespaces, StringSequence(runtime, ""), StringSequence(runtime, ""),
                StringSequence(runtime, string.Concat("The System Template has no CAN cluster '", XsltConvert.ToString(ClusterName(runtime)), "'; its CAN clusters are: ", XsltFunctions.NormalizeSpace(XsltConvert.ToString(ClusterList(runtime))))));
            return;
        }

        // <xsl:variable name="Messages">: an ar:MESSAGE per frame triggering of $FrameTriggerings
        runtime.StartRtfConstruction(BaseUri, out output);
        // Each node of FrameTriggerings is a container. Its element children, taken in document
        // order by ChildElements, are the triggerings handed to MessageTemplate.
        IList<XPathNavigator> triggeringLists = XsltConvert.EnsureNodeSet(FrameTriggerings(runtime));
        for (int i = 0; i < triggeringLists.Count; i++) {
            IList<XPathNavigator> triggerings = ChildElements(runtime, triggeringLists[i]);
            for (int j = 0; j < triggerings.Count; j++) {
                // Keeps the runtime's current node in step with the template's context. Position
                // is j+1 out of triggerings.Count, so it starts again at 1 for each container.
                XmlQueryRuntime.OnCurrentNodeChanged(triggerings[j]);
                MessageTemplate(runtime, triggerings[j], j + 1, triggerings.Count, namespaces);
            }
        }
        // Closes the fragment and gives output back to the main writer. The fragment has to be
        // closed before the first DBC text is written below.
        XPathNavigator messageTree = runtime.EndRtfConstruction(out output);
        // msxsl:node-set($Messages)/ar:MESSAGE
        IList<XPathNavigator> messages = runtime.DocOrderDistinct(SelectElements(runtime, XsltConvert.ToNode(messageTree), 74));

        // <xsl:variable name="Ecus">: the ECU-INSTANCEs whose frame ports the frame triggerings use
        XmlQueryNodeSequence ecuSequence = XmlQueryNodeSequence.CreateOrReuse(null);
        for (int i = 0; i < triggeringLists.Count; i++) {
            IList<XPathNavigator> triggerings = ChildElements(runtime, triggeringLists[i]);
            for (int j = 0; j < triggerings.Count; j++) {
                IList<XPathNavigator> portReferences = SelectPath(runtime, triggerings[j], 11, 12);
                for (int k = 0; k < portReferences.Count; k++) {
                    XPathNavigator ecu = AncestorElement(runtime, ResolveReference(runtime, portReferences[k]), 14);
                    if (ecu != null) {
                        ecuSequence.AddClone(ecu);
                    }
                }
            }
        }
        // An ECU reached through several ports is listed once, in document order. Because of this,
        // every later pass over ecus meets each ECU only once.
        IList<XPathNavigator> ecus = runtime.DocOrderDistinct(ecuSequence);

        output.WriteString("VERSION \"");
        output.WriteString(XsltConvert.ToString(Version(runtime)));
        // Fixed NS_ block and an empty BS_ section. The ECU names then follow the "BU_:" on the
        // same line, each after a space, for example "BU_: ECU1 ECU2".
        output.WriteString("\"\n\n\nNS_ :\n\tNS_DESC_\n\tCM_\n\tBA_DEF_\n\tBA_\n\tVAL_\n\tCAT_DEF_\n\tCAT_\n\tFILTER\n\tBA_DEF_DEF_\n\tEV_DATA_\n\tENVVAR_DATA_\n\tSGTYPE_\n\tSGTYPE_VAL_\n\tBA_DEF_SGTYPE_\n\tBA_SGTYPE_\n\tSIG_TYPE_REF_\n\tVAL_TABLE_\n\tSIG_GROUP_\n\tSIG_VALTYPE_\n\tSIGTYPE_VALTYPE_\n\tBO_TX_BU_\n\tBA_DEF_REL_\n\tBA_REL_\n\tBA_DEF_DEF_REL_\n\tBU_SG_REL_\n\tBU_EV_REL_\n\tBU_BO_REL_\n\tSG_MUL_VAL_\n\nBS_:\n\nBU_:");
        for (int i = 0; i < ecus.Count; i++) {
            output.WriteString(" ");
            output.WriteString(ElementValue(runtime, ecus[i], 5));
        }

        // VAL_TABLE_: the value tables of the COMPU-METHODs, each once
        output.WriteString("\n");
        // Table names already written. A table is written once, on its first appearance, and its
        // text comes from the first signal that uses it.
        List<string> tableNames = new List<string>();
        for (int i = 0; i < messages.Count; i++) {
            IList<XPathNavigator> signals = SelectElements(runtime, messages[i], 51);
            for (int j = 0; j < signals.Count; j++) {
                IList<XPathNavigator> tables = SelectElements(runtime, signals[j], 58, 2);
                // The table's name is attribute 5 of its first element (name 58, namespace 2),
                // which SignalTemplate copies from the compu method's element 5. Signals without a
                // table, or with an empty name, are skipped.
                string tableName = tables.Count == 0 ? "" : NamedAttributeValue(runtime, tables[0], 5);
                if (tableName.Length != 0 && !tableNames.Contains(tableName)) {
                    tableNames.Add(tableName);
                    // The table text is the list of value and quoted text pairs that
                    // SignalTemplate built, for example "VAL_TABLE_ Gears 0 "P" 1 "R" ;".
                    output.WriteString(string.Concat("\nVAL_TABLE_ ", tableName, " ", tables[0].Value, ";"));
                }
            }
        }

        // BO_ and SG_
        for (int i = 0; i < messages.Count; i++) {
            XPathNavigator message = messages[i];
            IList<XPathNavigator> senders = SelectElements(runtime, message, 153);
            // Writes the identifier (attribute 43), the name (attribute 5) and attribute 29, which
            // MessageTemplate filled from the frame's element 17, then the first sender, or
            // Vector__XXX when the message has none. Example: "BO_ 2147483904 Frame1: 8 ECU1".
            output.WriteString(string.Concat("\n\nBO_ ", NamedAttributeValue(runtime, message, 43), " ", NamedAttributeValue(runtime, message, 5), ": ", NamedAttributeValue(runtime, message, 29), " ", senders.Count == 0 ? "Vector__XXX" : senders[0].Value));
            // Messages with attribute 56 set to "true" have no ar:SIGNAL children, because
            // MessageTemplate skips them when isNm. NmSignalsTemplate writes their SG_ lines
            // instead, and continue skips the regular loop.
            if (NamedAttributeValue(runtime, message, 56) == "true") {
                NmSignalsTemplate(runtime, message, i + 1, messages.Count, namespaces);
                continue;
            }
            // Worked out once per message; every SG_ line of the message ends with the same
            // receiver list.
            string receivers = Receivers(runtime, message);
            IList<XPathNavigator> signals = SelectElements(runtime, message, 51);
            for (int j = 0; j < signals.Count; j++) {
                XPathNavigator signal = signals[j];
                // Writes the name, then start bit|length@byte order and sign. With the following
                // line this gives for example " SG_ Speed : 19|8@1+ (0.5,-40) [-40|87.5] "km/h"
                // ECU2".
                output.WriteString(string.Concat("\n SG_ ", NamedAttributeValue(runtime, signal, 5), " : ", NamedAttributeValue(runtime, signal, 53), "|", NamedAttributeValue(runtime, signal, 29), "@", NamedAttributeValue(runtime, signal, 54), NamedAttributeValue(runtime, signal, 55), " "));
                // Element 57 holds the "(factor,offset) [min|max]" text and element 59 the quoted
                // unit, both in namespace 2. For boolean codings, this line prints whatever
                // BooleanCodingTemplate put into the signal.
                output.WriteString(string.Concat(ElementValue(runtime, signal, 57, 2), ElementValue(runtime, signal, 59, 2), receivers));
            }
        }

        // CM_
        output.WriteString("\n\n");
        for (int i = 0; i < ecus.Count; i++) {
            // ECU comments use the same path (49, then 50) that frames and system signals use for
            // their comments. Only the first comment found is written.
            IList<XPathNavigator> comments = SelectPath(runtime, ecus[i], 49, 50);
            if (comments.Count != 0) {
                output.WriteString(string.Concat("\nCM_ BU_ ", ElementValue(runtime, ecus[i], 5), " \""));
                // CommentTextTemplate writes the text between the quotes. Position and last are
                // fixed at 1 because the call is made for a single node.
                CommentTextTemplate(runtime, comments[0], 1d, 1d, namespaces);
                output.WriteString("\";");
            }
        }
        for (int i = 0; i < messages.Count; i++) {
            // Read once per message, so the CM_ SG_ lines of its signals carry the message's
            // identifier, as DBC expects.
            string identifier = NamedAttributeValue(runtime, messages[i], 43);
            IList<XPathNavigator> comments = SelectElements(runtime, messages[i], 52);
            if (comments.Count != 0) {
                output.WriteString(string.Concat("\nCM_ BO_ ", identifier, " \""));
                CommentTextTemplate(runtime, comments[0], 1d, 1d, namespaces);
                output.WriteString("\";");
            }
            IList<XPathNavigator> signals = SelectElements(runtime, messages[i], 51);
            for (int j = 0; j < signals.Count; j++) {
                comments = SelectElements(runtime, signals[j], 52);
                if (comments.Count != 0) {
                    output.WriteString(string.Concat("\nCM_ SG_ ", identifier, " ", NamedAttributeValue(runtime, signals[j], 5), " \""));
                    CommentTextTemplate(runtime, comments[0], 1d, 1d, namespaces);
                    output.WriteString("\";");
                }
            }
        }

        // BA_DEF_ and BA_DEF_DEF_ of the attributes written below
        output.WriteString("\nBA_DEF_  \"DBName\" STRING ;\nBA_DEF_ BO_  \"DiagState\" ENUM  \"No\",\"Yes\";\nBA_DEF_ BO_  \"DiagRequest\" ENUM  \"No\",\"Yes\";\nBA_DEF_ BO_  \"DiagResponse\" ENUM  \"No\",\"Yes\";");
        output.WriteString("\nBA_DEF_ SG_  \"GenSigSNA\" STRING ;\nBA_DEF_ SG_  \"GenSigStartValue\" INT 0 2147483647;\nBA_DEF_ SG_  \"FlexKomIsMotorola\" INT 0 1;\nBA_DEF_ SG_  \"FlexKomSigLaenge\" INT 0 64;\nBA_DEF_ SG_  \"FlexKomSigName\" STRING ;\nBA_DEF_ SG_  \"FlexKomSigStartPos\" INT 0 63;\nBA_DEF_ SG_  \"FlexKomSigStartValue\" STRING ;");
        output.WriteString("\nBA_DEF_DEF_  \"DBName\" \"\";\nBA_DEF_DEF_  \"DiagState\" \"No\";\nBA_DEF_DEF_  \"DiagRequest\" \"No\";\nBA_DEF_DEF_  \"DiagResponse\" \"No\";");
        output.WriteString("\nBA_DEF_DEF_  \"GenSigSNA\" \"\";\nBA_DEF_DEF_  \"GenSigStartValue\" 0;\nBA_DEF_DEF_  \"FlexKomIsMotorola\" 0;\nBA_DEF_DEF_  \"FlexKomSigLaenge\" 0;\nBA_DEF_DEF_  \"FlexKomSigName\" \"\";\nBA_DEF_DEF_  \"FlexKomSigStartPos\" 0;\nBA_DEF_DEF_  \"FlexKomSigStartValue\" \"\";");

        // BA_: the network's name ($CANoe_Cluster, else $ClusterName), the Diag attributes of every frame, the NM block's attributes
        string databaseName = XsltConvert.ToString(CANoe_Cluster(runtime));
        // DBName falls back to the cluster name. For example, an empty CANoe_Cluster and a
        // ClusterName of "Body" give BA_ "DBName" "Body";.
        output.WriteString(string.Concat("\nBA_ \"DBName\" \"", databaseName.Length != 0 ? databaseName : XsltConvert.ToString(ClusterName(runtime)), "\";"));
        for (int i = 0; i < messages.Count; i++) {
            // DiagAttributeLinesTemplate runs for every message, NM or not. NmAttributesTemplate
            // runs only for messages with attribute 56 set to "true".
            DiagAttributeLinesTemplate(runtime, messages[i], i + 1, messages.Count, namespaces);
            if (NamedAttributeValue(runtime, messages[i], 56) == "true") {
                NmAttributesTemplate(runtime, messages[i], i + 1, messages.Count, namespaces);
            }
        }

        // VAL_
        output.WriteString("\n");
        for (int i = 0; i < messages.Count; i++) {
            IList<XPathNavigator> signals = SelectElements(runtime, messages[i], 51);
            for (int j = 0; j < signals.Count; j++) {
                IList<XPathNavigator> tables = SelectElements(runtime, signals[j], 58, 2);
                if (tables.Count != 0) {
                    // Reuses the same table text as VAL_TABLE_, but per signal and keyed by the
                    // message identifier. Example: VAL_ 256 Gear 0 "P" 1 "R" ;.
                    output.WriteString(string.Concat("\nVAL_ ", NamedAttributeValue(runtime, messages[i], 43), " ", NamedAttributeValue(runtime, signals[j], 5), " ", tables[0].Value, ";"));
                }
            }
            if (NamedAttributeValue(runtime, messages[i], 56) == "true") {
                NmValuesTemplate(runtime, messages[i], i + 1, messages.Count, namespaces);
            }
        }
        // Ends the file on a newline after the last VAL_ line.
        output.WriteString("\n");
    }

    // <xsl:template name="Message">: the ar:MESSAGE of the CAN-FRAME-TRIGGERING current, with its ar:SIGNALs.
    private static void MessageTemplate(XmlQueryRuntime runtime, XPathNavigator current, double position, double last, IList<XPathNavigator> namespaces) {
        // Here output is the fragment writer, because RootTemplate calls this method between
        // StartRtfConstruction and EndRtfConstruction.
        XmlQueryOutput output = runtime.Output;
        // If the frame reference (element 8) is missing or cannot be found, the method returns
        // before writing ar:MESSAGE. The frame is then missing from every section of the DBC.
        XPathNavigator frame = Dereference(runtime, FirstOf(SelectElements(runtime, current, 8)), position, last, namespaces);
        if (frame == null) {
            return;
        }
        string frameName = ElementValue(runtime, frame, 5);

        // The resolved frame ports, gathered once and walked twice below. Ports whose reference
        // cannot be found are reported and left out.
        XmlQueryNodeSequence ports = XmlQueryNodeSequence.CreateOrReuse(null);
        IList<XPathNavigator> portReferences = SelectPath(runtime, current, 11, 12);
        for (int i = 0; i < portReferences.Count; i++) {
            XPathNavigator port = Dereference(runtime, portReferences[i], position, last, namespaces);
            if (port != null) {
                ports.AddClone(port);
            }
        }

        XmlQueryNodeSequence pduMappings = XmlQueryNodeSequence.CreateOrReuse(null);
        XmlQueryNodeSequence pdus = XmlQueryNodeSequence.CreateOrReuse(null);
        bool isNm = false;
        // Only mappings whose PDU can be found are kept. pduMappings[i] stays paired with pdus[i],
        // and the signal loop relies on this pairing to read each PDU's bit offset.
        IList<XPathNavigator> mappings = SelectPath(runtime, frame, 18, 19);
        for (int i = 0; i < mappings.Count; i++) {
            XPathNavigator pdu = Dereference(runtime, FirstOf(SelectElements(runtime, mappings[i], 20)), position, last, namespaces);
            if (pdu != null) {
                pduMappings.AddClone(mappings[i]);
                pdus.AddClone(pdu);
                // One PDU with name 22 in namespace 1 marks the whole frame as NM. Its signals are
                // then not written here.
                isNm = isNm || runtime.IsQNameEqual(pdu, 22, 1);
            }
        }

        // XPath number conversion: a missing or non-numeric value gives NaN, which is written as
        // "NaN".
        double identifier = XsltConvert.ToDouble(ElementValue(runtime, current, 9));
        if (ElementValue(runtime, current, 10) == "EXTENDED") {
            // Sets bit 31, the DBC marker of an extended identifier. Example: 256 becomes 256 +
            // 2147483648 = 2147483904.
            identifier = identifier + 2147483648d;
        }

        // Attributes have to be written right after the start element and before any child element
        // or text. That is why every WriteNamedAttribute call comes before the first
        // WriteTextElement.
        output.WriteStartElement("ar", runtime.GetAtomizedName(74), runtime.GetAtomizedName(1));
        output.WriteStartAttributeLocalName(runtime.GetAtomizedName(5));
        // DbcNameTemplate writes the content of the name attribute. Its "false" argument is the
        // one that SignalTemplate's update bit path sets to "true".
        DbcNameTemplate(runtime, current, position, last, namespaces, StringSequence(runtime, frameName), StringSequence(runtime, "false"));
        output.WriteEndAttribute();
        WriteNamedAttribute(runtime, output, 43, XsltConvert.ToString(identifier));
        WriteNamedAttribute(runtime, output, 29, ElementValue(runtime, frame, 17));
        if (isNm) {
            WriteNamedAttribute(runtime, output, 56, "true");
        }
        DiagAttributesTemplate(runtime, current, position, last, namespaces, StringSequence(runtime, frameName));

        // the ECUs of the frame ports: OUT sends, IN receives
        for (int i = 0; i < ports.Count; i++) {
            // All senders (OUT) are written before all receivers (IN). RootTemplate uses only the
            // first sender for BO_, and Receivers joins all the IN elements.
            if (ElementValue(runtime, ports[i], 13) == "OUT") {
                WriteTextElement(runtime, output, 153, 1, ElementValue(runtime, AncestorElement(runtime, ports[i], 14), 5));
            }
        }
        for (int i = 0; i < ports.Count; i++) {
            if (ElementValue(runtime, ports[i], 13) == "IN") {
                WriteTextElement(runtime, output, 154, 1, ElementValue(runtime, AncestorElement(runtime, ports[i], 14), 5));
            }
        }

        IList<XPathNavigator> comments = SelectPath(runtime, frame, 49, 50);
        if (comments.Count != 0) {
            WriteTextElement(runtime, output, 52, 1, comments[0].Value);
        }

        if (!isNm) {
            for (int i = 0; i < pdus.Count; i++) {
                // The PDU's bit offset within the frame, taken from element 21 of its mapping.
                // SignalTemplate adds each signal's own element 21 to it. With offset 16 and
                // position 3, the start bit is 19.
                double offset = XsltConvert.ToDouble(ElementValue(runtime, pduMappings[i], 21));
                IList<XPathNavigator> signalMappings = SelectPath(runtime, pdus[i], 23, 24);
                for (int j = 0; j < signalMappings.Count; j++) {
                    XmlQueryRuntime.OnCurrentNodeChanged(signalMappings[j]);
                    // Position counts the signal mappings of one PDU and starts again at 1 for the
                    // next PDU.
                    SignalTemplate(runtime, signalMappings[j], j + 1, signalMappings.Count, namespaces, offset);
                }
            }
        }
        output.WriteEndElement();
    }

    // <xsl:template name="Signal">: the ar:SIGNAL of the I-SIGNAL-TO-I-PDU-MAPPING current (and of its update bit),
    // the PDU starting at bit $offset of the frame.
    private static void SignalTemplate(XmlQueryRuntime runtime, XPathNavigator current, double position, double last, IList<XPathNavigator> namespaces, double offset) {
        XmlQueryOutput output = runtime.Output;
        // Follows the chain: signal mapping, then signal (26), then system signal (28). A later
        // step is taken only if the earlier one was found.
        XPathNavigator signal = Dereference(runtime, FirstOf(SelectElements(runtime, current, 26)), position, last, namespaces);
        XPathNavigator systemSignal = signal == null ? null : Dereference(runtime, FirstOf(SelectElements(runtime, signal, 28)), position, last, namespaces);
        // Without a signal or a system signal, nothing is written, not even the update bit signal.
        if (systemSignal == null) {
            return;
        }
        // The data type, compu method and unit are optional. A missing one leaves the scale at 1
        // and 0, the limits at [0|0], the unit empty and no value table.
        XPathNavigator dataType = Dereference(runtime, FirstOf(SelectElements(runtime, systemSignal, 30)), position, last, namespaces);
        XPathNavigator compuMethod = dataType == null ? null : Dereference(runtime, FirstOf(SelectPath(runtime, dataType, 34, 35)), position, last, namespaces);
        XPathNavigator unit = compuMethod == null ? null : Dereference(runtime, FirstOf(SelectElements(runtime, compuMethod, 36)), position, last, namespaces);
        string name = ElementValue(runtime, signal, 5);

        // START-POSITION is the bit of the least significant bit (MOST-SIGNIFICANT-BYTE-LAST) or of the most significant one
        // (MOST-SIGNIFICANT-BYTE-FIRST), numbered as in DBC (byte * 8 + bit in byte): DBC's start bit in both byte orders.
        double length = XsltConvert.ToDouble(ElementValue(runtime, systemSignal, 29));
        double startBit = offset + XsltConvert.ToDouble(ElementValue(runtime, current, 21));
        // Any other value, a missing one included, is written as Intel byte order.
        bool motorola = ElementValue(runtime, current, 25) == "MOST-SIGNIFICANT-BYTE-FIRST";

        // COMPU-RATIONAL-COEFFS: phys = (V0 + V1 * raw) / D0; COMPU-CONST/VT: the value table
        double factor = 1d;
        double shift = 0d;
        string valueTable = "";
        // Empty when there is no compu method, so the value table stays empty and factor 1 and
        // shift 0 stay in place. If several scales have coefficients, the last one wins.
        IList<XPathNavigator> scales = compuMethod == null ? (IList<XPathNavigator>)XmlQueryNodeSequence.Empty : SelectPath(runtime, compuMethod, 38, 39, 40);
        for (int i = 0; i < scales.Count; i++) {
            IList<XPathNavigator> coefficients = SelectElements(runtime, scales[i], 42);
            if (coefficients.Count != 0) {
                IList<XPathNavigator> numerator = SelectPath(runtime, coefficients[0], 44, 46);
                IList<XPathNavigator> denominator = SelectPath(runtime, coefficients[0], 45, 46);
                // A missing denominator divides by 1.
                double divisor = denominator.Count == 0 ? 1d : XsltConvert.ToDouble(denominator[0].Value);
                shift = (numerator.Count == 0 ? 0d : XsltConvert.ToDouble(numerator[0].Value)) / divisor;
                // Example: V0 = -40, V1 = 0.5, D0 = 1 gives shift -40 and factor 0.5. A missing V1
                // gives factor 1/D0.
                factor = (numerator.Count < 2 ? 1d : XsltConvert.ToDouble(numerator[1].Value)) / divisor;
            }
            IList<XPathNavigator> texts = SelectPath(runtime, scales[i], 47, 48);
            if (texts.Count != 0) {
                // Appends a value followed by its quoted text and a space. The value is the
                // scale's element 32, the same name index read below as the data type's lower
                // limit. Example: "0 "P" 1 "R" ".
                valueTable = string.Concat(valueTable, ElementValue(runtime, scales[i], 32), " \"", texts[0].Value, "\" ");
            }
        }
        // NaN when there is no data type, or when its limit is missing or not a number.
        double lower = dataType == null ? double.NaN : XsltConvert.ToDouble(ElementValue(runtime, dataType, 32));
        double upper = dataType == null ? double.NaN : XsltConvert.ToDouble(ElementValue(runtime, dataType, 33));
        // The physical range is written only if both limits are numbers. Otherwise the range is
        // [0|0].
        bool hasLimits = !double.IsNaN(lower) && !double.IsNaN(upper);

        output.WriteStartElement("ar", runtime.GetAtomizedName(51), runtime.GetAtomizedName(1));
        output.WriteStartAttributeLocalName(runtime.GetAtomizedName(5));
        DbcNameTemplate(runtime, current, position, last, namespaces, StringSequence(runtime, name), StringSequence(runtime, "false"));
        output.WriteEndAttribute();
        WriteNamedAttribute(runtime, output, 53, XsltConvert.ToString(startBit));
        WriteNamedAttribute(runtime, output, 29, XsltConvert.ToString(length));
        // DBC byte order flag: 0 for Motorola, 1 for Intel.
        WriteNamedAttribute(runtime, output, 54, motorola ? "0" : "1");
        // NaN compares false, so a signal without a lower limit is written as unsigned.
        WriteNamedAttribute(runtime, output, 55, lower < 0d ? "-" : "+");
        // A data type with name 31 in namespace 1 is written through BooleanCodingTemplate. This
        // replaces the scale, the unit and the value table.
        if (dataType != null && runtime.IsQNameEqual(dataType, 31, 1)) {
            BooleanCodingTemplate(runtime, current, position, last, namespaces);
        }
        else {
            // Example: lower 0, upper 255, factor 0.5, shift -40 gives "(0.5,-40) [-40|87.5]".
            WriteTextElement(runtime, output, 57, 2, string.Concat("(", XsltConvert.ToString(factor), ",", XsltConvert.ToString(shift), ") [",
                XsltConvert.ToString(hasLimits ? lower * factor + shift : 0d), "|", XsltConvert.ToString(hasLimits ? upper * factor + shift : 0d), "]"));
            WriteTextElement(runtime, output, 59, 2, string.Concat(" \"", unit == null ? "" : ElementValue(runtime, unit, 37), "\" "));
            if (valueTable.Length != 0) {
                output.WriteStartElement("ar", runtime.GetAtomizedName(58), runtime.GetAtomizedName(2));
                // compuMethod cannot be null here, because valueTable is filled only from
                // compuMethod's scales. Its element 5 becomes the table name that RootTemplate
                // removes duplicates by.
                WriteNamedAttribute(runtime, output, 5, ElementValue(runtime, compuMethod, 5));
                output.WriteString(valueTable);
                output.WriteEndElement();
            }
        }
        IList<XPathNavigator> comments = SelectPath(runtime, systemSignal, 49, 50);
        if (comments.Count != 0) {
            WriteTextElement(runtime, output, 52, 1, comments[0].Value);
        }
        // Closes the signal before the update bit, so the update bit becomes a sibling ar:SIGNAL
        // of the same message.
        output.WriteEndElement();

        // <xsl:if test="ar:UPDATE-INDICATION-BIT-POSITION">: the update bit, a boolean signal
        IList<XPathNavigator> updateBits = SelectElements(runtime, current, 27);
        if (updateBits.Count != 0) {
            output.WriteStartElement("ar", runtime.GetAtomizedName(51), runtime.GetAtomizedName(1));
            output.WriteStartAttributeLocalName(runtime.GetAtomizedName(5));
            DbcNameTemplate(runtime, current, position, last, namespaces, StringSequence(runtime, name), StringSequence(runtime, "true"));
            output.WriteEndAttribute();
            // The update bit is counted from the PDU's offset alone. Offset 16 with bit position 7
            // gives start bit 23.
            WriteNamedAttribute(runtime, output, 53, XsltConvert.ToString(offset + XsltConvert.ToDouble(updateBits[0].Value)));
            WriteNamedAttribute(runtime, output, 29, "1");
            WriteNamedAttribute(runtime, output, 54, "1");
            WriteNamedAttribute(runtime, output, 55, "+");
            BooleanCodingTemplate(runtime, current, position, last, namespaces);
            output.WriteEndElement();
        }
    }

    // The element that the AUTOSAR reference names (key('ArPath', .)); an error into the feedback channel when there is none.
    private static XPathNavigator Dereference(XmlQueryRuntime runtime, XPathNavigator reference, double position, double last, IList<XPathNavigator> namespaces) {
        // A missing optional reference gives null without any error.
        if (reference == null) {
            return null;
        }
        XPathNavigator target = ResolveReference(runtime, reference);
        if (target == null) {
            // The error points at the element that holds the reference. The navigator is cloned so
            // that MoveToParent leaves the caller's reference where it was.
            XPathNavigator owner = reference.Clone();
            owner.MoveToParent();
            NodeErrorTemplate(runtime, owner, position, last, namespaces, StringSequence(runtime, ""), StringSequence(runtime, reference.LocalName),
                StringSequence(runtime, string.Concat("The reference '", XsltFunctions.NormalizeSpace(reference.Value), "' names no element of the System Template.")));
        }
        // The result is null after an error has been reported. Each caller checks for null before
        // going on.
        return target;
    }

    private static XPathNavigator ResolveReference(XmlQueryRuntime runtime, XPathNavigator reference) {
        XmlQueryOutput output;
        // Key writes its matches into the sequence started here, and EndSequenceConstruction
        // collects them and restores the writer.
        runtime.StartSequenceConstruction(out output);
        XPathNavigator documentRoot = SyncToNavigator(null, reference);
        // The ArPath key is looked up from the document root, so a reference can be found from any
        // node.
        documentRoot.MoveToRoot();
        Key(runtime, "ArPath", runtime.ParseTagName("ArPath", 7), XsltFunctions.NormalizeSpace(reference.Value), documentRoot);
        IList<XPathItem> targets = runtime.EndSequenceConstruction(out output);
        // Only the first match is used.
        return targets.Count == 0 ? null : (XPathNavigator)targets[0];
    }

    private static string Receivers(XmlQueryRuntime runtime, XPathNavigator message) {
        IList<XPathNavigator> receivers = SelectElements(runtime, message, 154);
        string text = "";
        for (int i = 0; i < receivers.Count; i++) {
            text = string.Concat(text, i == 0 ? "" : ",", receivers[i].Value);
        }
        // Example: receivers ECU2 and ECU3 give "ECU2,ECU3". No receivers give Vector__XXX.
        return text.Length == 0 ? "Vector__XXX" : text;
    }

    /// <summary>
    /// Matches the local name and namespace by atomized index. The iterator also yields attributes,
    /// so the element test is what keeps only child elements. The result is not put in document
    /// order here.
    /// </summary>
    private static XmlQueryNodeSequence SelectElements(XmlQueryRuntime runtime, XPathNavigator context, int localNameIndex, int namespaceIndex) {
        XmlQueryNodeSequence result = XmlQueryNodeSequence.CreateOrReuse(null);
        AttributeContentIterator iterator = new AttributeContentIterator();
        iterator.Create(context);
        while (iterator.MoveNext()) {
            if (iterator.Current.NodeType == XPathNodeType.Element && runtime.IsQNameEqual(iterator.Current, localNameIndex, namespaceIndex)) {
                result.AddClone(iterator.Current);
            }
        }
        return result;
    }

    // context/step1/step2/...: child elements in the AUTOSAR namespace
    private static IList<XPathNavigator> SelectPath(XmlQueryRuntime runtime, XPathNavigator context, params int[] localNameIndices) {
        // Takes one step per index and puts each step in document order without duplicates.
        // Example: SelectPath(x, 11, 12) gives x's children 11, then their children 12. A step
        // with no match ends in an empty list.
        IList<XPathNavigator> nodes = new XPathNavigator[] { context };
        for (int step = 0; step < localNameIndices.Length; step++) {
            XmlQueryNodeSequence children = XmlQueryNodeSequence.CreateOrReuse(null);
            for (int i = 0; i < nodes.Count; i++) {
                IList<XPathNavigator> matches = SelectElements(runtime, nodes[i], localNameIndices[step]);
                for (int j = 0; j < matches.Count; j++) {
                    children.AddClone(matches[j]);
                }
            }
            nodes = runtime.DocOrderDistinct(children);
        }
        return nodes;
    }

    /// <summary>
    /// All element children of context, in document order without duplicates, whatever their name.
    /// </summary>
    private static IList<XPathNavigator> ChildElements(XmlQueryRuntime runtime, XPathNavigator context) {
        XmlQueryNodeSequence result = XmlQueryNodeSequence.CreateOrReuse(null);
        AttributeContentIterator iterator = new AttributeContentIterator();
        iterator.Create(context);
        while (iterator.MoveNext()) {
            if (iterator.Current.NodeType == XPathNodeType.Element) {
                result.AddClone(iterator.Current);
            }
        }
        return runtime.DocOrderDistinct(result);
    }

    private static XPathNavigator AncestorElement(XmlQueryRuntime runtime, XPathNavigator context, int localNameIndex) {
        if (context == null) {
            return null;
        }
        AncestorIterator ancestors = default(AncestorIterator);
        // The false argument leaves context itself out, so the search starts at its parent and
        // returns the nearest ancestor with the given name in namespace 1.
        ancestors.Create(context, runtime.GetTypeFilter(XPathNodeType.Element), false);
        while (ancestors.MoveNext()) {
            if (runtime.IsQNameEqual(ancestors.Current, localNameIndex, 1)) {
                // A clone, so that the result stays put when the iterator moves on.
                return ancestors.Current.Clone();
            }
        }
        return null;
    }

    private static XPathNavigator FirstOf(IList<XPathNavigator> nodes) {
        return nodes.Count == 0 ? null : nodes[0];
    }

    // normalize-space(ar:X)
    private static string ElementValue(XmlQueryRuntime runtime, XPathNavigator context, int localNameIndex) {
        // Fixed to namespace 1, with normalize-space applied. The four-argument form returns the
        // raw text instead.
        return XsltFunctions.NormalizeSpace(ElementValue(runtime, context, localNameIndex, 1));
    }

    private static string ElementValue(XmlQueryRuntime runtime, XPathNavigator context, int localNameIndex, int namespaceIndex) {
        if (context == null) {
            return "";
        }
        IList<XPathNavigator> elements = SelectElements(runtime, context, localNameIndex, namespaceIndex);
        // The text of the first match. A null context or no match gives an empty string.
        return elements.Count == 0 ? "" : elements[0].Value;
    }

    private static string NamedAttributeValue(XmlQueryRuntime runtime, XPathNavigator context, int localNameIndex) {
        AttributeIterator iterator = default(AttributeIterator);
        iterator.Create(context);
        while (iterator.MoveNext()) {
            // Looks only for attributes in namespace 7. A missing attribute gives an empty string,
            // so the == "true" checks fail on messages without attribute 56.
            if (runtime.IsQNameEqual(iterator.Current, localNameIndex, 7)) {
                return iterator.Current.Value;
            }
        }
        return "";
    }

    private static void WriteNamedAttribute(XmlQueryRuntime runtime, XmlQueryOutput output, int localNameIndex, string value) {
        // Valid only while an element start is open and no content has been written yet.
        output.WriteStartAttributeLocalName(runtime.GetAtomizedName(localNameIndex));
        output.WriteString(value);
        output.WriteEndAttribute();
    }

    private static void WriteTextElement(XmlQueryRuntime runtime, XmlQueryOutput output, int localNameIndex, int namespaceIndex, string text) {
        // Every element written this way takes the "ar" prefix, with the namespace given by
        // namespaceIndex.
        output.WriteStartElement("ar", runtime.GetAtomizedName(localNameIndex), runtime.GetAtomizedName(namespaceIndex));
        output.WriteString(text);
        output.WriteEndElement();
    }

    private static XmlQueryItemSequence StringSequence(XmlQueryRuntime runtime, string text) {
        // Wraps a string as a one-item sequence, the form the templates' parameters take.
        return XmlQueryItemSequence.CreateOrReuse(null, XmlILStorageConverter.StringToAtomicValue(text, 1, runtime));
    }
}
