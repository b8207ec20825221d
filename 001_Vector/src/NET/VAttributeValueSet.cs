/*
 * Typed set of attribute values; by-name lookup goes through string index 1, which the base keys
 * by each value's attribute definition name.
 */
using System.Runtime.CompilerServices;
using Vector.COMdbLib;

namespace NET
{
	internal class VAttributeValueSet : AttributeValueListBase, IAttributeValueSet
	{
		public VAttributeValueSet()
		{
		}

		public virtual IAttributeValue get_Item(uint index)
		{
			return base.InternalGetObject((int)index);
		}

		[IndexerName("AttributeValue")]
		public virtual IAttributeValue this[uint index]
		{
			get
			{
				return base.InternalGetObject((int)index);
			}
		}

		public virtual IAttributeValue GetAttributeValueByName(string name)
		{
			return base.InternalGetObjectByStringIndex1(name);
		}
	}
}
