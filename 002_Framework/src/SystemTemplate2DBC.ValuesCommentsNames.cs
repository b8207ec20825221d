/*
 * Writes text fragments to the runtime's output for the node passed as current: value tables that
 * give names to signal codes, a comment string with quotes replaced and length capped, and a name
 * with length capped. Two helpers scan the node with an AttributeContentIterator, put the matches
 * into document order and return the value of the first match, or an empty string when nothing
 * matches. The name template shortens long names by adding the result of the external late-bound
 * function GetShortNameCounter. ShortNameCounterArgument builds the sequence passed to that
 * function.
 */
using System;
using System.Collections;
using System.Xml.Schema;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Xml.Xsl.Runtime;
using System.Collections.Generic;

public static partial class SystemTemplate2DBC {

    private static void NmValuesTemplate(XmlQueryRuntime runtime, XPathNavigator current, double position, double last, IList<XPathNavigator> namespaces) {
      XmlQueryOutput output = runtime.Output;
      // The attribute value is looked up again before each of the five VAL_ lines. The first
      // string opens with a newline, and every line but the last ends with a newline, so each
      // following VAL_ starts on its own line.
      output.WriteString("\nVAL_ ");
      output.WriteString(FirstNamedAttributeValue(runtime, current));
      output.WriteString(" NM_Ud_Srv 1 \"DATA_OK\" 2 \"WAKEUP_SA\" 5 \"SBC_STAT_BC\" 15 \"AWAKE_BC\" 255 \"SNA\";\nVAL_ ");
      output.WriteString(FirstNamedAttributeValue(runtime, current));
      output.WriteString(" NM_Ud_Launch 4 \"BROADCAST\" 63 \"SNA\";\nVAL_ ");
      output.WriteString(FirstNamedAttributeValue(runtime, current));
      output.WriteString(" NM_Successor 255 \"SNA\";\nVAL_ ");
      output.WriteString(FirstNamedAttributeValue(runtime, current));
      output.WriteString(" Nw_Id 4 \"BACKBONE\" 5 \"DIAGNOSTICS\" 6 \"BODY\" 7 \"CHASSIS\" 8 \"POWERTRAIN\" 9 \"PT_SENSOR\" 11 \"DYNAMICS\" 14 \"HEADUNIT\" 15 \"IMPACT\" 16 \"MULTIPURPOSE\" 255 \"SNA\";\nVAL_ ");
      output.WriteString(FirstNamedAttributeValue(runtime, current));
      output.WriteString(" NM_Mode 252 \"LHOM\" 253 \"RING\" 254 \"ALIVE\" 255 \"SNA\";");
    }

    private static void CommentTextTemplate(XmlQueryRuntime runtime, XPathNavigator current, double position, double last, IList<XPathNavigator> namespaces) {
      XmlQueryOutput output = runtime.Output;
      // A missing attribute gives an empty string, which has length 0.
      string text = FirstTextAttributeValue(runtime, current);
      XmlQueryItemSequence textLength = XmlQueryItemSequence.CreateOrReuse(null, XmlILStorageConverter.DoubleToAtomicValue(XsltConvert.ToDouble(text.Length), 3, runtime));
      // Double quotes become single quotes so the text can sit inside a double-quoted string in
      // the output. The length was taken before this step, and translating one character for
      // another does not change it.
      XmlQueryItemSequence translatedText = XmlQueryItemSequence.CreateOrReuse(null, XmlILStorageConverter.StringToAtomicValue(XsltFunctions.Translate(text, "\"", "'"), 1, runtime));
      // When the length test against 255 holds, the text is cut to its first 252 characters and
      // "..." is appended, 255 characters in all. For example, a 300-character text comes out as
      // 252 characters plus the three dots.
      if (runtime.XsltFunctions.RelationalOperator(4, textLength, XmlQueryItemSequence.CreateOrReuse(null, XmlILStorageConverter.DoubleToAtomicValue(255, 3, runtime)))) {
        output.WriteString(XsltFunctions.Substring(XsltConvert.ToString(translatedText), 1, 252) + "...");
      }

      else {
        // Otherwise the translated text is copied item by item and written unchanged.
        XmlQueryItemSequence copy = XmlQueryItemSequence.CreateOrReuse(null);
        for (int index = 0; index < translatedText.Count; index ++) {
          copy.AddClone(translatedText[index]);
        }

        output.WriteString(XsltConvert.ToString(copy));
      }

    }

