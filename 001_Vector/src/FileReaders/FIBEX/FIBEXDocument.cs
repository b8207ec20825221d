using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.XPath;

namespace FileReaders.FIBEX
{
    //**************************************************************************
    // A parsed FIBEX file (ASAM FIBEX 2.0, 3.0, 3.1; the FlexRay parts): the document, its version, the elements by ID,
    // the FlexRay cluster that is read and its channels, and the helpers of the readers (NodeReader, SignalReader,
    // FrameReader, ScheduleReader). Elements are found by their local names (the fx:, ho:, flexray: and xcp: namespaces
    // of the versions differ). Long names and descriptions (ho:LONG-NAME, ho:DESC) are taken in the open's language
    // (xml:lang), else the first one (ICultureTextReader). Mistakes found go to the parse error list with their line.
    //**************************************************************************
    internal class FIBEXDocument : ICultureTextReader
    {
        private XPathNavigator m_Root;
        private readonly Dictionary<string, XPathNavigator> m_ElementsByID = new Dictionary<string, XPathNavigator>();
        private readonly List<XPathNavigator> m_Channels = new List<XPathNavigator>();
        private XPathNavigator m_Cluster;
        private readonly string m_LanguageCode;
        private readonly Encoding m_Encoding;
        private readonly unsafe IParseErrorManager* m_pParseErrors;
        private int m_ErrorCount;

        public unsafe FIBEXDocument(string languageCode, Encoding encoding, IParseErrorManager* parseErrors)
        {
            m_LanguageCode = languageCode;
            m_Encoding = encoding;
            m_pParseErrors = parseErrors;
        }

        // The number of channels of the cluster (1: A or B, 2: A and B).
        public int Channels
        {
            get
            {
                return m_Channels.Count;
            }
        }

        public XPathNavigator Cluster
        {
            get { return m_Cluster; }
        }

        // The VERSION of the FIBEX root element, e.g. "3.1.0".
        public string VersionString
        {
            get { return m_Root.GetAttribute("VERSION", ""); }
        }

        public int ErrorCount
        {
            get { return m_ErrorCount; }
        }

        // The encoding of the strings of the records (the database's, IDatabaseEnvironmentNET).
        public Encoding Encoding
        {
            get { return m_Encoding; }
        }

        // The FIBEX version type (FIBEXVersionType) of a VERSION string by its major and minor number.
        internal static int GetVersionType(string versionString)
        {
            string[] parts = (versionString ?? "").Trim().Split('.');
            int major, minor = 0;
            if (parts.Length == 0 || !int.TryParse(parts[0], out major) || (parts.Length > 1 && !int.TryParse(parts[1], out minor)))
                return -1;
            switch (major * 10 + minor)
            {
                case 11: return (int)FIBEXVersionType.FIBEX_1_1;
                case 12: return (int)FIBEXVersionType.FIBEX_1_2;
                case 20: return (int)FIBEXVersionType.FIBEX_2_0;
                case 30: return (int)FIBEXVersionType.FIBEX_3_0;
                case 31: return (int)FIBEXVersionType.FIBEX_3_1;
                default: return -1;
            }
        }

        //--- Loading -------------------------------------------------------------

        // Parses the file and indexes the elements by ID; false (with the error) if it is no well-formed FIBEX file.
        public bool Load(string fileName)
        {
            XPathDocument document;
            try
            {
                using (XmlReader reader = XmlReader.Create(fileName, new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore }))
                {
                    document = new XPathDocument(reader);
                }
            }
            catch (XmlException e)
            {
                AddError(e.LineNumber, "The file is no well-formed XML: " + e.Message);
                return false;
            }
            catch (IOException e)
            {
                AddError(0, "The file can't be read: " + e.Message);
                return false;
            }
            catch (UnauthorizedAccessException e)
            {
                AddError(0, "The file can't be read: " + e.Message);
                return false;
            }
            XPathNavigator root = document.CreateNavigator();
            root.MoveToFirstChild();
            while (root.NodeType != XPathNodeType.Element && root.MoveToNext())
            {
            }
            if (root.NodeType != XPathNodeType.Element || root.LocalName != "FIBEX")
            {
                AddError(0, "The file has no FIBEX root element.");
                return false;
            }
            m_Root = root;
            XPathNodeIterator elements = root.SelectDescendants(XPathNodeType.Element, false);
            while (elements.MoveNext())
            {
                string id = elements.Current.GetAttribute("ID", "");
                if (id.Length != 0 && !m_ElementsByID.ContainsKey(id))
                    m_ElementsByID[id] = elements.Current.Clone();
            }
            return true;
        }

