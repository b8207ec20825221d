using System.Runtime.CompilerServices;
using Vector.COMdbLib;

namespace NET
{
    // Set of CAN frames (ICANFrameSet): string index 1 the name, number index 1 the ID.
    internal class VCANFrameSet : ObjectSetTemplate<ICANFrame>, ICANFrameSet
    {
        public VCANFrameSet()
        {
        }

        [IndexerName("CANFrame")]
        public new virtual ICANFrame this[uint index]
        {
            get { return InternalGetObject((int)index); }
        }

        public virtual ICANFrame GetCANFrameByName(string name)
        {
            return InternalGetObjectByStringIndex1(name);
        }

        public virtual ICANFrameSet GetCANFramesByName(string name)
        {
            return (ICANFrameSet)InternalGetObjectsByStringIndex1(name);
        }

        public virtual ICANFrame GetCANFrameByID(uint ID)
        {
            return InternalGetObjectByNumberIndex1(ID);
        }

        // The extended frame of a J1939 parameter group: ID is the PGN (kJ1939PGNFormat) or a CAN id whose PGN is looked
        // for (kJ1939CANFormat).
        public virtual ICANFrame GetJ1939Message(uint ID, uint j1939Flags)
        {
            uint pgn = (j1939Flags & (uint)J1939Flags.kJ1939FormatMask) == (uint)J1939Flags.kJ1939PGNFormat ? ID : GetJ1939PGN(ID);
            foreach (ICANFrame frame in m_refObjects)
            {
                if ((frame.ID & 0x80000000u) != 0 && !frame.IsHelperMessageVectorIndependentSigMsg && GetJ1939PGN(frame.ID) == pgn)
                    return frame;
            }
            return null;
        }

        public virtual ICANFrameSet GetCANFramesSortedByName(bool ascending)
        {
            return (ICANFrameSet)GetSortedByStringIndex1(ascending);
        }

        public virtual ICANFrameSet GetCANFramesSortedByID(bool ascending)
        {
            return (ICANFrameSet)GetSortedByNumberIndex1(ascending);
        }

        public virtual ICANFrame GetCANFrameByUniqueKey(uint uniqueKey)
        {
            return (ICANFrame)InternalGetObjectByUniqueKeyIndex(uniqueKey);
        }

        protected override string GetStringKey1(ICANFrame element) { return element.Name; }
        protected override uint GetNumberKey1(ICANFrame element) { return element.ID; }
        protected override ObjectSetTemplate<ICANFrame> CreateEmptySet() { return new VCANFrameSet(); }

        // PGN of a 29-bit id: data page and PDU format, the PDU specific byte only for PDU2 (PDU format >= 240).
        private static uint GetJ1939PGN(uint id)
        {
            uint pgn = (id >> 8) & 0x3FFFFu;
            if (((pgn >> 8) & 0xFFu) < 240u)
                pgn &= 0x3FF00u;
            return pgn;
        }
    }
}
