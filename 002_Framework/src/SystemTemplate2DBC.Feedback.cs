/*
 * Turns XSLT error reports into calls to an external Error function, with a path-like locator for
 * the node at fault. NodeErrorTemplate builds two locator strings for a node, one from
 * XPathTemplate and one from AsrPathTemplate. It joins the first to an optional element name as a
 * log prefix and passes it, the second locator and the message to the extension function.
 * ErrorTemplate takes ready-made locators and forwards them unchanged. Each step that builds a
 * temporary value redirects the shared output into a result tree fragment and restores it
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Xml.Xsl.Runtime;
 
static public partial class SystemTemplate2DBC { 
  
  /// <summary>
  /// Builds the log prefix and the second locator for the given node, falling back to the current
  /// node, then writes the string returned by the external Error call.
  /// </summary>
  private static void NodeErrorTemplate(XmlQueryRuntime runtime, XPathNavigator current, double position, double last, IList<XPathNavigator> namespaces, IList<XPathItem> node, IList<XPathItem> elementName, IList<XPathItem> message) {
    XmlQueryOutput output = runtime.Output;
    
    // <xsl:param name="node" select="''"/>
    if (runtime.MatchesXmlType(node, XmlTypeCode.QName)) {
      // A parameter sequence that matches the QName type is replaced by a one-item sequence
      // holding an empty string; any other value passes through unchanged.
      XmlQueryItemSequence defaultNode = new XmlQueryItemSequence();
      defaultNode.AddClone(XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
      node = defaultNode;
    }
    
    // <xsl:param name="elementName" select="''"/>
    if (runtime.MatchesXmlType(elementName, XmlTypeCode.QName)) {
      XmlQueryItemSequence defaultElementName = new XmlQueryItemSequence();
      defaultElementName.AddClone(XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
      elementName = defaultElementName;
    }
    
    // <xsl:param name="message" select="''"/>
    if (runtime.MatchesXmlType(message, XmlTypeCode.QName)) {
      XmlQueryItemSequence defaultMessage = new XmlQueryItemSequence();
      defaultMessage.AddClone(XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
      message = defaultMessage;
    }
    
    // <xsl:variable name="eMethod">
    XmlQueryItemSequence eMethod = new XmlQueryItemSequence();
    // StartRtfConstruction swaps the output variable for a fragment writer, so XPathTemplate's
    // writes land in eMethod. EndRtfConstruction below hands the fragment back and restores the
    // outer writer. Each Start must be paired with its End before the next variable is built.
    runtime.StartRtfConstruction("file:///d:/Entwicklung/Converter/trunk/Converter/SystemTemplateToDBC/XSLT/FeedbackChannel.xslt", out output);
    
    // <xsl:copy-of select="$node"/>
    XmlQueryItemSequence eNodeCopy = new XmlQueryItemSequence();
    // Only the first copied item decides the locator target. If $node is empty or its first item
    // is atomic, such as the default empty string, the current node is used instead.
    for (int i = 0; i < node.Count; i++) {
      eNodeCopy.AddClone(node[i]);
    }
    // the path of $node when it is a node, else of the current node
    XPathTemplate(runtime, eNodeCopy.Count != 0 && eNodeCopy[0].IsNode ? (XPathNavigator)eNodeCopy[0] : current, position, last, DebugNs0(runtime));
    // eMethod now holds a single fragment whose string value is the whole path text, for example
    // "/root[1]/item[3]".
    eMethod.AddClone(runtime.EndRtfConstruction(out output));
    
    // <xsl:variable name="aMethod">
    XmlQueryItemSequence aMethod = new XmlQueryItemSequence();
    runtime.StartRtfConstruction("file:///d:/Entwicklung/Converter/trunk/Converter/SystemTemplateToDBC/XSLT/FeedbackChannel.xslt", out output);
    
    // <xsl:copy-of select="$node"/>
    XmlQueryItemSequence aNodeCopy = new XmlQueryItemSequence();
    for (int i = 0; i < node.Count; i++) {
      aNodeCopy.AddClone(node[i]);
    }
    // the path of $node when it is a node, else of the current node
    AsrPathTemplate(runtime, aNodeCopy.Count != 0 && aNodeCopy[0].IsNode ? (XPathNavigator)aNodeCopy[0] : current, position, last, DebugNs0(runtime));
    aMethod.AddClone(runtime.EndRtfConstruction(out output));
    
    // <xsl:variable name="LogPrefix">
    XmlQueryItemSequence logPrefix = new XmlQueryItemSequence();
    runtime.StartRtfConstruction("file:///d:/Entwicklung/Converter/trunk/Converter/SystemTemplateToDBC/XSLT/FeedbackChannel.xslt", out output);
    
    // <xsl:if test="$elementName!=''">
    XsltLibrary functions = runtime.XsltFunctions;
    XmlQueryItemSequence emptyString = new XmlQueryItemSequence();
    emptyString.AddClone(XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
    // EqualityOperator with opcode 0 performs the XPath "=" comparison, so its negation mirrors
    // $elementName!=''. With eMethod "/root[1]/item[3]" and elementName "Speed", the prefix
    // becomes "/root[1]/item[3]/Speed"; otherwise it is the path alone.
    if (!functions.EqualityOperator(0d, elementName, emptyString)) {
      output.WriteStringUnchecked(string.Concat(XsltConvert.ToString(eMethod), "/", XsltConvert.ToString(elementName)));
    }
    else {
      output.WriteStringUnchecked(XsltConvert.ToString(eMethod));
    }
    logPrefix.AddClone(runtime.EndRtfConstruction(out output));
    
    // Error($LogPrefix, $aMethod, $message) in 'urn:vi-extension'
    IList<XPathItem>[] sources = new IList<XPathItem>[] { logPrefix, aMethod, message };
    IList<XPathItem>[] arguments = new IList<XPathItem>[sources.Length];
    for (int i = 0; i < sources.Length; i++) {
      XmlQueryItemSequence argument = new XmlQueryItemSequence();
      // A sequence of more than one item is treated as nodes, sorted into document order and
      // deduplicated, as XPath node-set arguments require. Sequences of zero or one item are
      // copied unchanged.
      if (sources[i].Count > 1) {
        XmlQueryNodeSequence navigators = new XmlQueryNodeSequence();
        IList<XPathNavigator> converted = XmlILStorageConverter.ItemsToNavigators(sources[i]);
        for (int j = 0; j < converted.Count; j++) {
          navigators.AddClone(converted[j]);
        }
        IList<XPathNavigator> ordered = runtime.DocOrderDistinct(navigators);
        for (int j = 0; j < ordered.Count; j++) {
          argument.AddClone(ordered[j]);
        }
      }
      else {
        for (int j = 0; j < sources[i].Count; j++) {
          argument.AddClone(sources[i][j]);
        }
      }
      arguments[i] = argument;
    }
    // The extension function is resolved by name and namespace at run time. Its result is
    // converted to a string and written to the caller's output.
    output.WriteString(XsltConvert.ToString(runtime.ExternalContext.InvokeXsltLateBoundFunction("Error", "urn:vi-extension", arguments)));
  }
  
  /// <summary>
  /// Forwards caller-supplied XPath and AsrPath strings and a message straight to the external
  /// Error function, without building any locator itself.
  /// </summary>
  private static void ErrorTemplate(XmlQueryRuntime runtime, XPathNavigator current, double position, double last, IList<XPathNavigator> namespaces, IList<XPathItem> XPath, IList<XPathItem> AsrPath, IList<XPathItem> message) {
    XmlQueryOutput output = runtime.Output;
    
    // <xsl:param name="XPath" select="''"/>
    if (runtime.MatchesXmlType(XPath, XmlTypeCode.QName)) {
      XmlQueryItemSequence defaultXPath = new XmlQueryItemSequence();
      defaultXPath.AddClone(XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
      XPath = defaultXPath;
    }
    
    // <xsl:param name="AsrPath" select="''"/>
    if (runtime.MatchesXmlType(AsrPath, XmlTypeCode.QName)) {
      XmlQueryItemSequence defaultAsrPath = new XmlQueryItemSequence();
      defaultAsrPath.AddClone(XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
      AsrPath = defaultAsrPath;
    }
    
    // <xsl:param name="message" select="''"/>
    if (runtime.MatchesXmlType(message, XmlTypeCode.QName)) {
      XmlQueryItemSequence defaultMessage = new XmlQueryItemSequence();
      defaultMessage.AddClone(XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
      message = defaultMessage;
    }
    
    // Error($XPath, $AsrPath, $message) in 'urn:vi-extension'
    IList<XPathItem>[] sources = new IList<XPathItem>[] { XPath, AsrPath, message };
    IList<XPathItem>[] arguments = new IList<XPathItem>[sources.Length];
    for (int i = 0; i < sources.Length; i++) {
      XmlQueryItemSequence argument = new XmlQueryItemSequence();
      if (sources[i].Count > 1) {
        XmlQueryNodeSequence navigators = new XmlQueryNodeSequence();
        IList<XPathNavigator> converted = XmlILStorageConverter.ItemsToNavigators(sources[i]);
        for (int j = 0; j < converted.Count; j++) {
          navigators.AddClone(converted[j]);
        }
        IList<XPathNavigator> ordered = runtime.DocOrderDistinct(navigators);
        for (int j = 0; j < ordered.Count; j++) {
          argument.AddClone(ordered[j]);
        }
      }
      else {
        for (int j = 0; j < sources[i].Count; j++) {
          argument.AddClone(sources[i][j]);
        }
      }
      arguments[i] = argument;
    }
    output.WriteString(XsltConvert.ToString(runtime.ExternalContext.InvokeXsltLateBoundFunction("Error", "urn:vi-extension", arguments)));
  }
  
  /// <summary>
  /// Writes one "/name[n]" step for each element from the document root down to current, producing
  /// a positional path such as "/root[1]/item[3]".
  /// </summary>
  private static void XPathTemplate(XmlQueryRuntime runtime, XPathNavigator current, double position, double last, IList<XPathNavigator> namespaces) {
    XmlQueryOutput output = runtime.Output;
    
    // <xsl:for-each select="ancestor-or-self::*">
    XmlQueryNodeSequence ancestors = new XmlQueryNodeSequence();
    // The self flag makes current part of the walk when it is an element. Non-element ancestors
    // such as the root node are skipped by the element test below.
    AncestorIterator ancestorIterator = default(AncestorIterator);
    ancestorIterator.Create(current, runtime.GetTypeFilter(XPathNodeType.All), true);
    while (ancestorIterator.MoveNext()) {
      if (ancestorIterator.Current.NodeType == XPathNodeType.Element) {
        ancestors.AddClone(ancestorIterator.Current);
      }
    }
    // The iterator walks upward, so the collected ancestors are sorted back into document order to
    // emit steps from the root downward.
    IList<XPathNavigator> ancestorList = runtime.DocOrderDistinct(ancestors);
    
    for (int i = 0; i < ancestorList.Count; i++) {
      XPathNavigator ancestor = ancestorList[i];
      // Makes each ancestor the runtime's current node before its step is written.
      XmlQueryRuntime.OnCurrentNodeChanged(ancestor);
      
      // <xsl:variable name="name" select="name()"/>
      string ancestorName = ancestor.Prefix.Length != 0 ? string.Concat(ancestor.Prefix, ":", ancestor.LocalName) : ancestor.LocalName;
      XmlQueryItemSequence nameSequence = new XmlQueryItemSequence();
      nameSequence.AddClone(XmlILStorageConverter.StringToAtomicValue(ancestorName, 1, runtime));
      
      // <xsl:if test="$name!=''">
      if (!string.Equals(ancestorName, "")) {
        
        // <xsl:value-of select="concat('/', normalize-space($name))"/>
        output.WriteString("/");
        output.WriteString(XsltFunctions.NormalizeSpace(ancestorName));
        
        // <xsl:text>[</xsl:text>
        output.WriteString("[");
        
        // <xsl:value-of select="1 + count(preceding-sibling::*[name()=$name])"/>
        XmlQueryNodeSequence matchingSiblings = new XmlQueryNodeSequence();
        // Counts earlier element siblings with the same qualified name to form the 1-based index.
        // For the third "item" child after two earlier "item" siblings, the count is 2 and the
        // step becomes "item[3]".
        PrecedingSiblingIterator siblingIterator = default(PrecedingSiblingIterator);
        siblingIterator.Create(ancestor, runtime.GetTypeFilter(XPathNodeType.All));
        while (siblingIterator.MoveNext()) {
          if (siblingIterator.Current.NodeType == XPathNodeType.Element) {
            XsltLibrary functions = runtime.XsltFunctions;
            XPathNavigator sibling = siblingIterator.Current;
            string siblingName = sibling.Prefix.Length != 0 ? string.Concat(sibling.Prefix, ":", sibling.LocalName) : sibling.LocalName;
            XmlQueryItemSequence siblingNameSequence = new XmlQueryItemSequence();
            siblingNameSequence.AddClone(XmlILStorageConverter.StringToAtomicValue(siblingName, 1, runtime));
            if (functions.EqualityOperator(0d, siblingNameSequence, nameSequence)) {
              matchingSiblings.AddClone(sibling);
            }
          }
        }
        // The count is converted through double, matching XPath number arithmetic, and written as
        // text such as "3".
        output.WriteString(XsltConvert.ToString(1d + XsltConvert.ToDouble(runtime.DocOrderDistinct(matchingSiblings).Count)));
        
        // <xsl:text>]</xsl:text>
        output.WriteString("]");
      }
    }
  }
}
