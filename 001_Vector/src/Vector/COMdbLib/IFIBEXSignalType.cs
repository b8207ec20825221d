/*
 * FIBEX signal type given by method and type strings, plus a set of named attributes.
 */
#pragma warning disable 1591
namespace Vector.COMdbLib
{
	using System;

	public interface IFIBEXSignalType : ICOMdbLibObject
	{
		IFIBEXSignalTypeAttributeSet Attributes { get; }
		string Method { get; }
		string Type { get; }
	}
}
#pragma warning restore 1591
