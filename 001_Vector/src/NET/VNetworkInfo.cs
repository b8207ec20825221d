using System;
using System.IO;
using Vector.COMdbLib;

namespace NET
{
    /*
    ********************************
    VNetworkInfo class
    ********************************
    */
    // One network of a database file and the settings to open it with (INetworkInfo). Created empty by
    // INetworkInfoSet.CreateAndAddNetworkInfo or filled by GetNetworkInfosOfDatabaseFile; OpenDatabasesByNetworkInfos
    // turns the settings into DatabaseOpenInfos and stores the open result and the database here.
    internal class VNetworkInfo : INetworkInfo, IDisposable
    {
        /* public: */
        public virtual uint UniqueKey
        {
            get{return m_UniqueKey;}
        }
        public virtual string NetworkName
        {
            get{return m_NetworkName;}
            set{m_NetworkName = value;}
        }
        public virtual string DatabaseFile
        {
            get{return m_DatabaseFile;}
            set{m_DatabaseFile = value;}
        }
        public virtual bool DoNormalization
        {
            get{return m_bDoNormalization;}
            set{m_bDoNormalization = value;}
        }
        public virtual UpdateBitPositionCalculationConfiguration CalculateUpdateBit
        {
            get{return m_CalculateUpdateBit;}
            set{m_CalculateUpdateBit = value;}
        }
        public virtual LINChannelPostfixConfiguration UseLINChannelPostfix
        {
            get{return m_UseLINChannelPostfix;}
            set{m_UseLINChannelPostfix = value;}
        }
        public virtual NetworkType TypeOfNetwork
        {
            get{return m_TypeOfNetwork;}
        }
        public virtual OpenDatabaseResult OpenResult
        {
            get{return m_OpenResult;}
        }
        public virtual IDatabase Database
        {
            get{return m_Database;}
        }
        public virtual void SetBLOBForDeserialization(byte[] sourceMemory)
        {
            m_BLOBForDeserialization = sourceMemory;
        }
        public virtual string LanguageCode
        {
            get{return m_LanguageCode;}
            set{m_LanguageCode = value;}
        }
        public virtual bool LDFEditorMode
        {
            get{return m_bLDFEditorMode;}
            set{m_bLDFEditorMode = value;}
        }
        public virtual EncodingForNETStringConversionsConfiguration EncodingForNETStringConversions
        {
            get{return m_EncodingForNETStringConversions;}
            set{m_EncodingForNETStringConversions = value;}
        }
        public virtual void SetInputStream(Stream inputStream)
        {
            m_InputStream = inputStream;
        }
        public VNetworkInfo()
        {
            m_UniqueKey = (uint)System.Threading.Interlocked.Increment(ref s_LastUniqueKey);
            m_NetworkName = string.Empty;
            m_DatabaseFile = string.Empty;
            m_bDoNormalization = false;
            m_CalculateUpdateBit = UpdateBitPositionCalculationConfiguration.NoUpdateBitPositionCalculation;
            m_UseLINChannelPostfix = LINChannelPostfixConfiguration.DisableLINChannelPostfix;
            m_TypeOfNetwork = NetworkType.kNetworkTypeUnspec;
            m_OpenResult = OpenDatabaseResult.OpenResultUnspec;
            m_Database = null;
            m_BLOBForDeserialization = null;
            m_LanguageCode = string.Empty;
            m_bLDFEditorMode = false;
            m_EncodingForNETStringConversions = EncodingForNETStringConversionsConfiguration.MachineDefault;
            m_InputStream = null;
        }
        /* protected: */
        protected virtual void Dispose(bool fullDispose)
        {
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        // Network infos are no pool objects: their unique keys are counted here.
        private static int s_LastUniqueKey;

        private uint m_UniqueKey;
        private string m_NetworkName;
        private string m_DatabaseFile;
        private bool m_bDoNormalization;
        private UpdateBitPositionCalculationConfiguration m_CalculateUpdateBit;
        private LINChannelPostfixConfiguration m_UseLINChannelPostfix;
        // Written by GetNetworkInfosOfDatabaseFile / OpenDatabasesByNetworkInfos; the BLOB or stream is opened instead of
        // the file (VDBManagerImpl.OpenDatabaseByNetworkInfo; with a stream DatabaseFile still names the file and its kind).
        internal NetworkType m_TypeOfNetwork;
        internal OpenDatabaseResult m_OpenResult;
        internal IDatabase m_Database;
        internal byte[] m_BLOBForDeserialization;
        internal Stream m_InputStream;
        private string m_LanguageCode;
        private bool m_bLDFEditorMode;
        private EncodingForNETStringConversionsConfiguration m_EncodingForNETStringConversions;
    }
}

// The native (COM side) network info, only held through a boost::shared_ptr (Module1.GetSharedPointerTarget,
// AssignNetworkInfoPointer); distinct from the managed NET.VNetworkInfo.
[System.Runtime.CompilerServices.NativeCppClass]
internal struct VNetworkInfo
{
}
