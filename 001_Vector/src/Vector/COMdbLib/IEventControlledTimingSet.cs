/*
 * Indexed, enumerable set of event-controlled timings with no lookup beyond the index.
 */
#pragma warning disable 1591
namespace Vector.COMdbLib
{
	using System;
	using System.Collections.Generic;

	public interface IEventControlledTimingSet : ICOMdbLibObjectSet, IEnumerable<IEventControlledTiming>
	{
		/// <summary>
		/// Typed indexer exposed as EventControlledTiming, which hides the base set's indexer.
		/// </summary>
		[System.Runtime.CompilerServices.IndexerName("EventControlledTiming")]
		new IEventControlledTiming this[UInt32 index] { get; }
	}
}
#pragma warning restore 1591
