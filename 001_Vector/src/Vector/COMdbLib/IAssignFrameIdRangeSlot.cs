/*
 * LIN schedule slot that assigns frame IDs to a slave node starting at a frame index. Each of the
 * four PIDs is optional and comes back through an IOptionalPropertyResult, with the value in the
 * ref argument.
 */
namespace Vector.COMdbLib
{
  public interface IAssignFrameIdRangeSlot : ILINScheduleTableSlot
  {
    uint FrameIndex { get; }
    ILINSlaveNode LINSlaveNode { get; }
    IOptionalPropertyResult GetFramePID1(ref ushort valueOut);
    IOptionalPropertyResult GetFramePID2(ref ushort valueOut);
    IOptionalPropertyResult GetFramePID3(ref ushort valueOut);
    IOptionalPropertyResult GetFramePID4(ref ushort valueOut);
  }
}
