/*
 * Typed collection of attribute values with lookup by attribute name and a set sorted by name in
 * either direction.
 */
using System.Collections;
using System.Collections.Generic;

namespace Vector.COMdbLib
{
  public interface IAttributeValueSet : ICOMdbLibObjectSet, IEnumerable<IAttributeValue>
  {
    [System.Runtime.CompilerServices.IndexerName("AttributeValue")]
    IAttributeValue this[uint index] { get; }

    IAttributeValue GetAttributeValueByName(string attributeName);
    IAttributeValueSet GetAttributeValuesSortedByName(bool ascending);
  }
}
