/*
 * Gathers each frame's absolutely scheduled timings over all channels through Add, then writes
 * them onto the frame records in one pass through Finish. Add must run for every timing before
 * Finish, since Finish reads the collected lists and the counts of each base cycle and repetition
 * pair. For each frame, Finish writes the timing count and list. Unless the timings cover every
 * cycle, it then expands each pair into per-cycle original-name records over cycles 0 to 63.
 */
using System.Collections.Generic;
using DataManagement;
using InternalStorage.FlexRay;

namespace FileReaders.FIBEX
{
    // Collects the absolutely scheduled timings of the frames over the channels and writes the frames' scheduling at the
    // end: the number of timings of a frame with more than one, the list of its timings and, unless its timings are every
    // cycle (Module1.IsEveryCycleTiming), its original name per cycle (0..63) in which a timing sends.
    internal class FibexFrameScheduler
    {
        /// <summary>
        /// Key for one base cycle and repetition pair, so equal pairs from different timings are
        /// counted together.
        /// </summary>
        internal struct FrameTimingKey
        {
            internal int mCycleOffset;
            internal int mCycleRep;
        }

        private class FrameTimings
        {
            /// <summary>
            /// Timing record handles in the order Add received them; duplicates are kept.
            /// </summary>
            internal List<uint> m_Timings = new List<uint>();
            /// <summary>
            /// How many timings used each base cycle and repetition pair; Finish hands this to
            /// Module1.IsEveryCycleTiming.
            /// </summary>
            internal Dictionary<FrameTimingKey, int> m_Keys = new Dictionary<FrameTimingKey, int>();
        }

        private Dictionary<FrameReader.FrameOrPduInfo, FrameTimings> m_Frames = new Dictionary<FrameReader.FrameOrPduInfo, FrameTimings>();
        /// <summary>
        /// Frames in the order their first timing arrived, so Finish writes frames in a fixed order
        /// instead of the dictionary's unspecified enumeration order.
        /// </summary>
        private List<FrameReader.FrameOrPduInfo> m_Order = new List<FrameReader.FrameOrPduInfo>();

        public FibexFrameScheduler()
        {
        }

        // A timing of a frame; true for its first one.
        public bool Add(FrameReader.FrameOrPduInfo frame, uint timingHandle, int baseCycle, int cycleRepetition)
        {
            FrameTimings timings;
            // A frame not yet in m_Frames gets a new entry and is appended to m_Order exactly
            // once, which makes the return value true only on its first call.
            bool first = !m_Frames.TryGetValue(frame, out timings);
            if (first)
            {
                timings = new FrameTimings();
                m_Frames[frame] = timings;
                m_Order.Add(frame);
            }
            timings.m_Timings.Add(timingHandle);
            FrameTimingKey key = new FrameTimingKey { mCycleOffset = baseCycle, mCycleRep = cycleRepetition };
            int count;
            // TryGetValue leaves count at 0 for a new key, so the first use stores 1 and a
            // repeated pair is incremented.
            timings.m_Keys.TryGetValue(key, out count);
            timings.m_Keys[key] = count + 1;
            return first;
        }

        public unsafe void Finish(FIBEXDocument document, VBusinessObjectFactory* factory)
        {
            foreach (FrameReader.FrameOrPduInfo frame in m_Order)
            {
                FrameTimings timings = m_Frames[frame];
                ((FlexRayFrame*)Module1.GetRecord(frame.m_pBuilder))->AbsolutelyScheduledTimings = timings.m_Timings.Count > 1 ? timings.m_Timings.Count : 0;
                FIBEXReader.AddToList(frame.m_pBuilder, (int)&((FlexRayFrame*)0)->AbsolutelyScheduledTimingList, timings.m_Timings);
                if (Module1.IsEveryCycleTiming(timings.m_Keys))
                    continue;
                List<uint> names = new List<uint>();
                // One name string is created per frame and shared by every per-cycle record below.
                int originalFrameName = FIBEXReader.CreateString(factory, document, FIBEXDocument.ShortName(frame.m_Element));
                foreach (FrameTimingKey key in timings.m_Keys.Keys)
                for (int cycle = key.mCycleOffset; cycle < 64; cycle += System.Math.Max(key.mCycleRep, 1))
                {
                    // The step uses Math.Max so a repetition of 0 still advances. For example,
                    // offset 2 with repetition 16 yields cycles 2, 18, 34 and 50, and a
                    // cycle-counter timing (repetition 64) yields only its offset. An offset of 64
                    // or more yields no record.
                    RecordBuilder* builder = FIBEXReader.CreateRecord(factory, (uint)sizeof(OriginalFlexRayFrameName), 31);
                    OriginalFlexRayFrameName* name = (OriginalFlexRayFrameName*)Module1.GetRecord(builder);
                    name->Cycle = cycle;
                    name->Repetition = key.mCycleRep;
                    name->CycleOffset = key.mCycleOffset;
                    name->OriginalFrameName = originalFrameName;
                    names.Add(Module1.GetRecordHandle(builder));
                }
                FIBEXReader.AddToList(frame.m_pBuilder, (int)&((FlexRayFrame*)0)->OriginalFlexRayFrameNames, names);
            }
        }
    }
}
