/*
 * Describes one attribute: name, comment, owning object type, data type, numeric range, number and
 * string defaults, its database and its textual encodings.
 */
namespace Vector.COMdbLib
{
  public interface IAttributeDefinition : ICOMdbLibObject
  {
    string Name { get; }
    string Comment { get; }
    COMdbLibObjectType ObjectType { get; }
    COMdbLibDataType DataType { get; }
    double Min { get; }
    double Max { get; }
    double DefaultNumber { get; }
    string DefaultString { get; }

    IDatabase Database { get; }
    ITextualEncodingAccess TextualEncodingAccess { get; }
  }
}
