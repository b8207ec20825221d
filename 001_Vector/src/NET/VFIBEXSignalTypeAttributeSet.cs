/*
 * Typed access to a FIBEX signal type attribute set. Position lookup goes through get_Item and the
 * indexer. Name lookup goes through string index 1, returning either the first match or all
 * matches gathered into a fresh set.
 */
namespace NET
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using Vector.COMdbLib;
    using InternalStorage.FlexRay;

    internal partial class VFIBEXSignalTypeAttributeSet : FibexSignalTypeAttributeSetBase, IFIBEXSignalTypeAttributeSet
    {
        public VFIBEXSignalTypeAttributeSet()
        {
        }


        [return: MarshalAs(UnmanagedType.Interface)]
        [SpecialName]
        public virtual IFIBEXSignalTypeAttribute get_Item([In] [MarshalAs(UnmanagedType.I4)] uint index)
        {
            // The uint index is cast to int before the lookup; get_Item and the indexer take the
            // same path.
            return InternalGetObject((int)index);
        }


        [IndexerName("FIBEXSignalTypeAttribute")]
        public virtual IFIBEXSignalTypeAttribute this[[In] [MarshalAs(UnmanagedType.I4)] uint index] => InternalGetObject((int)index);


        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual IFIBEXSignalTypeAttribute GetFIBEXSignalTypeAttributeByName(
            [In] [MarshalAs(UnmanagedType.BStr)] string name
        )
        {
            return InternalGetObjectByStringIndex1(name);
        }


        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual IFIBEXSignalTypeAttributeSet GetFIBEXSignalTypeAttributesByName(
            [In] [MarshalAs(UnmanagedType.BStr)] string name
        )
        {
            // A new, empty set is passed by ref to receive the matches, so each call returns a
            // separate set.
            IFIBEXSignalTypeAttributeSet result = new VFIBEXSignalTypeAttributeSet();
            return InternalGetObjectsByStringIndex1(name, ref result);
        }
    }
}
