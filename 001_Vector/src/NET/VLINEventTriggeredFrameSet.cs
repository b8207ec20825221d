/*
 * Typed set of ILINEventTriggeredFrame objects on ObjectSetTemplate, indexed by name and by ID
 * through the overrides at the end. Single-result lookups and sorts go to base indexes, while the
 * plural ID lookup tests every element with a predicate.
 */
using System.Runtime.CompilerServices;
using Vector.COMdbLib;

namespace NET
{
    // Set of LIN event-triggered frames (ILINEventTriggeredFrameSet): string index 1 the name, number index 1 the ID.
    internal class VLINEventTriggeredFrameSet : ObjectSetTemplate<ILINEventTriggeredFrame>, ILINEventTriggeredFrameSet
    {
        public VLINEventTriggeredFrameSet()
        {
        }

        [IndexerName("LINEventTriggeredFrame")]
        public new virtual ILINEventTriggeredFrame this[uint index]
        {
            // The uint index is cast unchecked to int.
            get { return InternalGetObject((int)index); }
        }

        public virtual ILINEventTriggeredFrame GetLINEventTriggeredFrameByName(string name)
        {
            return InternalGetObjectByStringIndex1(name);
        }

        public virtual ILINEventTriggeredFrameSet GetLINEventTriggeredFramesByID(uint ID)
        {
            // Returns all frames with that ID as a new set, which may be empty.
            // GetLINEventTriggeredFrameByID, by contrast, returns a single frame through the
            // number index.
            return (ILINEventTriggeredFrameSet)InternalGetObjectsWhere(frame => frame.ID == ID);
        }

        public virtual ILINEventTriggeredFrame GetLINEventTriggeredFrameByID(uint ID)
        {
            return InternalGetObjectByNumberIndex1(ID);
        }

        public virtual ILINEventTriggeredFrameSet GetLINEventTriggeredFramesSortedByName(bool ascending)
        {
            return (ILINEventTriggeredFrameSet)GetSortedByStringIndex1(ascending);
        }

        public virtual ILINEventTriggeredFrameSet GetLINEventTriggeredFramesSortedByID(bool ascending)
        {
            // Sorts by the number key, which GetNumberKey1 defines as the frame ID.
            return (ILINEventTriggeredFrameSet)GetSortedByNumberIndex1(ascending);
        }

        protected override string GetStringKey1(ILINEventTriggeredFrame element) { return element.Name; }
        protected override uint GetNumberKey1(ILINEventTriggeredFrame element) { return element.ID; }
        protected override ObjectSetTemplate<ILINEventTriggeredFrame> CreateEmptySet() { return new VLINEventTriggeredFrameSet(); }
    }
}
