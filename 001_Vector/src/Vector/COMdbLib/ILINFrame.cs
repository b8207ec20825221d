/*
 * Common LIN frame description: frame type, whether the ID is dynamic, size, checksum model and
 * conflict flag, an optional frame size, and a diagnostic flag. Booleans are marshalled as single
 * bytes.
 */
#pragma warning disable 1591
namespace Vector.COMdbLib
{
	using System;
	using System.Runtime.InteropServices;

	public interface ILINFrame : IFrameOrPDU
	{
		LINFrameType FrameType { get; }

		bool IsDynamicID { [return: MarshalAs(UnmanagedType.U1)] get; }

		/// <summary>
		/// Size is mandatory, while GetFrameSize reads an optional size through a ref argument.
		/// </summary>
		UInt32 Size { get; }

		LinChecksumModel CSModel { get; }

		bool IsCSModelConflict { [return: MarshalAs(UnmanagedType.U1)] get; }

		IOptionalPropertyResult GetFrameSize(ref UInt32 valueOut);
		
		/// <summary>
		/// Check frame for conditional frame ID of 0x3c.
		/// </summary>
		bool IsDiagnostic { [return: MarshalAs(UnmanagedType.U1)] get; }
	}
}
#pragma warning restore 1591
