/*
 * Holds LIN sporadic frames in an ObjectSetTemplate, which does the storing, indexing and sorting.
 * This class only supplies the frame name as the first string key and a fresh empty instance of
 * its own type for the sets that the base builds.
 */
using System.Runtime.CompilerServices;
using Vector.COMdbLib;

namespace NET
{
    // Set of LIN sporadic frames (ILINSporadicFrameSet): string index 1 the name.
    internal class VLINSporadicFrameSet : ObjectSetTemplate<ILINSporadicFrame>, ILINSporadicFrameSet
    {
        public VLINSporadicFrameSet()
        {
        }

        [IndexerName("LINSporadicFrame")]
        public new virtual ILINSporadicFrame this[uint index]
        {
            // The uint index is cast unchecked to int, so values above int.MaxValue reach the base
            // as negative numbers.
            get { return InternalGetObject((int)index); }
        }

        public virtual ILINSporadicFrame GetLINSporadicFrameByName(string name)
        {
            return InternalGetObjectByStringIndex1(name);
        }

        public virtual ILINSporadicFrameSet GetLINSporadicFramesSortedByName(bool ascending)
        {
            // The cast succeeds only if the base returns an ILINSporadicFrameSet, such as one made
            // by CreateEmptySet below; any other set type throws InvalidCastException.
            return (ILINSporadicFrameSet)GetSortedByStringIndex1(ascending);
        }

        protected override string GetStringKey1(ILINSporadicFrame element) { return element.Name; }
        protected override ObjectSetTemplate<ILINSporadicFrame> CreateEmptySet() { return new VLINSporadicFrameSet(); }
    }
}
