/*
 * Writes blocks of BA_ attribute lines for nine network-management signals, one block per
 * attribute, with each line ending in that signal's value. The template first captures a node name
 * as a result tree fragment: the value of the first child element with a given qualified name, or
 * "Vector__XXX" when there is none. For each of seven attributes, BuildNmAttributePrefix captures
 * the line start followed by the context node's matching attribute value. WriteNmAttributeLines
 * then repeats that prefix nine times, inserting the node name into the AwakeRsn_ and WakeupRsn_
 * signal names.
 */
using System;
using System.Collections.Generic;
using System.Xml.XPath;
using System.Xml.Xsl.Runtime;

public static partial class SystemTemplate2DBC {
    private static void NmAttributesTemplate(XmlQueryRuntime runtime, XPathNavigator contextNode, double position, double last, IList<XPathNavigator> namespaces) {
        XmlQueryOutput output = runtime.Output;

        XmlQueryItemSequence nodeName = XmlQueryItemSequence.CreateOrReuse(null);
        // Output is redirected into a fragment until EndRtfConstruction, and the out parameter
        // swaps the writer, so every later write must use the reassigned output.
        runtime.StartRtfConstruction("file:///d:/Entwicklung/Converter/trunk/Converter/SystemTemplateToDBC/XSLT/NM_Signals.xslt", out output);
        XmlQueryNodeSequence nameElements = XmlQueryNodeSequence.CreateOrReuse(null);
        AttributeContentIterator children = default(AttributeContentIterator);
        children.Create(contextNode);
        while (children.MoveNext()) {
            // This pass only checks whether any matching element exists; the element's value is
            // read by the second pass below.
            if (children.Current.NodeType == XPathNodeType.Element && runtime.IsQNameEqual(children.Current, 153, 1)) {
                nameElements.AddClone(children.Current);
            }
        }
        // With no matching element, the fallback name "Vector__XXX" is written instead of an empty
        // string, so the signal names still get a suffix.
        if (runtime.DocOrderDistinct(nameElements).Count != 0) {
            XmlQueryNodeSequence firstElement = XmlQueryNodeSequence.CreateOrReuse(null);
            int matchCount = 0;
            AttributeContentIterator candidates = default(AttributeContentIterator);
            candidates.Create(contextNode);
            while (candidates.MoveNext()) {
                if (candidates.Current.NodeType == XPathNodeType.Element && runtime.IsQNameEqual(candidates.Current, 153, 1)) {
                    matchCount++;
                    // Only the first match in iteration order is kept, so with three matching
                    // elements only the first one's value becomes the node name.
                    if (XsltConvert.ToDouble(matchCount) == 1d) {
                        firstElement.AddClone(candidates.Current);
                    }
                }
            }
            IList<XPathNavigator> ordered = runtime.DocOrderDistinct(firstElement);
            output.WriteStringUnchecked(ordered.Count == 0 ? "" : ordered[0].Value);
        }
        else {
            output.WriteStringUnchecked("Vector__XXX");
        }
        // nodeName now holds the captured fragment, and output is back on the writer that was
        // active before StartRtfConstruction.
        nodeName.AddClone(runtime.EndRtfConstruction(out output));

        XmlQueryItemSequence snaLine = BuildNmAttributePrefix(runtime, contextNode, "BA_ \"GenSigSNA\" SG_ ", out output);
        WriteNmAttributeLines(output, snaLine, nodeName,
            "\"FFh\"", "\"3Fh\"", "\"FFh\"", "\"0h\"", "\"FFh\"", "\"1h\"", "\"FFh\"", "\"1h\"", "\"FFh\"");

        XmlQueryItemSequence startValueLine = BuildNmAttributePrefix(runtime, contextNode, "BA_ \"GenSigStartValue\" SG_ ", out output);
        WriteNmAttributeLines(output, startValueLine, nodeName,
            "255", "63", "255", "0", "255", "1", "255", "1", "255");

        XmlQueryItemSequence motorolaLine = BuildNmAttributePrefix(runtime, contextNode, "BA_ \"FlexKomIsMotorola\" SG_ ", out output);
        WriteNmAttributeLines(output, motorolaLine, nodeName,
            "1", "1", "1", "1", "1", "1", "1", "1", "1");

        XmlQueryItemSequence lengthLine = BuildNmAttributePrefix(runtime, contextNode, "BA_ \"FlexKomSigLaenge\" SG_ ", out output);
        WriteNmAttributeLines(output, lengthLine, nodeName,
            "32", "32", "32", "24", "24", "32", "8", "32", "32");

        XmlQueryItemSequence nameLine = BuildNmAttributePrefix(runtime, contextNode, "BA_ \"FlexKomSigName\" SG_ ", out output);
        // The node name is flattened to a string here because two FlexKomSigName values embed it
        // inside quoted text, such as "Awake_ECU1" for a node named ECU1.
        string nodeNameText = XsltConvert.ToString(nodeName);
        WriteNmAttributeLines(output, nameLine, nodeName,
            "\"NM\"", "\"NM\"", "\"NM\"", "\"Awake_" + nodeNameText + "\"", "\"Wakeup_" + nodeNameText + "\"", "\"NM\"", "\"Nw_Id\"", "\"NM\"", "\"NM\"");

        XmlQueryItemSequence startPosLine = BuildNmAttributePrefix(runtime, contextNode, "BA_ \"FlexKomSigStartPos\" SG_ ", out output);
        WriteNmAttributeLines(output, startPosLine, nodeName,
            "7", "7", "7", "39", "39", "7", "63", "7", "7");

        XmlQueryItemSequence flexStartValueLine = BuildNmAttributePrefix(runtime, contextNode, "BA_ \"FlexKomSigStartValue\" SG_ ", out output);
        WriteNmAttributeLines(output, flexStartValueLine, nodeName,
            "\"FFFFFFFFh\"", "\"FFFFFFFFh\"", "\"FFFFFFFFh\"", "\"000000h\"", "\"FFFF00h\"", "\"FFFFFFFFh\"", "\"FFh\"", "\"FFFFFFFFh\"", "\"FFFFFFFFh\"");
    }

