/*
 * Typed set of IFlexRayFrame objects on ObjectSetTemplate, keyed by name in its string index and
 * also reachable by unique key. Looking a frame up by timing uses no base index: it scans every
 * frame and compares encoded timing keys.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Vector.COMdbLib;

namespace NET
{
    // Set of FlexRay frames (IFlexRayFrameSet): string index 1 the name; the timing look-up uses the keys of IBH_FlexRayFrame
    // (one per absolutely scheduled timing of a frame).
    internal class VFlexRayFrameSet : ObjectSetTemplate<IFlexRayFrame>, IFlexRayFrameSet
    {
        public VFlexRayFrameSet()
        {
        }

        [IndexerName("FlexRayFrame")]
        public new virtual IFlexRayFrame this[uint index]
        {
            get { return InternalGetObject((int)index); }
        }

        public virtual IFlexRayFrame GetFlexRayFrameByName(string name)
        {
            return InternalGetObjectByStringIndex1(name);
        }

        public virtual IFlexRayFrameSet GetFlexRayFramesByName(string name)
        {
            return (IFlexRayFrameSet)InternalGetObjectsByStringIndex1(name);
        }

        public virtual IFlexRayFrameSet GetFlexRayFramesSortedByName(bool ascending)
        {
            return (IFlexRayFrameSet)GetSortedByStringIndex1(ascending);
        }

        public virtual IFlexRayFrame GetFlexRayFrameByTiming(int slotID, int baseCycle, int cycleRepetition, FlexRayChannel channelMask)
        {
            // Encodes the four timing values into one key, in the same form as the per-timing key
            // numbers read for each frame below.
            uint key = IBH_FlexRayFrame.CreateIndexFromTiming(slotID, baseCycle, cycleRepetition, channelMask);
            // One list is reused for every frame and cleared before each fill, so keys of an
            // earlier frame can't match a later one.
            List<uint> frameKeys = new List<uint>();
            foreach (IFlexRayFrame frame in m_refObjects)
            {
                frameKeys.Clear();
                IBH_FlexRayFrame.GetKeyNumbersForNumberIndex1(frame, frameKeys);
                // A frame can yield several keys, one per timing, so a match with any of them
                // selects the frame. The first match in set order wins, and null means no frame
                // matched.
                if (frameKeys.Contains(key))
                    return frame;
            }
            return null;
        }

        public virtual IFlexRayFrame GetFlexRayFrameByUniqueKey(uint uniqueKey)
        {
            return (IFlexRayFrame)InternalGetObjectByUniqueKeyIndex(uniqueKey);
        }

        protected override string GetStringKey1(IFlexRayFrame element) { return element.Name; }
        protected override ObjectSetTemplate<IFlexRayFrame> CreateEmptySet() { return new VFlexRayFrameSet(); }
    }
}
