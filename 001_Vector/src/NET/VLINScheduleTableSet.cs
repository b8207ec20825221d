/*
 * Typed set of ILINScheduleTable objects on ObjectSetTemplate. Name lookup and name sorting use
 * the base's first string index, keyed by the table name through GetStringKey1, and CreateEmptySet
 * gives the base an empty VLINScheduleTableSet for derived sets.
 */
using System.Runtime.CompilerServices;
using Vector.COMdbLib;

namespace NET
{
    // Set of LIN schedule tables (ILINScheduleTableSet): string index 1 the name.
    internal class VLINScheduleTableSet : ObjectSetTemplate<ILINScheduleTable>, ILINScheduleTableSet
    {
        public VLINScheduleTableSet()
        {
        }

        [IndexerName("LINScheduleTable")]
        public new virtual ILINScheduleTable this[uint index]
        {
            get { return InternalGetObject((int)index); }
        }

        public virtual ILINScheduleTable GetLINScheduleTableByName(string name)
        {
            return InternalGetObjectByStringIndex1(name);
        }

        public virtual ILINScheduleTableSet GetLINScheduleTablesSortedByName(bool ascending)
        {
            // The cast throws InvalidCastException unless the base returns an
            // ILINScheduleTableSet.
            return (ILINScheduleTableSet)GetSortedByStringIndex1(ascending);
        }

        protected override string GetStringKey1(ILINScheduleTable element) { return element.Name; }
        protected override ObjectSetTemplate<ILINScheduleTable> CreateEmptySet() { return new VLINScheduleTableSet(); }
    }
}
