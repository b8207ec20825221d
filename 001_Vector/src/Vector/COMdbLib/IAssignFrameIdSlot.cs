/*
 * LIN schedule slot naming one frame to assign to one slave node.
 */
namespace Vector.COMdbLib
{
  public interface IAssignFrameIdSlot : ILINScheduleTableSlot
  {
    ILINFrame FrameToAssign { get; }
    ILINSlaveNode LINSlaveNode { get; }
  }
}
