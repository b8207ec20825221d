/*
 * Holds an exchange format with its major and minor version, as transformers report for their
 * input and output; the values are set only in the constructor.
 */
namespace Framework
{
    public class FormatDescription : IFormatDescription
    {
        private Format format;
        private int majorVersion;
        private int minorVersion;

        public FormatDescription(Format format, int majorVersion, int minorVersion)
        {
            this.format = format;
            this.majorVersion = majorVersion;
            this.minorVersion = minorVersion;
        }

        /// <summary>
        /// The DBC output is described as version 0.0.
        /// </summary>
        public Format ExchangeFormat { get { return format; } }
        public int MajorVersion { get { return majorVersion; } }
        public int MinorVersion { get { return minorVersion; } }
    }
}
