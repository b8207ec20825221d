/*
 * Names the two FlexRay bit-counting policies, monotone and sawtooth.
 */
namespace Vector.COMdbLib
{
  public enum FlexRayBitCountingPolicy
  {
    Monotone = 0,
    Sawtooth = 1
  }
}
