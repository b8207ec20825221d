#pragma warning disable 1591
namespace Vector.COMdbLib
{
	using System;
	using System.Runtime.InteropServices;

    /// <summary>
    /// Interface provides access to LDF signal special values.
    /// </summary>
    public interface ILDFSignalSpecialValues
    {
		/// <summary>
		/// Normal signal (FALSE) / byte array signal (TRUE).
		/// </summary>
		bool IsByteArray { [return: MarshalAs(UnmanagedType.U1)] get; }
		
		/// <summary>
		/// Init value.
		/// </summary>
		uint InitValue { get; }
		
		/// <summary>
		/// Init value of the whole byte array signal.
		/// </summary>
		ulong ByteArrayInitValue { get; }
		
		/// <summary>
		/// Init value of the respective byte (start at 0) of the byte array signal.
		/// </summary>
		/// <param name="index">Index of the byte.</param>
		/// <param name="valueOut">Output value.</param>
		IOptionalPropertyResult GetByteArrayInitValueByIndex( uint index, ref byte valueOut);
		
		/// <summary>
		/// LDF encoding type.
		/// </summary>
		ILDFEncodingType LDFEncodingType { get; }
		
		/// <summary>
		/// Publisher node.
		/// </summary>
		INode PublisherNode { get; }
    }
}
#pragma warning restore 1591
