/*
 * A LIN schedule table slot that references an unconditional frame.
 */
namespace Vector.COMdbLib
{
    public interface IUnconditionalFrameSlot : ILINScheduleTableSlot
    {
        ILINUnconditionalFrame LINUnconditionalFrame { get; }	
    }
}
