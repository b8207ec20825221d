/*
 * LIN schedule slot for a conditional NAD change: NAD, ID, byte index, mask, invert and the new
 * NAD.
 */
namespace Vector.COMdbLib
{
  public interface IConditionalChangeNADSlot : ILINScheduleTableSlot
  {
    uint NAD { get; }
    uint ID { get; }
    uint ByteIndex { get; }
    byte Mask { get; }
    byte Invert { get; }
    uint NewNAD { get; }
  }
}
