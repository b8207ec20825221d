/*
 * LIN master node that adds jitter, timebase and its bus, plus two optional J2602 values written
 * through ref arguments.
 */
#pragma warning disable 1591
namespace Vector.COMdbLib
{
	public interface ILINMasterNode : INode
	{
		double Jitter { get; }

		ILINBus LINBus { get; }

		double Timebase { get; }

		IOptionalPropertyResult GetJ2602HeaderLength(ref double valueOut);
		IOptionalPropertyResult GetJ2602ResponseTolerance(ref double valueOut);
	}
}
#pragma warning restore 1591
