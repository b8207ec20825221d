/*
 * One name and value string pair of a FIBEX signal type.
 */
#pragma warning disable 1591
namespace Vector.COMdbLib
{
	public interface IFIBEXSignalTypeAttribute : ICOMdbLibObject
	{
		string Name { get; }
		string Value { get; }
	}
}
#pragma warning restore 1591
