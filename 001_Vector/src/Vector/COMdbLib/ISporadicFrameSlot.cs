/*
 * A LIN schedule table slot that references a sporadic frame.
 */
namespace Vector.COMdbLib
{
    public interface ISporadicFrameSlot : ILINScheduleTableSlot
    {
        ILINSporadicFrame LINSporadicFrame { get; }	
    }
}
