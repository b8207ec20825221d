/*
 * Holds the signal groups placed in a frame or PDU in an ObjectSetTemplate, keyed by the group's
 * name. Keying reads the SignalGroup reference, which is set only by late initialisation.
 */
using System.Runtime.CompilerServices;
using Vector.COMdbLib;

namespace NET
{
    // Set of signal groups in a frame or PDU (IMappedSignalGroupSet): string index 1 the group's name.
    internal class VMappedSignalGroupSet : ObjectSetTemplate<IMappedSignalGroup>, IMappedSignalGroupSet
    {
        public VMappedSignalGroupSet()
        {
        }

        [IndexerName("MappedSignalGroup")]
        public new virtual IMappedSignalGroup this[uint index]
        {
            get { return InternalGetObject((int)index); }
        }

        public virtual IMappedSignalGroup GetMappedSignalGroupByGroupName(string signalGroupName)
        {
            return InternalGetObjectByStringIndex1(signalGroupName);
        }

        public virtual IMappedSignalGroupSet GetMappedSignalGroupsSortedByGroupName(bool ascending)
        {
            return (IMappedSignalGroupSet)GetSortedByStringIndex1(ascending);
        }

        /// <summary>
        /// Throws NullReferenceException if SignalGroup is still null, that is, before late
        /// initialisation.
        /// </summary>
        protected override string GetStringKey1(IMappedSignalGroup element) { return element.SignalGroup.Name; }
        protected override ObjectSetTemplate<IMappedSignalGroup> CreateEmptySet() { return new VMappedSignalGroupSet(); }
    }
}
