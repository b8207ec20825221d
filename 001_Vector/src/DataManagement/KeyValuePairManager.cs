using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace DataManagement
{
    // Key/value pairs of a manager (NET.VDBManagerImpl.m_pKeyValuePairManager): a std::map of CString key to CString
    // value, +4 the head node, +8 the number of pairs. A node is +0 left, +4 parent, +8 right, +12 key, +16 value,
    // +20 color, +21 "is head" flag. Built by Module1.ConstructKeyValuePairManager, released by Module1.ReleaseKeyValuePairManager.
    [StructLayout(LayoutKind.Explicit, Size = 12)]
    [NativeCppClass]
    internal struct KeyValuePairManager
    {
        /// <summary>
        /// +0 is not declared. m_pHead points to the sentinel node that carries the "is head" flag;
        /// m_Size counts the pairs and is 0 for an empty map.
        /// </summary>
        [FieldOffset(4)] internal int m_pHead;
        [FieldOffset(8)] internal uint m_Size;
    }
}
