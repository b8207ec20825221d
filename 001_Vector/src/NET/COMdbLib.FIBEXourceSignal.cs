namespace NET
{
    using DataManagement;
    using InternalStorage;
    using InternalStorage.Common;
    using Vector.COMdbLib;

    internal class FibexSignal : SignalOptionalValues
    {
        private unsafe Signal* m_pSignal;
        private IDatabaseEnvironmentNET m_DatabaseEnvironmentNET;
        private IFIBEXSignalType m_FIBEXSignalType;


        public virtual IFIBEXSignalType FIBEXSignalType => m_FIBEXSignalType;
    }
}
