/*
 * Declares the settings handed to late initialization: whether LIN channel postfixes apply, with
 * or without the master node, and whether update-bit positions are calculated for FIBEX or FIBEX+.
 */
namespace NET
{
  internal interface ILateInitInfos
  {
    LINChannelPostfixConfiguration IsLINChannelPostfixActive { get; }
    UpdateBitPositionCalculationConfiguration CalculateUpdateBit { get; }

    enum LINChannelPostfixConfiguration
    {
      kDisableLINChannelPostfix = 0,
      kEnableLINChannelPostfixExceptMasterNode = 1,
      kEnableLINChannelPostfixIncludingMasterNode = 2
    }

    enum UpdateBitPositionCalculationConfiguration
    {
      kNoUpdateBitPositionCalculation = 0,
      kCalculateUpdateBitPositionForFIBEX = 1,
      kCalculateUpdateBitPositionForFIBEXPlus = 2
    }
  }
}
