/*
 * Sets whether a LIN channel postfix is used, and whether the master node receives it too.
 */
namespace Vector.COMdbLib
{
    public enum LINChannelPostfixConfiguration
    {
        DisableLINChannelPostfix = 0,
        EnableLINChannelPostfixExceptMasterNode = 1,
        EnableLINChannelPostfixIncludingMasterNode = 2
    }
}
