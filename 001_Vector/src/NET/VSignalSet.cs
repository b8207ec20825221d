/*
 * Typed set of signals built on ObjectSetTemplate, indexed by each signal's Name. GetSignalByName
 * returns a single match, while GetSignalsByName returns all signals with that name as a new set.
 * GetSignalByUniqueKey uses the template's unique-key index instead of the name. CreateEmptySet
 * lets the template build typed result sets.
 */
using System.Runtime.CompilerServices;
using Vector.COMdbLib;

namespace NET
{
    // Set of signals (ISignalSet): string index 1 the name.
    internal class VSignalSet : ObjectSetTemplate<ISignal>, ISignalSet
    {
        public VSignalSet()
        {
        }

        [IndexerName("Signal")]
        public new virtual ISignal this[uint index]
        {
            get { return InternalGetObject((int)index); }
        }

        public virtual ISignal GetSignalByName(string name)
        {
            return InternalGetObjectByStringIndex1(name);
        }

        public virtual ISignalSet GetSignalsByName(string name)
        {
            return (ISignalSet)InternalGetObjectsByStringIndex1(name);
        }

        public virtual ISignalSet GetSignalsSortedByName(bool ascending)
        {
            return (ISignalSet)GetSortedByStringIndex1(ascending);
        }

        public virtual ISignal GetSignalByUniqueKey(uint uniqueKey)
        {
            return (ISignal)InternalGetObjectByUniqueKeyIndex(uniqueKey);
        }

        protected override string GetStringKey1(ISignal element) { return element.Name; }
        /// <summary>
        /// Lets the template create the typed set that filtered and sorted results are collected
        /// into.
        /// </summary>
        protected override ObjectSetTemplate<ISignal> CreateEmptySet() { return new VSignalSet(); }
    }
}
