/*
 * Answers a signal's optional special values from its native record. Each getter tests one bit of
 * the int flag word at byte offset 132. When the bit is set, the getter copies the value out and
 * returns the environment's available result. Otherwise the ref argument keeps its incoming value
 * and the not-available result is returned. Bits 1, 2 and 4 gate the longs at offsets 92, 100 and
 * 108, and bit 8 gates the int at 116 read by GetClamp15Off.
 */
namespace NET
{
    using System.Security;
    using System.Runtime.InteropServices;
    using DataManagement;
    using Vector.COMdbLib;
    using InternalStorage;
    using InternalStorage.Common;
    
    internal class SignalSpecialValues : IXMLSignalSpecialValues
    {
        private unsafe Signal* m_pSignal;
        private IDatabaseEnvironmentNET m_DatabaseEnvironmentNET;


        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual unsafe IOptionalPropertyResult GetDefaultValue(ref long val)
        {
            Signal* pSignal = m_pSignal;
            // For example, a flag word of 5 has bits 1 and 4 set. This getter and
            // GetNotValidValueLowerLimit then answer, while the other two report not available.
            if((*(int*)((byte*)pSignal + 132) & 1) == 0)
            {
                return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_NotAvailable();
            }

            val = *(long*)((byte*)pSignal + 92);

            return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_Available();
        }


        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual unsafe IOptionalPropertyResult GetNotValidValueUpperLimit(ref long val)
        {
            Signal* pSignal = m_pSignal;
            if((*(int*)((byte*)pSignal + 132) & 2) == 0)
            {
                return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_NotAvailable();
            }

            val = *(long*)((byte*)pSignal + 100);

            return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_Available();
        }


        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual unsafe IOptionalPropertyResult GetNotValidValueLowerLimit(ref long val)
        {
            Signal* pSignal = m_pSignal;
            if((*(int*)((byte*)pSignal + 132) & 4) == 0)
            {
                return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_NotAvailable();
            }

            val = *(long*)((byte*)pSignal + 108);

            return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_Available();
        }


        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual unsafe IOptionalPropertyResult GetClamp15Off(
            ref SignalParam_CLAMP_15_OFF valueOut)
        {
            Signal* pSignal = m_pSignal;
            if((*(int*)((byte*)pSignal + 132) & 8) == 0)
            {
                return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_NotAvailable();
            }

            // The stored int is cast to the enum without a range check.
            valueOut = (SignalParam_CLAMP_15_OFF)(*(int*)((byte*)pSignal + 116));
            return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_Available();
        }


        public SignalSpecialValues()
        {
        }
    }
}
