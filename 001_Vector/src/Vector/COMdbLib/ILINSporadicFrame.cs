/*
 * LIN sporadic frame that exposes the unconditional frames associated with it.
 */
#pragma warning disable 1591
namespace Vector.COMdbLib
{
	public interface ILINSporadicFrame : ILINFrame
	{
        ILINUnconditionalFrameSet AssociatedFrames { get; }
	}
}
#pragma warning restore 1591
