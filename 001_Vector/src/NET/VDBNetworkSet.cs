/*
 * Typed view of the network set, where positional access and get_Item return IDBNetwork and names
 * resolve through string index 1, built from Name.
 */
using System.Runtime.CompilerServices;
using Vector.COMdbLib;

namespace NET
{
    class VDBNetworkSet : DBNetworkSetBase, IDBNetworkSet
    {
        public VDBNetworkSet()
        {
        }

        public virtual IDBNetwork get_Item(uint index)
        {
            return InternalGetObject((int)index);
        }

        [IndexerName("DBNetwork")]
        public new virtual IDBNetwork this[uint index]
        {
            get
            {
                return InternalGetObject((int)index);
            }
        }

        /// <summary>
        /// Exact, case-sensitive name match; for duplicate names the first in list order wins.
        /// </summary>
        public virtual IDBNetwork GetDBNetworkByName(string name)
        {
            return InternalGetObjectByStringIndex1(name);
        }
    }
}
