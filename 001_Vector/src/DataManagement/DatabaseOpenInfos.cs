using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace DataManagement
{
    // Open settings of a database as the object pool sees them (Module1.StringsAndTrees.cs CopyPoolLevelInfos): three CStrings
    // (pointers to the characters) and three flags. Destroyed by Module1.DestroyPoolLevelInfos / DestroyDatabaseOpenInfosPool.
    [StructLayout(LayoutKind.Explicit, Size = 16)]
    [NativeCppClass]
    internal struct DatabaseOpenInfos_PoolLevel
    {
        /// <summary>
        /// Each string field is a CString, the address of its characters rather than of the header;
        /// 0 stands for no string.
        /// </summary>
        [FieldOffset(0)] internal int m_strDatabaseFile;
        [FieldOffset(4)] internal int m_strNetworkName;
        [FieldOffset(8)] internal int m_strLanguageCode;
        /// <summary>
        /// One byte per flag, 0 for false; +15 is padding that rounds the structure up to 16 bytes.
        /// </summary>
        [FieldOffset(12)] internal byte m_bDoNormalization;
        [FieldOffset(13)] internal byte m_bIsConvertedLinDBC;
        [FieldOffset(14)] internal byte m_bLDFEditorMode;
    }

    // Open settings of a database as given at the interface (INetworkInfo): the pool level part followed by four
    // int32 settings at +16..+28 (Module1.StringsAndTrees.cs CopyInterfaceLevelInfos). Destroyed by Module1.DestroyDatabaseOpenInfos.
    [StructLayout(LayoutKind.Explicit, Size = 32)]
    [NativeCppClass]
    internal struct DatabaseOpenInfos_InterfaceLevel
    {
        // Encoding of the strings that the NET objects convert (VDatabaseEnvironmentNET); the values of
        // Vector.COMdbLib.EncodingForNETStringConversionsConfiguration.
        internal enum _EncodingForNETStringConversions
        {
            /// <summary>
            /// FIBEXReader.ReadFile decodes file text with Module1.s_FileBytesEncoding only for
            /// Latin1; every other value falls back to Encoding.Default.
            /// </summary>
            EncodingForNETStringConversion_MachineDefault = 0,
            EncodingForNETStringConversion_Latin1 = 1
        }

        /// <summary>
        /// The pool level part sits at +0, so the interface level infos begin with exactly the 16
        /// bytes that the pool level code reads.
        /// </summary>
        [FieldOffset(0)] internal DatabaseOpenInfos_PoolLevel m_PoolLevel;
        [FieldOffset(16)] internal Vector.COMdbLib.UpdateBitPositionCalculationConfiguration m_CalculateUpdateBit;
        [FieldOffset(20)] internal Vector.COMdbLib.LINChannelPostfixConfiguration m_UseLINChannelPostfix;
        [FieldOffset(24)] internal _EncodingForNETStringConversions m_EncodingForNETStringConversions;
    }

    // Identity of an opened database file (the key by which the manager finds an opened database again,
    // Module1.StringsAndTrees.cs IsFileIdentLess): three CStrings, the file size, the file's FILETIME (low/high, compared by
    // Module1.IsFileTimeLess) and the option flags. Destroyed by Module1.DestroyFileIdentStrings / DestroyFileIdentStructure.
    [StructLayout(LayoutKind.Explicit, Size = 28)]
    [NativeCppClass]
    internal struct FileIdentStructure_t
    {
        [FieldOffset(0)] internal int m_strDatabaseFile;
        [FieldOffset(4)] internal int m_strNetworkName;
        [FieldOffset(8)] internal int m_strLanguageCode;
        [FieldOffset(12)] internal uint m_FileSize;
        /// <summary>
        /// The two halves of one 64-bit FILETIME; High is the more significant half, so a
        /// comparison must look at it first.
        /// </summary>
        [FieldOffset(16)] internal uint m_FileTimeLow;
        [FieldOffset(20)] internal uint m_FileTimeHigh;
        /// <summary>
        /// The option flags are part of the key, so the same file opened with other flags gets
        /// another identity.
        /// </summary>
        [FieldOffset(24)] internal byte m_bDoNormalization;
        [FieldOffset(25)] internal byte m_bIsConvertedLinDBC;
        [FieldOffset(26)] internal byte m_bLDFEditorMode;
    }
}
