/*
 * One attribute value, readable as string or number, with its value type and definition.
 */
namespace Vector.COMdbLib
{
  public interface IAttributeValue : ICOMdbLibObject
  {
    string StringValue { get; }
    double NumberValue { get; }
    COMdbLibDataType ValueType { get; }

    IAttributeDefinition AttributeDefinition { get; }
  }
}