        // Selects the FlexRay cluster of the network name (the first one when the name is empty) and its channels.
        public bool SelectCluster(string networkName)
        {
            foreach (XPathNavigator cluster in Descendants(m_Root, "CLUSTER"))
            {
                string protocol = ChildText(cluster, "PROTOCOL");
                if (protocol != null && protocol.IndexOf("FLEXRAY", StringComparison.OrdinalIgnoreCase) < 0)
                    continue;
                if (string.IsNullOrEmpty(networkName) || ShortName(cluster) == networkName)
                {
                    m_Cluster = cluster;
                    break;
                }
            }
            if (m_Cluster == null)
            {
                AddError(0, string.IsNullOrEmpty(networkName) ? "The file has no FlexRay cluster." : "The file has no FlexRay cluster '" + networkName + "'.");
                return false;
            }
            XPathNavigator channelRefs = Child(m_Cluster, "CHANNEL-REFS");
            if (channelRefs != null)
            {
                foreach (XPathNavigator channelRef in Children(channelRefs, "CHANNEL-REF"))
                {
                    XPathNavigator channel = Resolve(channelRef, "CHANNEL");
                    if (channel != null && m_Channels.Count < 2)
                        m_Channels.Add(channel);
                }
            }
            return true;
        }

        // The channel of a channel number (1: the cluster's first channel, 2: its second).
        public XPathNavigator GetChannel(int channel)
        {
            return m_Channels[channel - 1];
        }

        // The FlexRay channel of a channel number: by its FLEXRAY-CHANNEL-NAME (A, B), else by its position.
        public Vector.COMdbLib.FlexRayChannel GetChannelMask(int channel)
        {
            string name = ChildText(m_Channels[channel - 1], "FLEXRAY-CHANNEL-NAME");
            if (name == "A")
                return Vector.COMdbLib.FlexRayChannel.ChannelA;
            if (name == "B")
                return Vector.COMdbLib.FlexRayChannel.ChannelB;
            return channel == 1 ? Vector.COMdbLib.FlexRayChannel.ChannelA : Vector.COMdbLib.FlexRayChannel.ChannelB;
        }

        // The channel number of a channel element (0: not a channel of the cluster).
        public int GetChannelNumber(XPathNavigator channel)
        {
            for (int i = 0; i < m_Channels.Count; i++)
            {
                if (m_Channels[i].IsSamePosition(channel))
                    return i + 1;
            }
            return 0;
        }

        //--- Elements --------------------------------------------------------------

        public XPathNavigator Root
        {
            get { return m_Root; }
        }

        public static XPathNavigator Child(XPathNavigator node, string localName)
        {
            if (node == null)
                return null;
            XPathNavigator child = node.Clone();
            if (!child.MoveToFirstChild())
                return null;
            do
            {
                if (child.NodeType == XPathNodeType.Element && child.LocalName == localName)
                    return child;
            }
            while (child.MoveToNext());
            return null;
        }

        public static List<XPathNavigator> Children(XPathNavigator node, string localName)
        {
            List<XPathNavigator> children = new List<XPathNavigator>();
            if (node == null)
                return children;
            XPathNavigator child = node.Clone();
            if (!child.MoveToFirstChild())
                return children;
            do
            {
                if (child.NodeType == XPathNodeType.Element && (localName == null || child.LocalName == localName))
                    children.Add(child.Clone());
            }
            while (child.MoveToNext());
            return children;
        }

        public static List<XPathNavigator> Descendants(XPathNavigator node, string localName)
        {
            List<XPathNavigator> descendants = new List<XPathNavigator>();
            if (node == null)
                return descendants;
            XPathNodeIterator iterator = node.SelectDescendants(XPathNodeType.Element, false);
            while (iterator.MoveNext())
            {
                if (iterator.Current.LocalName == localName)
                    descendants.Add(iterator.Current.Clone());
            }
            return descendants;
        }

        public static XPathNavigator Descendant(XPathNavigator node, string localName)
        {
            List<XPathNavigator> descendants = Descendants(node, localName);
            return descendants.Count == 0 ? null : descendants[0];
        }

        // The trimmed text of a child element (null: no such child).
        public static string ChildText(XPathNavigator node, string localName)
        {
            XPathNavigator child = Child(node, localName);
            return child == null ? null : child.Value.Trim();
        }

        public static string ShortName(XPathNavigator node)
        {
            return ChildText(node, "SHORT-NAME") ?? "";
        }

        // The element an ...-REF child refers to by its ID-REF; reports an unknown reference (null then).
        public XPathNavigator Resolve(XPathNavigator reference, string expectedLocalName)
        {
            if (reference == null)
                return null;
            string idRef = reference.GetAttribute("ID-REF", "");
            XPathNavigator target;
            if (!m_ElementsByID.TryGetValue(idRef, out target) || (expectedLocalName != null && target.LocalName != expectedLocalName))
            {
                AddError(reference, string.Format("{0}: unknown {1} '{2}'; the reference is left out.", reference.LocalName, expectedLocalName ?? "element", idRef));
                return null;
            }
            return target;
        }

