/*
 * Works out whether a file is AUTOSAR, FIBEX or neither from its first lines of plain text, then
 * lists the clusters it declares. The constructor runs ScanFileType once and keeps the result in
 * m_FileType, so later calls to GetFileType and ScanNetworks see a type fixed at construction.
 * ScanNetworks chooses the cluster element name from that type, reads the XML once and maps
 * PROTOCOL texts through GetNetworkType.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml;
using FileReaders;

namespace FileReaders
{
    class NetworkScanner
    {
        /// <summary>
        /// Stays m_NoneXmlFile when the file is missing, empty or shows neither marker in its first
        /// 201 lines.
        /// </summary>
        private FileScanner._InternalXMLFileType m_FileType;
        private FileInfo mFileInfo;


        public NetworkScanner(FileInfo fi)
        {
            mFileInfo = fi;
            ScanFileType();
        }
        public FileScanner._InternalXMLFileType GetFileType()
        {
            return m_FileType;
        }
        // The clusters of the file in file order, by name (SHORT-NAME) and network type: FIBEX every CLUSTER (type from
        // its PROTOCOL, FlexRay without one), AUTOSAR every CAN-CLUSTER (the clusters that the converter opens). Reading
        // stops at an XML error.
        public List<KeyValuePair<String, FileScanner._InternalNetworkType>> ScanNetworks()
        {
            List<KeyValuePair<String, FileScanner._InternalNetworkType>> networks = new List<KeyValuePair<String, FileScanner._InternalNetworkType>>();
            if (m_FileType == FileScanner._InternalXMLFileType.m_NoneXmlFile)
                return networks;
            String clusterElement = m_FileType == FileScanner._InternalXMLFileType.m_FibexXmlFile ? "CLUSTER" : "CAN-CLUSTER";
            // DtdProcessing.Ignore skips a DOCTYPE instead of throwing; an exception from opening
            // the file is raised here, before the try, and reaches the caller.
            XmlReader reader = XmlReader.Create(mFileInfo.FullName, new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore });
            try
            {
                while (reader.Read())
                {
                    // LocalName ignores prefixes, so fx:CLUSTER matches too; an empty element such
                    // as <CLUSTER/> has no children and is not listed.
                    if (reader.NodeType != XmlNodeType.Element || reader.LocalName != clusterElement || reader.IsEmptyElement)
                        continue;
                    int depth = reader.Depth;
                    String name = String.Empty;
                    FileScanner._InternalNetworkType type = clusterElement == "CLUSTER" ? FileScanner._InternalNetworkType.m_FlexRay : FileScanner._InternalNetworkType.m_CAN;
                    // Consumes the whole cluster subtree and stops at its end tag; only direct
                    // children are read, so a cluster nested inside another is not listed on its
                    // own.
                    while (reader.Read() && reader.Depth > depth)
                    {
                        if (reader.NodeType != XmlNodeType.Element || reader.Depth != depth + 1)
                            continue;
                        if (reader.LocalName == "SHORT-NAME")
                            name = reader.ReadString().Trim();
                        else if (reader.LocalName == "PROTOCOL")
                            type = GetNetworkType(reader.ReadString().Trim());
                    }
                    // Added even without a SHORT-NAME, then with an empty name.
                    networks.Add(new KeyValuePair<String, FileScanner._InternalNetworkType>(name, type));
                }
            }
            catch (XmlException)
            {
            }
            finally
            {
                reader.Close();
            }
            // Holds the clusters finished before an XML error; a cluster being read when the error
            // occurs is not included.
            return networks;
        }
        /// <summary>
        /// Exact, case-insensitive match of the trimmed PROTOCOL text: "flexray" gives m_FlexRay,
        /// while "CAN FD" matches nothing and yields enum value 0.
        /// </summary>
        private FileScanner._InternalNetworkType GetNetworkType(String str)
        {
            String ustr = str.ToUpper();

            if (String.CompareOrdinal(ustr.ToUpperInvariant(), "FLEXRAY") == 0)
                return FileScanner._InternalNetworkType.m_FlexRay;
            if (String.CompareOrdinal(ustr.ToUpperInvariant(), "LIN") == 0)
                return FileScanner._InternalNetworkType.m_LIN;
            if (String.CompareOrdinal(ustr.ToUpperInvariant(), "CAN") == 0)
                return FileScanner._InternalNetworkType.m_CAN;
            return 0;
        }
        private void ScanFileType()
        {
            m_FileType = FileScanner._InternalXMLFileType.m_NoneXmlFile;
            if (mFileInfo.Exists)
            {
                String line;
                int nChecked = 0;
                String strAutosarCheck = "<autosar";
                String strFibexCheck = "(<fibex)|(<fx:fibex)";
                StreamReader textReader = mFileInfo.OpenText();
                line = textReader.ReadLine();
                if (line != null)
                {
                    do
                    {
                        nChecked++;
                        // AUTOSAR is tested first, so a line holding both markers counts as
                        // AUTOSAR; the patterns are unanchored, so a marker anywhere in the line
                        // counts.
                        if (Regex.IsMatch(line, strAutosarCheck, RegexOptions.IgnoreCase))
                        {
                            m_FileType = FileScanner._InternalXMLFileType.m_AutosarXmlFile;
                            break;
                        }
                        if (Regex.IsMatch(line, strFibexCheck, RegexOptions.IgnoreCase))
                        {
                            m_FileType = FileScanner._InternalXMLFileType.m_FibexXmlFile;
                            break;
                        }
                        if (nChecked > 200) break; // do not scan more than 200 lines... 
                        line = textReader.ReadLine();

                    } while ((line != null));

                }
                textReader.Close();
            }
        }
    }
}
