namespace Framework
{
    /// <summary>
    /// Used by friends of the interface ITransformer to provide some informations about
    /// the processed exchange format.
    /// </summary>
    public interface IFormatDescription
    {
        /// <summary>
        /// Returns the enum descriping the exchange format.
        /// </summary>
        Format ExchangeFormat { get; }

        /// <summary>
        /// Major version of the exchange format, typically the 'N' of 'N.X'.
        /// </summary>
        int MajorVersion { get; }

        /// <summary>
        /// Minor version of the exchange format, typically the 'X' of 'N.X'.
        /// </summary>
        int MinorVersion { get; }
    }

    /// <summary>
    /// Supported exchange formats.
    /// </summary>
    public enum Format {XML, FIBEXPLUS, FIBEX, SYSTEMTEMPLATE, DBC};
}
