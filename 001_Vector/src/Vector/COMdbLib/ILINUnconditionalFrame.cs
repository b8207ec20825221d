/*
 * Declares LIN unconditional frames as ILINFrame, adding no members.
 */
#pragma warning disable 1591
namespace Vector.COMdbLib
{
	public interface ILINUnconditionalFrame : ILINFrame
	{
	}
}
#pragma warning restore 1591
