/*
 * Reports the FIBEX version as a type and a string, with boolean checks for minimum versions and
 * for PDU model support.
 */
#pragma warning disable 1591
namespace Vector.COMdbLib
{
	using System.Runtime.InteropServices;

	/// <summary>
	/// Unlike the other objects here, it does not derive from ICOMdbLibObject.
	/// </summary>
	public interface IFIBEXVersion
	{
		FIBEXVersionType VersionType { get; }
		string VersionString { get; }

		[return: MarshalAs(UnmanagedType.U1)]
		bool IsMin20();
		
		[return: MarshalAs(UnmanagedType.U1)]
		bool IsMin30();
		
		[return: MarshalAs(UnmanagedType.U1)]
		bool SupportsPDUModel();
	}
}
#pragma warning restore 1591
