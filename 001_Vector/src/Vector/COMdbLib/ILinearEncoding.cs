#pragma warning disable 1591
namespace Vector.COMdbLib
{
	/// <summary>
	///This interface provides access to linear encoding
	///</summary>
	public interface ILinearEncoding : IEncoding
	{
		/// <summary>
		///Input to output factor
		///</summary>
		double Factor { get; }

		/// <summary>
		///Input to output offset
		///</summary>
		double Offset { get; }

		/// <summary>
		///Unit of the result after conversion
		///</summary>
		string Unit { get; }
	}
}
#pragma warning restore 1591
