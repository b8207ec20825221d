/*
 * Groups a node's bitrate, SID and NAD sets and adds optional values that are read through ref
 * outputs.
 */
namespace Vector.COMdbLib
{
    using System;

    public interface INCFSpecialNodeValues
    {
        INCFBitrateSet Bitrates { get; }
        INCFSIDSet SIDs { get; }
        INCFNADSet NADs { get; }
        /// <summary>
        /// Each getter writes into valueOut and returns a status object that reports whether the
        /// value was present, so check that status before using valueOut.
        /// </summary>
        IOptionalPropertyResult GetSendsWakeup(ref Boolean valueOut);
        IOptionalPropertyResult GetDiagnosticClass(ref UInt32 valueOut);
        IOptionalPropertyResult GetMaxMessageLength(ref UInt32 valueOut);
        IOptionalPropertyResult GetSIDs(ref INCFSIDSet valueOut);
    }
}
