/*
 * Typed view of the database set, where positional access returns IDatabase and files resolve
 * through string index 1, built from DatabaseFile.
 */
using System.Runtime.CompilerServices;
using Vector.COMdbLib;

namespace NET
{
    class VDatabaseSet : DatabaseSetBase, IDatabaseSet
    {
        public VDatabaseSet()
        {
        }

        public virtual IDatabase get_Item(uint index)
        {
            return InternalGetObject((int)index);
        }

        [IndexerName("Database")]
        public new virtual IDatabase this[uint index]
        {
            get
            {
                return InternalGetObject((int)index);
            }
        }

        /// <summary>
        /// The path must equal the stored DatabaseFile string exactly, case included.
        /// </summary>
        public virtual IDatabase GetDatabaseByFileAndPath(string databaseFile)
        {
            return InternalGetObjectByStringIndex1(databaseFile);
        }
    }
}
