using System.Runtime.InteropServices;
using DataManagement;
using InternalStorage;
using Vector.COMdbLib;

namespace NET
{
    /*
    ********************************
    VLDFSignalSpecialValues class
    ********************************
    */
    // The LDF values of a signal (ISignal.LDFSignalSpecialValues): its init value from Signals (a number or a byte array),
    // its encoding type from Signal_representation and its publisher, read from the LDF part of its Signal record.
    internal class VLDFSignalSpecialValues : ILDFSignalSpecialValues
    {
        private unsafe Signal* m_pSignal;
        private IDatabaseEnvironmentNET m_DatabaseEnvironmentNET;
        private ILDFEncodingType m_LDFEncodingType;
        private INode m_PublisherNode;

        public unsafe VLDFSignalSpecialValues(Signal* pSignal, IDatabaseEnvironmentNET databaseEnvironmentNET, ILDFEncodingType ldfEncodingType, INode publisherNode)
        {
            m_pSignal = pSignal;
            m_DatabaseEnvironmentNET = databaseEnvironmentNET;
            m_LDFEncodingType = ldfEncodingType;
            m_PublisherNode = publisherNode;
        }

        public unsafe virtual bool IsByteArray
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return m_pSignal->IsLDFByteArray != 0; }
        }

        public unsafe virtual uint InitValue
        {
            get { return m_pSignal->LDFInitValue; }
        }

        // The bytes of the init value array, byte 0 the lowest.
        public unsafe virtual ulong ByteArrayInitValue
        {
            get { return m_pSignal->LDFByteArrayInitValue; }
        }

        public unsafe virtual IOptionalPropertyResult GetByteArrayInitValueByIndex(uint index, ref byte valueOut)
        {
            if (m_pSignal->IsLDFByteArray == 0 || index >= m_pSignal->LDFByteArrayLength)
                return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_NotAvailable();
            valueOut = (byte)(m_pSignal->LDFByteArrayInitValue >> (int)(index * 8u));
            return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_Available();
        }

        public virtual ILDFEncodingType LDFEncodingType
        {
            get { return m_LDFEncodingType; }
        }

        public virtual INode PublisherNode
        {
            get { return m_PublisherNode; }
        }
    }
}
