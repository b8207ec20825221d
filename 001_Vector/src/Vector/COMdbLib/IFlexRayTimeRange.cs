/*
 * Time value with relative and absolute tolerances; the value and the absolute tolerance are
 * strings, while the relative tolerance is an int.
 */
#pragma warning disable 1591
namespace Vector.COMdbLib
{
	public interface IFlexRayTimeRange : ICOMdbLibObject
	{
		string Value { get; }
		int RelativeTolerance { get; }
		string AbsoluteTolerance { get; }
	}
}
#pragma warning restore 1591
