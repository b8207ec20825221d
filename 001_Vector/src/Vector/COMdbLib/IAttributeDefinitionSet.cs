/*
 * Typed collection of attribute definitions, with lookup by name, a filtered set by object type,
 * and a set sorted by name in either direction; its uint indexer is named AttributeDefinition.
 */
using System.Collections;
using System.Collections.Generic;

namespace Vector.COMdbLib
{
  public interface IAttributeDefinitionSet : ICOMdbLibObjectSet, IEnumerable<IAttributeDefinition>
  {
    [System.Runtime.CompilerServices.IndexerName("AttributeDefinition")]
    IAttributeDefinition this[uint index] { get; }

    IAttributeDefinition GetAttributeDefinitionByName(string name);
    IAttributeDefinitionSet GetAttributeDefinitionsByObjectType(COMdbLibObjectType objectType);
    IAttributeDefinitionSet GetAttributeDefinitionsSortedByName(bool ascending);
  }
}
