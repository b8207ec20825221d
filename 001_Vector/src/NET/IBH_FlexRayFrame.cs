/*
 * Supplies the keys by which frames are indexed: the name for string index 1 and a packed
 * slot-and-cycle number for number index 1. The packed layout puts the slot ID in bits 0 to 10,
 * the base cycle in bits 11 to 16, the cycle repetition in bits 17 to 23 and the channel mask from
 * bit 24 up. CreateIndexFromTiming packs values the same way, so keys built for lookup match the
 * stored ones.
 */
using InternalStorage.FlexRay;
using Vector.COMdbLib;
using System.Runtime.InteropServices;
using System.Collections.Generic;

namespace NET
{
    class IBH_FlexRayFrame : IndexBuildHelperStdImpl
    {
        public static string GetKeyStringForStringIndex1(IFlexRayFrame refObj)
        {
            return refObj.Name;
        }

        public static uint GetKeyNumberForNumberIndex1(IFlexRayFrame refObj)
        {
            int cycleRepetition = refObj.CycleRepetition;
            int slotID = refObj.SlotID;
            int baseCycle = refObj.BaseCycle;
            FlexRayChannel channelMask = refObj.ChannelMask;

            // Take slot 5, base cycle 2, repetition 4 and channel mask 1: 16777216 + 524288 + 4096
            // + 5 = 17305605. A value wider than its bits spills into the next field.
            return
                (uint)slotID
                | (((uint)((int)channelMask << 7 | cycleRepetition) << 6 | (uint)baseCycle) << 11);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool NumberIndex1IsMultiIndex()
        {
            // True, so one frame can be filed under several keys, which
            // GetKeyNumbersForNumberIndex1 collects.
            return true;
        }

        public static void GetKeyNumbersForNumberIndex1(IFlexRayFrame refObj, IList<uint> keyNumbers)
        {
            // The cast requires refObj to be a FlexRayFrameBase; any other IFlexRayFrame throws
            // InvalidCastException.
            if (((FlexRayFrameBase)refObj).HasMultipleAbsolutelyScheduledTimings())
            {
                using (IEnumerator<IAbsolutelyScheduledTiming> enumerator = refObj.AbsolutelyScheduledTimings.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        IAbsolutelyScheduledTiming ast = enumerator.Current;

                        int cycleRepetition = ast.CycleRepetition;
                        int baseCycle = ast.BaseCycle;
                        int slotID = ast.SlotID;

                        uint keyNumber = (uint)slotID;
                        // For each timing, the slot and cycles come from the timing but the
                        // channel mask comes from the frame.
                        keyNumber = (uint)((baseCycle << 11) | slotID);
                        keyNumber = (uint)(cycleRepetition << 17) | keyNumber;
                        keyNumber = (uint)((int)refObj.ChannelMask << 24) | keyNumber;

                        keyNumbers.Add(keyNumber);
                    }
                }
            }
            else
            {
                FlexRayChannel channelMask = refObj.ChannelMask;
                int cycleRepetition = refObj.CycleRepetition;
                int baseCycle = refObj.BaseCycle;
                uint slotAndCycles = (uint)(refObj.SlotID | (cycleRepetition << 6 | baseCycle) << 11);

                keyNumbers.Add((uint)((int)channelMask << 24) | slotAndCycles);
            }
        }

        public static uint CreateIndexFromTiming(int slotID, int baseCycle, int cycleRepetition, FlexRayChannel channelMask)
        {
            return
                (uint)slotID
                | (((uint)((int)channelMask << 7 | cycleRepetition) << 6 | (uint)baseCycle) << 11);
        }
    }
}