    private static void DbcNameTemplate(XmlQueryRuntime runtime, XPathNavigator current, double position, double last, IList<XPathNavigator> namespaces, IList<XPathItem> name, IList<XPathItem> isUpdateBit) {
      XmlQueryOutput output = runtime.Output;
      // An argument typed as a QName counts as no value and is replaced by an empty string. With
      // an empty name, the output is just "_UB" or nothing.
      if (runtime.MatchesXmlType(name, XmlTypeCode.QName)) {
        name = XmlQueryItemSequence.CreateOrReuse(null, XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
      }

      if (runtime.MatchesXmlType(isUpdateBit, XmlTypeCode.QName)) {
        isUpdateBit = XmlQueryItemSequence.CreateOrReuse(null, XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
      }

      XmlQueryItemSequence nameLength = XmlQueryItemSequence.CreateOrReuse(null, XmlILStorageConverter.DoubleToAtomicValue(XsltConvert.ToDouble(XsltConvert.ToString(name).Length), 3, runtime));

      // Update-bit names always end in "_UB". Past 29 characters, the name is cut to 25 and joined
      // with the counter. For example, a 30-character name with counter 3 gives the first 25
      // characters plus "_3_UB", 30 characters in all.
      if (runtime.XsltFunctions.EqualityOperator(0, isUpdateBit, XmlQueryItemSequence.CreateOrReuse(null, XmlILStorageConverter.StringToAtomicValue("true", 1, runtime)))) {
        if (runtime.XsltFunctions.RelationalOperator(4, nameLength, XmlQueryItemSequence.CreateOrReuse(null, XmlILStorageConverter.DoubleToAtomicValue(29, 3, runtime)))) {
          output.WriteString(XsltFunctions.Substring(XsltConvert.ToString(name), 1, 25) + "_" + XsltConvert.ToString(runtime.ExternalContext.InvokeXsltLateBoundFunction("GetShortNameCounter", "urn:vi-extension", new IList<XPathItem>[] {ShortNameCounterArgument(runtime, name)})) + "_UB");
        }

        else {
          output.WriteString(XsltConvert.ToString(name) + "_UB");
        }

      }

      else if (runtime.XsltFunctions.RelationalOperator(4, nameLength, XmlQueryItemSequence.CreateOrReuse(null, XmlILStorageConverter.DoubleToAtomicValue(32, 3, runtime)))) {
        // Names that are not update bits are shortened only past 32 characters: the first 28
        // characters, "_" and the counter. For example, a 40-character name with counter 12
        // becomes 31 characters.
        output.WriteString(XsltFunctions.Substring(XsltConvert.ToString(name), 1, 28) + "_" + XsltConvert.ToString(runtime.ExternalContext.InvokeXsltLateBoundFunction("GetShortNameCounter", "urn:vi-extension", new IList<XPathItem>[] {ShortNameCounterArgument(runtime, name)})));
      }

      else {
        // Names within the limit are written as they are.
        output.WriteString(XsltConvert.ToString(name));
      }

    }

    /// <summary>
    /// Writes nothing for the node it is given.
    /// </summary>
    private static void fa(XmlQueryRuntime runtime, XPathNavigator current, double position, double last, IList<XPathNavigator> namespaces) {
    }

    private static string FirstNamedAttributeValue(XmlQueryRuntime runtime, XPathNavigator current) {
      XmlQueryNodeSequence attributes = XmlQueryNodeSequence.CreateOrReuse(null);
      AttributeContentIterator iterator = new AttributeContentIterator();
      iterator.Create(current);
      while (iterator.MoveNext()) {
        // Keeps only attribute nodes whose qualified name matches the one the runtime holds at
        // indices 43 and 7.
        if (iterator.Current.NodeType == XPathNodeType.Attribute && runtime.IsQNameEqual(iterator.Current, 43, 7)) {
          attributes.AddClone(iterator.Current);
        }
      }

      // Drops duplicates and restores document order, so the value returned is the first match in
      // the document.
      IList<XPathNavigator> ordered = runtime.DocOrderDistinct(attributes);
      return ordered.Count < 1 ? "" : ordered[0].Value;
    }

    private static string FirstTextAttributeValue(XmlQueryRuntime runtime, XPathNavigator current) {
      XmlQueryNodeSequence nodes = XmlQueryNodeSequence.CreateOrReuse(null);
      AttributeContentIterator iterator = new AttributeContentIterator();
      iterator.Create(current);
      while (iterator.MoveNext()) {
        // Filters by node type through a bitmask: each node type selects one bit, and only types
        // whose bit is set in 112 are kept.
        if (((1 << (int) iterator.Current.NodeType) & 112) != 0) {
          nodes.AddClone(iterator.Current);
        }
      }

      IList<XPathNavigator> ordered = runtime.DocOrderDistinct(nodes);
      return ordered.Count < 1 ? "" : ordered[0].Value;
    }

    private static IList<XPathItem> ShortNameCounterArgument(XmlQueryRuntime runtime, IList<XPathItem> name) {
      XmlQueryItemSequence argument = XmlQueryItemSequence.CreateOrReuse(null);
      // With more than one item, the name is treated as nodes, deduplicated and sorted into
      // document order. A single item or an empty sequence is copied as it stands.
      if (name.Count > 1) {
        XmlQueryNodeSequence nodes = XmlQueryNodeSequence.CreateOrReuse(null);
        IList<XPathNavigator> navigators = XmlILStorageConverter.ItemsToNavigators(name);
        for (int index = 0; index < navigators.Count; index ++) {
          nodes.AddClone(navigators[index]);
        }

        IList<XPathNavigator> ordered = runtime.DocOrderDistinct(nodes);
        for (int index = 0; index < ordered.Count; index ++) {
          argument.AddClone(ordered[index]);
        }
      }

      else {
        for (int index = 0; index < name.Count; index ++) {
          argument.AddClone(name[index]);
        }
      }

      return argument;
    }

}
