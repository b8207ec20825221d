/*
 * One XCP logging setup: an ID, command sequence strings for the connection and measurement
 * phases, protected resources, assigned frames, and an optional PID offset and timeout.
 */
namespace Vector.COMdbLib
{
    using System;

    public interface IXCPLoggingConfiguration : ICOMdbLibObject
    {
        String ID { get; }
        /// <summary>
        /// Each Cmd property holds the command sequence for one phase, from connect through pre-,
        /// start-, stop- and post-measurement to disconnect.
        /// </summary>
        String CmdConnectSeq { get; }
        String CmdPostMeaSeq { get; }
        String CmdPreMeaSeq { get; }
        String CmdStartMeaSeq { get; }
        String CmdStopMeaSeq { get; }
        String CmdDisconnectMeaSeq { get; }	
        IXCPProtectedResourceSet ProtectedResources { get; }
        IXCPAssignedFrameSet AssignedFrames { get; }
        IOptionalPropertyResult GetPIDOffset(ref UInt32 valueOut);
        IOptionalPropertyResult GetTimeout(ref UInt32 valueOut);
    }

}
