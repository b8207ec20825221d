#pragma warning disable 1591
namespace Vector.COMdbLib
{
    /// <summary>
    /// Interface provides access to a single LDF encoding type.
    /// </summary>
    public interface ILDFEncodingType : ICOMdbLibObject
    {
		/// <summary>
        /// Name of the LDF encoding type.
        /// </summary>
		string Name { get; }
		
		/// <summary>
        /// LIN bus that contains the LDF encoding type.
        /// </summary>
		ILINBus LINBus { get; }

		/// <summary>
		/// Contained (textual) internal encodings.
		/// </summary>
		ITextualEncodingSet TextualEncodings { get; }

		/// <summary>
		/// Contained (linear) internal encodings.
		/// </summary>
		ILinearEncodingSet LinearEncodings { get; }
    }
}
#pragma warning restore 1591
