/*
 * Typed set of signal groups built on ObjectSetTemplate. The indexer and the lookup methods cast
 * the template's results to the signal group types. The two overrides tell the template which key
 * to index (the group's Name) and how to create the empty set that sorted results are built into.
 */
using System.Runtime.CompilerServices;
using Vector.COMdbLib;

namespace NET
{
    // Set of signal groups (ISignalGroupSet): string index 1 the name.
    internal class VSignalGroupSet : ObjectSetTemplate<ISignalGroup>, ISignalGroupSet
    {
        public VSignalGroupSet()
        {
        }

        [IndexerName("SignalGroup")]
        public new virtual ISignalGroup this[uint index]
        {
            // The uint index is cast to int unchecked, so a value above int.MaxValue wraps to a
            // negative index.
            get { return InternalGetObject((int)index); }
        }

        public virtual ISignalGroup GetSignalGroupByName(string name)
        {
            return InternalGetObjectByStringIndex1(name);
        }

        public virtual ISignalGroupSet GetSignalGroupsSortedByName(bool ascending)
        {
            return (ISignalGroupSet)GetSortedByStringIndex1(ascending);
        }

        protected override string GetStringKey1(ISignalGroup element) { return element.Name; }
        protected override ObjectSetTemplate<ISignalGroup> CreateEmptySet() { return new VSignalGroupSet(); }
    }
}
