/*
 * A LIN schedule slot that names the frame to unassign and the slave node it concerns.
 */
namespace Vector.COMdbLib
{
    public interface IUnassignFrameIdSlot : ILINScheduleTableSlot
    {
        ILINFrame FrameToUnassign { get; }
        ILINSlaveNode LINSlaveNode { get; }	
    }
}
