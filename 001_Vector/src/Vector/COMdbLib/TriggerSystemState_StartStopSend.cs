/*
 * Start, stop and send trigger states as ints 0 to 17. Values 0 to 15 form eight pairs: the even
 * value is the ON, pressed or no-other-triggering case and the next odd value is its opposite, so
 * clearing the low bit maps either member to its pair's even value, e.g. 7 (CLAMP_87_OFF) becomes
 * 6 (CLAMP_87_ON). The last two values, 16 and 17, are NONE and OTHER and form no such pair.
 */
namespace Vector.COMdbLib
{
	public enum TriggerSystemState_StartStopSend : int
	{
		TriggerSystemState_StartStopSend_OTHER                         = 17,
		TriggerSystemState_StartStopSend_NONE                          = 16,
		TriggerSystemState_StartStopSend_OTHER_TRIGGERING_RUNNING      = 15,
		TriggerSystemState_StartStopSend_NO_OTHER_TRIGGERING_RUNNING   = 14,
		TriggerSystemState_StartStopSend_KEY_RELEASED                  = 13,
		TriggerSystemState_StartStopSend_KEY_PRESSED                   = 12,
		TriggerSystemState_StartStopSend_SIGNAL_TRIGGER_OFF            = 11,
		TriggerSystemState_StartStopSend_SIGNAL_TRIGGER_ON             = 10,
		/// <summary>
		/// Values 0 to 9 cover channel and clamp states; 10 to 15 cover signal, key and
		/// other-triggering conditions.
		/// </summary>
		TriggerSystemState_StartStopSend_CLAMP_RADIO_OFF               =  9,
		TriggerSystemState_StartStopSend_CLAMP_RADIO_ON                =  8,
		TriggerSystemState_StartStopSend_CLAMP_87_OFF                  =  7,
		TriggerSystemState_StartStopSend_CLAMP_87_ON                   =  6,
		TriggerSystemState_StartStopSend_CLAMP_30_OFF                  =  5,
		TriggerSystemState_StartStopSend_CLAMP_30_ON                   =  4,
		TriggerSystemState_StartStopSend_CLAMP_15_OFF                  =  3,
		TriggerSystemState_StartStopSend_CLAMP_15_ON                   =  2,
		TriggerSystemState_StartStopSend_CHANNEL_ACTIVE_OFF            =  1,
		TriggerSystemState_StartStopSend_CHANNEL_ACTIVE_ON             =  0,
	}
}
