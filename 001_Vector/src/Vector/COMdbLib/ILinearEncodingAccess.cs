#pragma warning disable 1591
namespace Vector.COMdbLib
{
	using System.Runtime.InteropServices;

	/// <summary>
	///Interface for linear encoding access
	///</summary>
	public interface ILinearEncodingAccess
	{
		/// <summary>
		///Linear encodings as set
		///</summary>
		ILinearEncodingSet LinearEncodings { get; }

		/// <summary>
		///Get linear encoding for value as raw value
		///</summary>
		ILinearEncoding GetLinearEncodingForRawValue(long val);

		/// <summary>
		///Get linear encoding for value as physical value
		///</summary>
		ILinearEncoding GetLinearEncodingForPhysValue(double val);

		/// <summary>
		///Get linear encoding for value as raw value (throws a COMException if there are several encodings covering the same raw value)
		///</summary>
		ILinearEncoding GetLinearEncodingForRawValueStrict(long val);
		
		/// <summary>
		///Get linear encoding for value as physical value (throws a COMException if there are several encodings covering the same physical value)
		///</summary>
		ILinearEncoding GetLinearEncodingForPhysValueStrict(double val);
	}
}
#pragma warning restore 1591
