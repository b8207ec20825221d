/*
 * States that can make a trigger system active, valued 0 to 6; 0 is channel active, 5 none and 6
 * other.
 */
namespace Vector.COMdbLib
{
	public enum TriggerSystemState_Active : int
	{
		TriggerSystemState_Active_OTHER         = 6,
		TriggerSystemState_Active_NONE          = 5,
		TriggerSystemState_Active_CLAMP_RADIO   = 4,
		TriggerSystemState_Active_CLAMP_87      = 3,
		TriggerSystemState_Active_CLAMP_30      = 2,
		TriggerSystemState_Active_CLAMP_15      = 1,
		TriggerSystemState_Active_CHANNEL_ACTIVE = 0,
	}
}
