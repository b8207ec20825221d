/*
 * Links a LIN frame to its position index, with an optional message ID.
 */
namespace Vector.COMdbLib
{
  public interface IConfigurableFrame : ICOMdbLibObject
  {
    uint PositionIndex { get; }
    ILINFrame LINFrame { get; }
    IOptionalPropertyResult GetMessageID(ref uint valueOut);
  }
}
