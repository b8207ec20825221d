namespace FileReaders
{
    // Native scanner of a database file: +4 the XML file kind (Module1.GetXmlFileKind), +12/+16/+20 a vector of
    // 8-byte StringRef entries {int, CString}: the networks found in the file (Module1.GetScannedByteCount).
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 24)]
    [System.Runtime.CompilerServices.NativeCppClass]
    internal struct FileScanner
    {
        // Same values as Vector.COMdbLib.NetworkType (0: not recognised).
        internal enum _InternalNetworkType
        {
            m_CAN = 1,
            m_FlexRay = 2,
            m_LIN = 3
        }

        internal enum _InternalXMLFileType
        {
            m_NoneXmlFile = 0,
            m_FibexXmlFile = 1,
            m_AutosarXmlFile = 2
        }
    }

    // Native interface through which the readers report parse errors (held by AUTOSARReaderMock at +0).
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 4)]
    [System.Runtime.CompilerServices.NativeCppClass]
    internal struct IParseErrorManager
    {
    }
}
