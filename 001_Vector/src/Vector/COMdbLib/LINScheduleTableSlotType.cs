/*
 * Declares twelve LIN schedule table slot kinds as int values 0 to 11, numbered in alphabetical
 * order of their names, so each value matches its name's sort position.
 */
namespace Vector.COMdbLib
{
	public enum LINScheduleTableSlotType : int
	{
		LINAssignFrameIdRangeSlot   = 0,
		LINAssignFrameIdSlot        = 1,
		LINAssignNADSlot            = 2,
		LINConditionalChangeNADSlot = 3,
		LINDataDumpSlot             = 4,
		LINDiagnosticFrameSlot      = 5,
		LINEventTriggeredFrameSlot  = 6,
		LINFreeFormatSlot           = 7,
		LINSaveConfigurationSlot    = 8,
		LINSporadicFrameSlot        = 9,
		LINUnassignFrameIdSlot      = 10,
		LINUnconditionalFrameSlot   = 11,
	}
}
