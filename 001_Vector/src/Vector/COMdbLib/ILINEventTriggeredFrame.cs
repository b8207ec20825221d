/*
 * LIN event-triggered frame with its own ID, the unconditional frames it groups, and a
 * collision-resolving schedule table.
 */
#pragma warning disable 1591
namespace Vector.COMdbLib
{
	using System;

	public interface ILINEventTriggeredFrame : ILINFrame
	{
		/// <summary>
		/// Redeclares ID with the same UInt32 type, which hides the inherited IFrameOrPDU.ID.
		/// </summary>
		UInt32 ID { get; }
		ILINUnconditionalFrameSet AssociatedFrames { get; }

		ILINScheduleTable CollisionResolvingScheduleTable { get; }
	}
}
#pragma warning restore 1591
