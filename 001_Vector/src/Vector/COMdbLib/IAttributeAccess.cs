/*
 * Gives an object's attribute values, together with all attribute definitions and the definitions
 * for this object's type. It also reads numbers or strings by name, returning an AttributeResult,
 * and checks whether an attribute exists or holds its default.
 */
namespace Vector.COMdbLib
{
  public interface IAttributeAccess
  {
    IAttributeValueSet AttributeValues { get; }

    IAttributeDefinitionSet AllAttributeDefinitions { get; }
    IAttributeDefinitionSet AttributeDefinitionsOfObject { get; }

    AttributeResult GetNumberValue(string attributeName, ref double valueOut);
    AttributeResult GetStringValue(string attributeName, ref string valueOut);

    bool AttributeExists(string attributeName);
    bool AttributeExistsForThisObjectType(string attributeName);
    bool IsAttributeDefault(string attributeName);
  }
}
