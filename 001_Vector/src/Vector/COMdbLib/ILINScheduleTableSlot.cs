#pragma warning disable 1591
namespace Vector.COMdbLib
{
	/// <summary>
	/// Base of the diagnostic, event-triggered and free-format slot interfaces.
	/// </summary>
	public interface ILINScheduleTableSlot : ICOMdbLibObject
	{
		double SlotDelay { get; }

		LINScheduleTableSlotType SlotType { get; }

		ILINFrame LINFrame { get; }

		ILINScheduleTable LINScheduleTable { get; }

        /// <summary>
        /// Returns bytes of the data of the frame
        /// </summary>
        byte[] GetDataBytes();
	}
}
#pragma warning restore 1591
