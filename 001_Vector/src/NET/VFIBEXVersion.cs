using System.Runtime.InteropServices;
using Vector.COMdbLib;

namespace NET
{
    // The FIBEX version of a database (IDatabase.FIBEXVersion): the VERSION of the file's FIBEX root element as written
    // (Database.Version, e.g. "3.1.0"), its type by the major and minor number. PDUs came with FIBEX 3.0.
    internal class VFIBEXVersion : IFIBEXVersion
    {
        private readonly string m_VersionString;
        private readonly FIBEXVersionType m_VersionType;

        public VFIBEXVersion(string versionString)
        {
            m_VersionString = versionString;
            m_VersionType = (FIBEXVersionType)FileReaders.FIBEX.FIBEXDocument.GetVersionType(versionString);
        }

        public virtual FIBEXVersionType VersionType
        {
            get { return m_VersionType; }
        }

        public virtual string VersionString
        {
            get { return m_VersionString; }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool IsMin20()
        {
            return m_VersionType >= FIBEXVersionType.FIBEXVersion_2_0;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool IsMin30()
        {
            return m_VersionType >= FIBEXVersionType.FIBEXVersion_3_0;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool SupportsPDUModel()
        {
            return IsMin30();
        }
    }
}
