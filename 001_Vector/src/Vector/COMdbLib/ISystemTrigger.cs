/*
 * A system trigger whose start/stop-send and active states are optional; they are read through ref
 * outputs with a status result.
 */
namespace Vector.COMdbLib
{
    public interface ISystemTrigger : ICOMdbLibObject
    {
        IOptionalPropertyResult GetSystemState_StartStopSend(ref TriggerSystemState_StartStopSend valueOut);
        IOptionalPropertyResult GetSystemState_Active(ref TriggerSystemState_Active valueOut);
    }
}
