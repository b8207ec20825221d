/*
 * Typed set of ILINFrame objects of any LIN frame kind on ObjectSetTemplate, with name, unique-key
 * and ID lookups. The overrides at the end key the base's string and number indexes by name and
 * ID, and give it an empty VLINFrameSet for derived sets.
 */
using System.Runtime.CompilerServices;
using Vector.COMdbLib;

namespace NET
{
    // Set of LIN frames of any kind (ILINFrameSet): string index 1 the name, number index 1 the ID.
    internal class VLINFrameSet : ObjectSetTemplate<ILINFrame>, ILINFrameSet
    {
        public VLINFrameSet()
        {
        }

        [IndexerName("LINFrame")]
        public new virtual ILINFrame this[uint index]
        {
            get { return InternalGetObject((int)index); }
        }

        public virtual ILINFrame GetLINFrameByName(string name)
        {
            return InternalGetObjectByStringIndex1(name);
        }

        public virtual ILINFrameSet GetLINFramesSortedByName(bool ascending)
        {
            return (ILINFrameSet)GetSortedByStringIndex1(ascending);
        }

        public virtual ILINFrame GetLINFrameByUniqueKey(uint uniqueKey)
        {
            // The cast throws InvalidCastException if the object under that key isn't an
            // ILINFrame.
            return (ILINFrame)InternalGetObjectByUniqueKeyIndex(uniqueKey);
        }

        public virtual ILINFrame GetLINFrameByID(uint ID)
        {
            return InternalGetObjectByNumberIndex1(ID);
        }

        public virtual ILINFrameSet GetLINFramesByID(uint ID)
        {
            // Tests every element, so all frames sharing the ID come back as one set, whereas
            // GetLINFrameByID yields a single frame.
            return (ILINFrameSet)InternalGetObjectsWhere(frame => frame.ID == ID);
        }

        protected override string GetStringKey1(ILINFrame element) { return element.Name; }
        protected override uint GetNumberKey1(ILINFrame element) { return element.ID; }
        protected override ObjectSetTemplate<ILINFrame> CreateEmptySet() { return new VLINFrameSet(); }
    }
}
