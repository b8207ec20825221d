/*
 * Typed set of IFrameOrPDU objects on ObjectSetTemplate, holding frames and PDUs together. Name,
 * ID and unique-key lookups go to base indexes keyed by the overrides at the end. The signal and
 * helper-message queries instead test a predicate on each element through InternalGetObjectsWhere
 * and return a new set of the matches.
 */
using System.Linq;
using System.Runtime.CompilerServices;
using Vector.COMdbLib;

namespace NET
{
    // Set of frames or PDUs of any network (IFrameOrPDUSet): string index 1 the name, number index 1 the ID.
    internal class VFrameOrPDUSet : ObjectSetTemplate<IFrameOrPDU>, IFrameOrPDUSet
    {
        public VFrameOrPDUSet()
        {
        }

        [IndexerName("FrameOrPDU")]
        public new virtual IFrameOrPDU this[uint index]
        {
            get { return InternalGetObject((int)index); }
        }

        public virtual IFrameOrPDU GetFrameOrPDUByName(string name)
        {
            return InternalGetObjectByStringIndex1(name);
        }

        public virtual IFrameOrPDUSet GetFrameOrPDUsByName(string name)
        {
            return (IFrameOrPDUSet)InternalGetObjectsByStringIndex1(name);
        }

        public virtual IFrameOrPDU GetFrameOrPDUByUniqueKey(uint uniqueKey)
        {
            return (IFrameOrPDU)InternalGetObjectByUniqueKeyIndex(uniqueKey);
        }

        public virtual IFrameOrPDUSet GetFrameOrPDUsSortedByName(bool ascending)
        {
            return (IFrameOrPDUSet)GetSortedByStringIndex1(ascending);
        }

        public virtual IFrameOrPDUSet GetFrameOrPDUsContainingSignal(ISignal signal)
        {
            // Matches by reference, because == on interface types compares object identity, so the
            // very same ISignal instance must be mapped. Any stops at a frame's first matching
            // mapped signal. A null signal matches mapped entries whose Signal is null.
            return (IFrameOrPDUSet)InternalGetObjectsWhere(frame => frame.MappedSignals.Any(mappedSignal => mappedSignal.Signal == signal));
        }

        public virtual IFrameOrPDU GetFrameOrPDUByID(uint id)
        {
            return InternalGetObjectByNumberIndex1(id);
        }

        public virtual IFrameOrPDUSet GetFrameOrPDUsWithoutHelperMessageVectorIndependentSigMsg()
        {
            // Keeps only elements whose IsHelperMessageVectorIndependentSigMsg is false.
            return (IFrameOrPDUSet)InternalGetObjectsWhere(frame => !frame.IsHelperMessageVectorIndependentSigMsg);
        }

        protected override string GetStringKey1(IFrameOrPDU element) { return element.Name; }
        protected override uint GetNumberKey1(IFrameOrPDU element) { return element.ID; }
        protected override ObjectSetTemplate<IFrameOrPDU> CreateEmptySet() { return new VFrameOrPDUSet(); }
    }
}
