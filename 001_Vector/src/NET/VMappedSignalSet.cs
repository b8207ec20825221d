/*
 * Holds mapped signals in an ObjectSetTemplate. The signal's name is the first string key and its
 * start bit the first number key. Names support both a single-element look-up and a subset of all
 * matches; start bits support only the single-element form. CreateEmptySet lets derived sets be
 * cast back to IMappedSignalSet.
 */
using System.Runtime.CompilerServices;
using Vector.COMdbLib;

namespace NET
{
    // Set of mapped signals (IMappedSignalSet): string index 1 the signal's name, number index 1 the start bit.
    internal class VMappedSignalSet : ObjectSetTemplate<IMappedSignal>, IMappedSignalSet
    {
        public VMappedSignalSet()
        {
        }

        [IndexerName("MappedSignal")]
        public new virtual IMappedSignal this[uint index]
        {
            get { return InternalGetObject((int)index); }
        }

        public virtual IMappedSignal GetMappedSignalBySignalName(string signalName)
        {
            // Returns one element through the name index. Use the subset form below to get every
            // signal with that name.
            return InternalGetObjectByStringIndex1(signalName);
        }

        public virtual IMappedSignal GetMappedSignalByStartbit(uint startbit)
        {
            // Returns one element for the start bit through the number index. No subset form
            // exists for start bits.
            return InternalGetObjectByNumberIndex1(startbit);
        }

        public virtual IMappedSignalSet GetMappedSignalsSortedBySignalName(bool ascending)
        {
            return (IMappedSignalSet)GetSortedByStringIndex1(ascending);
        }

        public virtual IMappedSignalSet GetMappedSignalsSortedByStartbit(bool ascending)
        {
            return (IMappedSignalSet)GetSortedByNumberIndex1(ascending);
        }

        public virtual IMappedSignalSet GetMappedSignalsBySignalName(string signalName)
        {
            // Returns all elements whose signal name matches, as a new set of this type.
            return (IMappedSignalSet)InternalGetObjectsByStringIndex1(signalName);
        }

        /// <summary>
        /// Reads through Signal, so that reference must be set before indexing.
        /// </summary>
        protected override string GetStringKey1(IMappedSignal element) { return element.Signal.Name; }
        protected override uint GetNumberKey1(IMappedSignal element) { return element.Startbit; }
        protected override ObjectSetTemplate<IMappedSignal> CreateEmptySet() { return new VMappedSignalSet(); }
    }
}