    /// <summary>
    /// Returns a one-item sequence holding the prefix text, and hands the restored writer back to
    /// the caller through output.
    /// </summary>
    private static XmlQueryItemSequence BuildNmAttributePrefix(XmlQueryRuntime runtime, XPathNavigator contextNode, string prefix, out XmlQueryOutput output) {
        XmlQueryItemSequence line = XmlQueryItemSequence.CreateOrReuse(null);
        runtime.StartRtfConstruction("file:///d:/Entwicklung/Converter/trunk/Converter/SystemTemplateToDBC/XSLT/NM_Signals.xslt", out output);
        XmlQueryNodeSequence attributes = XmlQueryNodeSequence.CreateOrReuse(null);
        AttributeContentIterator content = default(AttributeContentIterator);
        content.Create(contextNode);
        while (content.MoveNext()) {
            if (content.Current.NodeType == XPathNodeType.Attribute && runtime.IsQNameEqual(content.Current, 43, 7)) {
                attributes.AddClone(content.Current);
            }
        }
        IList<XPathNavigator> ordered = runtime.DocOrderDistinct(attributes);
        // When the context node lacks the attribute, the line is just the prefix with nothing
        // appended.
        output.WriteStringUnchecked(string.Concat(prefix, ordered.Count == 0 ? "" : ordered[0].Value));
        line.AddClone(runtime.EndRtfConstruction(out output));
        return line;
    }

    /// <summary>
    /// The nine value arguments map by position to the nine signals in the fixed order of the
    /// writes below, so swapping two arguments assigns a value to the wrong signal.
    /// </summary>
    private static void WriteNmAttributeLines(XmlQueryOutput output, XmlQueryItemSequence linePrefix, XmlQueryItemSequence nodeName,
        string udSrv, string udLaunch, string successor, string awakeReason, string wakeupReason,
        string sleepAck, string networkId, string sleepInd, string mode) {
        // Each block starts with a newline and its last line has none, so consecutive blocks are
        // separated without a trailing blank line.
        output.WriteString("\n");
        WriteNmItemCopy(output, linePrefix);
        output.WriteString(" NM_Ud_Srv " + udSrv + ";\n");
        WriteNmItemCopy(output, linePrefix);
        output.WriteString(" NM_Ud_Launch " + udLaunch + ";\n");
        WriteNmItemCopy(output, linePrefix);
        output.WriteString(" NM_Successor " + successor + ";\n");
        WriteNmItemCopy(output, linePrefix);
        output.WriteString(" AwakeRsn_");
        // For prefix text P, node name ECU1 and awakeReason 24, this produces the line "P
        // AwakeRsn_ECU1 24;".
        WriteNmItemCopy(output, nodeName);
        output.WriteString(" " + awakeReason + ";\n");
        WriteNmItemCopy(output, linePrefix);
        output.WriteString(" WakeupRsn_");
        WriteNmItemCopy(output, nodeName);
        output.WriteString(" " + wakeupReason + ";\n");
        WriteNmItemCopy(output, linePrefix);
        output.WriteString(" NM_Sleep_Ack " + sleepAck + ";\n");
        WriteNmItemCopy(output, linePrefix);
        output.WriteString(" Nw_Id " + networkId + ";\n");
        WriteNmItemCopy(output, linePrefix);
        output.WriteString(" NM_Sleep_Ind " + sleepInd + ";\n");
        WriteNmItemCopy(output, linePrefix);
        output.WriteString(" NM_Mode " + mode + ";");
    }

    /// <summary>
    /// Copies the items into a fresh sequence and writes its string value as text, so the source
    /// sequence can be reused for every line.
    /// </summary>
    private static void WriteNmItemCopy(XmlQueryOutput output, XmlQueryItemSequence source) {
        XmlQueryItemSequence copy = XmlQueryItemSequence.CreateOrReuse(null);
        for (int index = 0; index < source.Count; index++) {
            copy.AddClone(source[index]);
        }
        output.WriteString(XsltConvert.ToString(copy));
    }
}
