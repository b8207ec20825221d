namespace NET
{
    using DataManagement;
    using InternalStorage;
    using InternalStorage.Common;
    using Vector.COMdbLib;

    internal class FibexSignal : SignalOptionalValues, IXMLSignalSpecialValues2
    {
        private unsafe Signal* m_pSignal;
        private IDatabaseEnvironmentNET m_DatabaseEnvironmentNET;
        private IFIBEXSignalType m_FIBEXSignalType;


        public virtual IFIBEXSignalType FIBEXSignalType => m_FIBEXSignalType;

        // The special values of a signal of a FIBEX file and its FIBEX+ signal type (null: none).
        internal unsafe FibexSignal(Signal* pSignal, IDatabaseEnvironmentNET databaseEnvironmentNET, IFIBEXSignalType fibexSignalType)
        {
            // The base keeps its own pointer and environment for the optional-value getters. The
            // fields below hold the same values.
            InitializeDataLink(pSignal, databaseEnvironmentNET);
            m_pSignal = pSignal;
            m_DatabaseEnvironmentNET = databaseEnvironmentNET;
            m_FIBEXSignalType = fibexSignalType;
        }
    }
}