        public XPathNavigator ResolveChild(XPathNavigator node, string referenceLocalName, string expectedLocalName)
        {
            XPathNavigator reference = Child(node, referenceLocalName);
            return reference == null ? null : Resolve(reference, expectedLocalName);
        }

        //--- Values ----------------------------------------------------------------

        // An integer child; false (value unchanged) if there is none, a wrong one is reported.
        public bool ReadInt(XPathNavigator node, string localName, ref int value)
        {
            XPathNavigator child = Child(node, localName);
            if (child == null)
                return false;
            long parsed;
            if (!long.TryParse(child.Value.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out parsed) || parsed < int.MinValue || parsed > uint.MaxValue)
            {
                AddError(child, string.Format("{0}: '{1}' is no integer.", localName, child.Value.Trim()));
                return false;
            }
            value = unchecked((int)parsed);
            return true;
        }

        public bool ReadDouble(XPathNavigator node, string localName, ref double value)
        {
            XPathNavigator child = Child(node, localName);
            if (child == null)
                return false;
            double parsed;
            if (!double.TryParse(child.Value.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out parsed))
            {
                AddError(child, string.Format("{0}: '{1}' is no number.", localName, child.Value.Trim()));
                return false;
            }
            value = parsed;
            return true;
        }

        public bool ReadBool(XPathNavigator node, string localName, ref bool value)
        {
            string text = ChildText(node, localName);
            if (text == null)
                return false;
            value = text == "true" || text == "1";
            return true;
        }

        public int ReadIntOrDefault(XPathNavigator node, string localName, int defaultValue)
        {
            int value = defaultValue;
            ReadInt(node, localName, ref value);
            return value;
        }

        // The value of an enumeration whose XML spelling is the upper-case hyphenated member name after the prefix
        // (FlexRayServiceType_Diag_State: DIAG-STATE, SignalState_ValueNotChanged: VALUE-NOT-CHANGED); a text of no member
        // is reported (false).
        public bool ReadEnum<T>(XPathNavigator node, string text, string prefix, ref T value) where T : struct
        {
            foreach (string name in Enum.GetNames(typeof(T)))
            {
                if (name.StartsWith(prefix, StringComparison.Ordinal) && ToXmlSpelling(name.Substring(prefix.Length)) == text)
                {
                    value = (T)Enum.Parse(typeof(T), name);
                    return true;
                }
            }
            AddError(node, string.Format("{0}: unknown value '{1}'.", node.LocalName, text));
            return false;
        }

        private static string ToXmlSpelling(string memberName)
        {
            StringBuilder text = new StringBuilder();
            for (int i = 0; i < memberName.Length; i++)
            {
                char c = memberName[i];
                if (c == '_')
                    c = '-';
                else if (char.IsUpper(c) && i > 0 && char.IsLower(memberName[i - 1]))
                    text.Append('-');
                text.Append(char.ToUpperInvariant(c));
            }
            return text.ToString();
        }

        // The bytes of a record string in the database's encoding, as Latin-1 chars (Module1.CreatePoolString).
        public string ToRecordText(string text)
        {
            return Module1.s_FileBytesEncoding.GetString(m_Encoding.GetBytes(text ?? ""));
        }

        //--- ICultureTextReader ----------------------------------------------------

        public bool ReadLongName(XPathNavigator node, ref string text)
        {
            return ReadCultureText(node, "LONG-NAME", ref text);
        }

        public bool ReadDescription(XPathNavigator node, ref string text)
        {
            return ReadCultureText(node, "DESC", ref text);
        }

        // The text in the open's language (xml:lang), else the first one.
        private bool ReadCultureText(XPathNavigator node, string localName, ref string text)
        {
            List<XPathNavigator> texts = Children(node, localName);
            if (texts.Count == 0)
                return false;
            XPathNavigator chosen = texts[0];
            foreach (XPathNavigator candidate in texts)
            {
                if (!string.IsNullOrEmpty(m_LanguageCode) && string.Equals(candidate.XmlLang, m_LanguageCode, StringComparison.OrdinalIgnoreCase))
                {
                    chosen = candidate;
                    break;
                }
            }
            text = chosen.Value.Trim();
            return true;
        }

        //--- Errors ----------------------------------------------------------------

        public unsafe void AddError(int line, string message)
        {
            m_ErrorCount++;
            Module1.AddParseError(m_pParseErrors, line, message);
        }

        public void AddError(XPathNavigator node, string message)
        {
            IXmlLineInfo lineInfo = node as IXmlLineInfo;
            AddError(lineInfo != null && lineInfo.HasLineInfo() ? lineInfo.LineNumber : 0, message);
        }
    }
}
