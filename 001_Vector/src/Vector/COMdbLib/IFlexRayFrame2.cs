/*
 * Extended frame that adds the payload preamble indicator, marshalled as a one-byte boolean.
 */
#pragma warning disable 1591
namespace Vector.COMdbLib
{
	using System.Runtime.InteropServices;

	public interface IFlexRayFrame2 : IFlexRayFrame
	{
		bool PayloadPreambleIndicator { [return: MarshalAs(UnmanagedType.U1)] get; }
	}
}
#pragma warning restore 1591
