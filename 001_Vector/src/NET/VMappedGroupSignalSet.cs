/*
 * Holds the signals of one signal group in an ObjectSetTemplate, keyed by each signal's name. The
 * key reads the Signal reference, which the group signal fills only in late initialisation.
 * Elements must therefore be indexed after that step, or keying throws on null.
 */
using System.Runtime.CompilerServices;
using Vector.COMdbLib;

namespace NET
{
    // Set of the signals of a signal group (IMappedGroupSignalSet): string index 1 the signal's name.
    internal class VMappedGroupSignalSet : ObjectSetTemplate<IMappedGroupSignal>, IMappedGroupSignalSet
    {
        public VMappedGroupSignalSet()
        {
        }

        [IndexerName("MappedGroupSignal")]
        public new virtual IMappedGroupSignal this[uint index]
        {
            get { return InternalGetObject((int)index); }
        }

        public virtual IMappedGroupSignal GetMappedGroupSignalBySignalName(string signalName)
        {
            return InternalGetObjectByStringIndex1(signalName);
        }

        public virtual IMappedGroupSignalSet GetMappedGroupSignalsSortedBySignalName(bool ascending)
        {
            return (IMappedGroupSignalSet)GetSortedByStringIndex1(ascending);
        }

        /// <summary>
        /// Throws NullReferenceException if Signal is still null, that is, before late
        /// initialisation.
        /// </summary>
        protected override string GetStringKey1(IMappedGroupSignal element) { return element.Signal.Name; }
        protected override ObjectSetTemplate<IMappedGroupSignal> CreateEmptySet() { return new VMappedGroupSignalSet(); }
    }
}
