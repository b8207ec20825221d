/*
 * Exposes one FlexRay frame record held in unmanaged storage. The scalar properties read the
 * record through a pointer on every call. The timing, mapped PDU and original-name sets are built
 * once during late initialization from lists inside the record. InitializeDataLink must run before
 * any scalar property is read, because the constructor leaves the pointer null.
 * InternalDoLateInitialization must run before the set properties return non-null values or
 * GetOriginalFrameNameByCycle is called.
 */
using System.Runtime.InteropServices;
using Vector.COMdbLib;
using InternalStorage.FlexRay;

namespace NET
{
    class FlexRayFrameBase
        : FlexRayPduBaseImpl
    {
        unsafe private FlexRayFrame* m_pFlexRayFrame;

        public override uint ID
        {
            // The frame ID is the slot ID, widened to uint.
            get { unsafe { return (uint)m_pFlexRayFrame->SlotID; } }
        }

        public override uint Bytecount
        {
            get { unsafe { return (uint)m_pFlexRayFrame->Bytecount; } }
        }

        public virtual int PayLoadLength
        {
            // Reads the same Bytecount field as Bytecount, but returns it as int without
            // conversion.
            get { unsafe { return m_pFlexRayFrame->Bytecount; } }
        }

        public virtual IAbsolutelyScheduledTimingSet AbsolutelyScheduledTimings
        {
            get { return m_AbsolutelyScheduledTimingSet; }
        }

        public virtual IMappedFlexRayPDUSet MappedFlexRayPDUs
        {
            get { return m_MappedFlexRayPDUSet; }
        }

        public virtual int SlotID
        {
            get { unsafe { return m_pFlexRayFrame->SlotID; } }
        }

        public virtual int BaseCycle
        {
            get { unsafe { return m_pFlexRayFrame->BaseCycle; } }
        }

        public virtual int CycleRepetition
        {
            get { unsafe { return m_pFlexRayFrame->CycleRepetition; } }
        }

        public unsafe FlexRayFrameBase()
        {
            m_pFlexRayFrame = null;
        }

        public virtual IOptionalPropertyResult GetOriginalFrameNameByCycle(int cycleIn, ref string originalFrameName, ref int repetition, ref int cycleOffset)
        {
            // The name set is indexed by each entry's Cycle, so this finds the entry whose Cycle
            // equals cycleIn.
            IOriginalFlexRayFrameName frameName = m_OriginalFlexRayFrameNames.GetOriginalFlexRayFrameNameByCycle(cycleIn);
            if (frameName == null)
            {
                // On a miss, the three ref arguments keep whatever the caller passed in.
                return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_NotAvailable();
            }
            originalFrameName = frameName.OriginalFrameName;
            repetition = frameName.Repetition;
            cycleOffset = frameName.CycleOffset;
            return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_Available();
        }

        public unsafe void InitializeDataLink(FlexRayFrame* dataStruct)
        {
            // The base gets the same address viewed as a PDU, so base and frame properties read
            // from one record.
            base.InitializeDataLink((FlexRayPDU*)dataStruct);
            m_pFlexRayFrame = dataStruct;
        }

        // The frame's sets; its MappedFlexRayPDUs before those of the mapped PDUs (created after the frame) calculate
        // their update bits.
        protected override unsafe void InternalDoLateInitialization(ILateInitInfos lateInitInfos)
        {
            base.InternalDoLateInitialization(lateInitInfos);
            // Each set is filled completely before it is assigned to its field, so a non-null
            // field always holds a finished set.
            VAbsolutelyScheduledTimingSet absolutelyScheduledTimingSet = new VAbsolutelyScheduledTimingSet();
            absolutelyScheduledTimingSet.InitializeFromPoolObjectRepList(m_pBOLookup, m_pPoolObject, &m_pFlexRayFrame->AbsolutelyScheduledTimingList);
            m_AbsolutelyScheduledTimingSet = absolutelyScheduledTimingSet;
            VMappedFlexRayPDUSet mappedFlexRayPDUSet = new VMappedFlexRayPDUSet();
            FillSet(mappedFlexRayPDUSet, &m_pFlexRayFrame->MappedFlexRayPDUs);
            m_MappedFlexRayPDUSet = mappedFlexRayPDUSet;
            VOriginalFlexRayFrameNameSet originalFlexRayFrameNames = new VOriginalFlexRayFrameNameSet();
            originalFlexRayFrameNames.InitializeFromPoolObjectRepList(m_pBOLookup, m_pPoolObject, &m_pFlexRayFrame->OriginalFlexRayFrameNames);
            m_OriginalFlexRayFrameNames = originalFlexRayFrameNames;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool HasMultipleAbsolutelyScheduledTimings()
        {
            // A nonzero value makes IBH_FlexRayFrame build one index key per timing instead of a
            // single key from the frame's own slot and cycles.
            return m_pFlexRayFrame->AbsolutelyScheduledTimings != 0;
        }

        private IAbsolutelyScheduledTimingSet m_AbsolutelyScheduledTimingSet;
        private IMappedFlexRayPDUSet m_MappedFlexRayPDUSet;
        private IOriginalFlexRayFrameNameSet m_OriginalFlexRayFrameNames;
    }
}
