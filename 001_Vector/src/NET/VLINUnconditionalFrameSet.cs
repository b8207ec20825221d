/*
 * Holds LIN unconditional frames in an ObjectSetTemplate. The frame name is the first string key
 * and the frame ID the first number key, and the base builds its look-ups and sorted sets from
 * them. Look-ups by ID come in two forms: a filtered subset holding every match, or a single frame
 * taken from the number index. CreateEmptySet lets the base build derived sets of this type, so
 * they can be cast back to ILINUnconditionalFrameSet.
 */
using System.Runtime.CompilerServices;
using Vector.COMdbLib;

namespace NET
{
    // Set of LIN unconditional frames (ILINUnconditionalFrameSet): string index 1 the name, number index 1 the ID.
    internal class VLINUnconditionalFrameSet : ObjectSetTemplate<ILINUnconditionalFrame>, ILINUnconditionalFrameSet
    {
        public VLINUnconditionalFrameSet()
        {
        }

        [IndexerName("LINUnconditionalFrame")]
        public new virtual ILINUnconditionalFrame this[uint index]
        {
            get { return InternalGetObject((int)index); }
        }

        public virtual ILINUnconditionalFrame GetLINUnconditionalFrameByName(string name)
        {
            return InternalGetObjectByStringIndex1(name);
        }

        public virtual ILINUnconditionalFrameSet GetLINUnconditionalFramesByID(uint ID)
        {
            // This scans every frame with a filter and returns all matches as a new set. For
            // example, two frames with ID 5 both come back, and an unknown ID gives an empty set.
            return (ILINUnconditionalFrameSet)InternalGetObjectsWhere(frame => frame.ID == ID);
        }

        public virtual ILINUnconditionalFrame GetLINUnconditionalFrameByID(uint ID)
        {
            // Unlike the filter above, this returns one frame through the base's number index,
            // keyed by GetNumberKey1.
            return InternalGetObjectByNumberIndex1(ID);
        }

        public virtual ILINUnconditionalFrameSet GetLINUnconditionalFramesSortedByName(bool ascending)
        {
            return (ILINUnconditionalFrameSet)GetSortedByStringIndex1(ascending);
        }

        public virtual ILINUnconditionalFrameSet GetLINUnconditionalFramesSortedByID(bool ascending)
        {
            return (ILINUnconditionalFrameSet)GetSortedByNumberIndex1(ascending);
        }

        protected override string GetStringKey1(ILINUnconditionalFrame element) { return element.Name; }
        /// <summary>
        /// Supplies the ID that the number index and the by-ID sort rely on.
        /// </summary>
        protected override uint GetNumberKey1(ILINUnconditionalFrame element) { return element.ID; }
        protected override ObjectSetTemplate<ILINUnconditionalFrame> CreateEmptySet() { return new VLINUnconditionalFrameSet(); }
    }
}
