#pragma warning disable 1591
namespace Vector.COMdbLib
{
	/// <summary>
	///Interface for encodings that have lower and upper separately checked bounds
    ///</summary>
	public interface IEncoding : ICOMdbLibObject
	{
		/// <summary>
		/// Both bounds are signed 64-bit values, so a range may lie partly or wholly below zero.
		/// </summary>
		long LowerBound { get; }
		long UpperBound { get; }
	}
}
#pragma warning restore 1591
