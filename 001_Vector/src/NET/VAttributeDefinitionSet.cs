/*
 * Typed set of attribute definitions that adds name and object-type lookups on top of its list
 * base.
 */
using System.Runtime.CompilerServices;
using Vector.COMdbLib;

namespace NET
{
	internal class VAttributeDefinitionSet : AttributeDefinitionListBase, IAttributeDefinitionSet
	{
		public VAttributeDefinitionSet()
		{
		}

		public virtual IAttributeDefinition get_Item(uint index)
		{
			return base.InternalGetObject((int)index);
		}

		[IndexerName("AttributeDefinition")]
		public virtual IAttributeDefinition this[uint index]
		{
			get
			{
				return base.InternalGetObject((int)index);
			}
		}

		public virtual IAttributeDefinition GetAttributeDefinitionByName(string name)
		{
			return base.InternalGetObjectByStringIndex1(name);
		}

		public virtual IAttributeDefinitionSet GetAttributeDefinitionsByObjectType(COMdbLibObjectType objectType)
		{
			// Types above 8 give null; a negative enum value cast to uint becomes huge, e.g. -1 as
			// 4294967295, and also gives null.
			if ((uint)objectType <= 8u)
			{
				// A new empty set is handed to the number index 1 lookup, which the base groups by
				// ObjectType.
				IAttributeDefinitionSet result = new VAttributeDefinitionSet();
				return this.InternalGetObjectsByNumberIndex1((uint)objectType, ref result);
			}
			return null;
		}
	}
}
