/*
 * Named LIN schedule table on one bus, holding its slots and a cycle time.
 */
#pragma warning disable 1591
namespace Vector.COMdbLib
{
	public interface ILINScheduleTable : ICOMdbLibObject
	{
		string Name { get; }

		ILINBus LINBus { get; }

		ILINScheduleTableSlotSet Slots { get; }

		double CycleTime { get; }
	}
}
#pragma warning restore 1591
