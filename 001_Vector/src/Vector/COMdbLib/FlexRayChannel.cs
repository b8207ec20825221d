/*
 * Numbers the FlexRay channels so that ChannelAB (3) equals ChannelA (1) ORed with ChannelB (2).
 */
namespace Vector.COMdbLib
{
  public enum FlexRayChannel
  {
    ChannelA = 1,
    ChannelB = 2,
    ChannelAB = 3
  }
}
