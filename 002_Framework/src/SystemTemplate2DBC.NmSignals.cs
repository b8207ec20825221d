/*
 * Writes the DBC signal lines for a network-management message. It first builds a sender name and
 * a comma-separated receiver list from child elements of the context node, each as its own
 * temporary fragment. It then emits each fixed SG_ line with the receiver list appended. For the
 * two reason signals, it also splices the sender name into the signal name. SelectElements finds
 * the matching elements for both lookups.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using System.Xml.Xsl.Runtime;

public static partial class SystemTemplate2DBC
{
    private static void NmSignalsTemplate(XmlQueryRuntime runtime, XPathNavigator context, double position, double last, IList<XPathNavigator> namespaces)
    {
        XmlQueryOutput output = runtime.Output;

        XmlQueryItemSequence nodeName = XmlQueryItemSequence.CreateOrReuse(null);
        // Output is redirected into a temporary fragment until EndRtfConstruction hands back the
        // outer writer. Both fragments must be finished before the SG_ lines below, which go to
        // the restored output.
        runtime.StartRtfConstruction("file:///d:/Entwicklung/Converter/trunk/Converter/SystemTemplateToDBC/XSLT/NM_Signals.xslt", out output);
        IList<XPathNavigator> senders = runtime.DocOrderDistinct(SelectElements(runtime, context, 153));
        if (senders.Count != 0)
        {
            // Only the first matching element in document order supplies the name; when none
            // match, a fixed fallback string is written instead.
            output.WriteStringUnchecked(senders[0].Value);
        }
        else
        {
            output.WriteStringUnchecked("Vector__XXX");
        }
        nodeName.AddClone(runtime.EndRtfConstruction(out output));

        XmlQueryItemSequence receivers = XmlQueryItemSequence.CreateOrReuse(null);
        runtime.StartRtfConstruction("file:///d:/Entwicklung/Converter/trunk/Converter/SystemTemplateToDBC/XSLT/NM_Signals.xslt", out output);
        IList<XPathNavigator> receiverNodes = runtime.DocOrderDistinct(SelectElements(runtime, context, 154));
        if (receiverNodes.Count != 0)
        {
            foreach (XPathNavigator receiver in receiverNodes)
            {
                XmlQueryRuntime.OnCurrentNodeChanged(receiver);
                output.WriteStringUnchecked(receiver.Value);

                XmlQueryNodeSequence following = XmlQueryNodeSequence.CreateOrReuse(null);
                FollowingSiblingIterator siblings = new FollowingSiblingIterator();
                siblings.Create(receiver, runtime.GetTypeFilter(XPathNodeType.All));
                while (siblings.MoveNext())
                {
                    if (siblings.Current.NodeType == XPathNodeType.Element && runtime.IsQNameEqual(siblings.Current, 154, 1))
                    {
                        following.AddClone(siblings.Current);
                    }
                }
                // A separator follows a receiver only if a same-named element comes after it among
                // its siblings, so receivers A, B, C yield "A , B , C" with no trailing separator.
                if (runtime.DocOrderDistinct(following).Count != 0)
                {
                    output.WriteStringUnchecked(" , ");
                }
            }
        }
        else
        {
            output.WriteStringUnchecked("Vector__XXX");
        }
        receivers.AddClone(runtime.EndRtfConstruction(out output));

        // Each line follows DBC signal syntax, name : startbit|length@byteorder sign
        // (factor,offset) [min|max] "unit" receivers. For example, NM_Successor starts at bit 8,
        // is 8 bits wide, uses byte order 1 and is unsigned, with range 0 to 63. M marks the
        // multiplexor signal, and m15 and m2 mark multiplexed signals.
        output.WriteString("\n SG_ NM_Ud_Srv M : 24|8@1+ (1,0) [0|0] \"\" ");
        output.WriteString(XsltConvert.ToString(receivers));
        output.WriteString("\n SG_ NM_Ud_Launch : 16|6@1+ (1,0) [0|0] \"\" ");
        output.WriteString(XsltConvert.ToString(receivers));
        output.WriteString("\n SG_ NM_Successor : 8|8@1+ (1,0) [0|63] \"\" ");
        output.WriteString(XsltConvert.ToString(receivers));
        output.WriteString("\n SG_ AwakeRsn_");
        output.WriteString(XsltConvert.ToString(nodeName));
        output.WriteString(" m15 : 32|1@1+ (1,0) [0|0] \"\" ");
        output.WriteString(XsltConvert.ToString(receivers));
        output.WriteString("\n SG_ WakeupRsn_");
        output.WriteString(XsltConvert.ToString(nodeName));
        output.WriteString(" m2 : 32|8@1+ (1,0) [0|0] \"\" ");
        output.WriteString(XsltConvert.ToString(receivers));
        output.WriteString("\n SG_ NM_Sleep_Ack : 22|1@1+ (1,0) [0|0] \"\" ");
        output.WriteString(XsltConvert.ToString(receivers));
        output.WriteString("\n SG_ Nw_Id : 56|8@1+ (1,0) [0|0] \"\" ");
        output.WriteString(XsltConvert.ToString(receivers));
        output.WriteString("\n SG_ NM_Sleep_Ind : 23|1@1+ (1,0) [0|0] \"\" ");
        output.WriteString(XsltConvert.ToString(receivers));
        output.WriteString("\n SG_ NM_Mode : 0|8@1+ (1,0) [0|0] \"\" ");
        output.WriteString(XsltConvert.ToString(receivers));
    }

    /// <summary>
    /// Collects element nodes reached from context whose name matches localNameIndex with namespace
    /// index 1, in iteration order. Callers pass the result through DocOrderDistinct.
    /// </summary>
    private static XmlQueryNodeSequence SelectElements(XmlQueryRuntime runtime, XPathNavigator context, int localNameIndex)
    {
        XmlQueryNodeSequence result = XmlQueryNodeSequence.CreateOrReuse(null);
        AttributeContentIterator iterator = new AttributeContentIterator();
        iterator.Create(context);
        while (iterator.MoveNext())
        {
            if (iterator.Current.NodeType == XPathNodeType.Element && runtime.IsQNameEqual(iterator.Current, localNameIndex, 1))
            {
                result.AddClone(iterator.Current);
            }
        }
        return result;
    }
}
