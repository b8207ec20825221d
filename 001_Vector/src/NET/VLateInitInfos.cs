/*
 * Carries two open options, LIN channel postfix and update-bit calculation, from the public enum
 * types into the internal ILateInitInfos nested enums. The values are fixed at construction and
 * only read afterwards.
 */
namespace NET
{
    /*
    ********************************
    VLateInitInfos class
    ********************************
    */
    // The open options that the late initialisation of the NET objects uses (INetworkInfo.UseLINChannelPostfix and
    // CalculateUpdateBit, via DatabaseOpenInfos_InterfaceLevel).
    internal class VLateInitInfos : ILateInitInfos
    {
        private ILateInitInfos.LINChannelPostfixConfiguration m_IsLINChannelPostfixActive;
        private ILateInitInfos.UpdateBitPositionCalculationConfiguration m_CalculateUpdateBit;

        public VLateInitInfos(Vector.COMdbLib.LINChannelPostfixConfiguration useLINChannelPostfix, Vector.COMdbLib.UpdateBitPositionCalculationConfiguration calculateUpdateBit)
        {
            // An enum-to-enum cast keeps the underlying number. Each public value therefore maps
            // to the internal member with the same number, not the same name, so the two enums
            // must stay numerically aligned.
            m_IsLINChannelPostfixActive = (ILateInitInfos.LINChannelPostfixConfiguration)useLINChannelPostfix;
            m_CalculateUpdateBit = (ILateInitInfos.UpdateBitPositionCalculationConfiguration)calculateUpdateBit;
        }

        public virtual ILateInitInfos.LINChannelPostfixConfiguration IsLINChannelPostfixActive
        {
            get { return m_IsLINChannelPostfixActive; }
        }

        public virtual ILateInitInfos.UpdateBitPositionCalculationConfiguration CalculateUpdateBit
        {
            get { return m_CalculateUpdateBit; }
        }
    }
}
