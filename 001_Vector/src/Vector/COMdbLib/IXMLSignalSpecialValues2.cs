/*
 * Extends the XML special values with a FIBEX signal type.
 */
namespace Vector.COMdbLib
{
    public interface IXMLSignalSpecialValues2 : IXMLSignalSpecialValues
    {
        IFIBEXSignalType FIBEXSignalType { get; }
    }
}
