/*
 * Schedule table slot that carries one LIN event-triggered frame.
 */
#pragma warning disable 1591
namespace Vector.COMdbLib
{
    public interface IEventTriggeredFrameSlot : ILINScheduleTableSlot
    {
        Vector.COMdbLib.ILINEventTriggeredFrame LINEventTriggeredFrame { get; }
    }
}
#pragma warning restore 1591
