/*
 * Read-only FlexRay cluster that extends the network type with its frames, PDUs and nodes, bus
 * timing and slot parameters, and wake-up settings. Mandatory parameters are plain properties.
 * Optional ones are Get methods that write into a ref argument and return an
 * IOptionalPropertyResult, so C# requires the caller's variable to be assigned before each call.
 * Boolean getters are marshalled as single bytes for COM.
 */
#pragma warning disable 1591
namespace Vector.COMdbLib
{
	using System.Runtime.InteropServices;

	public interface IFlexRayCluster : IDBNetwork
	{
		/// <summary>
		/// Frames, PDUs and nodes of the cluster; each element type also has a FlexRayCluster
		/// property that leads back here.
		/// </summary>
		IFlexRayFrameSet FlexRayFrames { get; }

		IFlexRayPDUSet FlexRayPDUs { get; }

		IFlexRayNodeSet FlexRayNodes { get; }

		int Speed { get; }

		/// <summary>
		/// Marshalled as a one-byte boolean; keep the U1 attribute on the getter in any
		/// implementation.
		/// </summary>
		bool IsHighLowBitOrder { [return: MarshalAs(UnmanagedType.U1)] get; }

		FlexRayBitCountingPolicy BitCountingPolicy { get; }

		string Protocol { get; }

		int MaxFrameLength { get; }

		int ColdStartAttempts { get; }

		int ActionPointOffset { get; }

		int DynamicSlotIdlePhase { get; }

		int Minislot { get; }

		int MinislotActionPointOffset { get; }

		int NIT { get; }

		int StaticSlot { get; }

		int SymbolWindow { get; }

		int TSSTransmitter { get; }

		IFlexRayWakeUp WakeUp { get; }

		int ListenNoise { get; }

		int MacroPerCycle { get; }

		double Macrotick { get; }

		double MaxInitializationError { get; }

		int MaxWithoutClockCorrectionFatal { get; }

		int MaxWithoutClockCorrectionPassive { get; }

		int NumberOfMinislots { get; }

		int NumberOfStaticSlots { get; }

		int OffsetCorrectionStart { get; }

		int PayloadLengthStatic { get; }

		int SyncNodeMax { get; }

		int Cycle { get; }

		/// <summary>
		/// Controllers carry a ClusterDriftDamping value of their own as well.
		/// </summary>
		int ClusterDriftDamping { get; }

		/// <summary>
		/// The optional parameters start here; each one is written through its ref argument, never
		/// returned directly.
		/// </summary>
		IOptionalPropertyResult GetProtocolVersion(ref string valueOut);

		IOptionalPropertyResult GetNumberOfCycles(ref int valueOut);

		IOptionalPropertyResult GetSampleClockPeriod(ref double valueOut);

		IOptionalPropertyResult GetNetworkManagementVectorLength(ref int valueOut);

		IOptionalPropertyResult GetOffsetCorrectionMax(ref double valueOut);

		IOptionalPropertyResult GetCasRxLowMax(ref int valueOut);

		IOptionalPropertyResult GetCasRxLowMin(ref int valueOut);

		IOptionalPropertyResult GetBit(ref double valueOut);

		IOptionalPropertyResult GetMedium(ref FlexRayMedium valueOut);

		/// <summary>
		/// Uses the same FlexRayChannel type as frame and node channel masks and as the channel key
		/// of GetFlexRayFrameByTiming.
		/// </summary>
		FlexRayChannel ChannelMask { get; }

		string ClusterID { get; }
	}
}
#pragma warning restore 1591
