using System;
using System.IO;
using System.Text.RegularExpressions;
using FileReaders;

namespace FileReaders
{
    class NetworkScanner
    {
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
                StreamReader f = mFileInfo.OpenText();
                line = f.ReadLine();
                if (line != null)
                {
                    do
                    {
                        nChecked++;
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
                        line = f.ReadLine();

                    } while ((line != null));

                }
                f.Close();
            }
        }
    }
}
