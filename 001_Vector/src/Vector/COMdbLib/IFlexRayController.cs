/*
 * Read-only settings of a FlexRay controller: key slot usage, payload, drift and correction
 * limits, delay compensation, and initial offsets per channel. Mandatory values are properties.
 * Optional values such as vendor, chip, transceiver and microtick data are written through ref
 * arguments together with an IOptionalPropertyResult.
 */
#pragma warning disable 1591
namespace Vector.COMdbLib
{
	using System.Runtime.InteropServices;

	public interface IFlexRayController : ICOMdbLibObject
	{
		string Name { get; }

		FlexRayKeySlotUsage KeySlotUsage { get; }

		int MaxDynamicPayloadLength { get; }

		int ClusterDriftDamping { get; }

		int MaxDrift { get; }

		int LatestTx { get; }

		int MicroPerCycle { get; }

		int OffsetCorrectionOut { get; }

		int RateCorrectionOut { get; }

		int DelayCompensationA { get; }

		int DelayCompensationB { get; }

		int WakeUpPattern { get; }

		/// <summary>
		/// One-byte marshalled boolean getter.
		/// </summary>
		bool AllowHaltDueToClock { [return: MarshalAs(UnmanagedType.U1)] get; }

		int AcceptedStartupRange { get; }

		int DecodingCorrection { get; }

		/// <summary>
		/// The macro initial offsets for channels A and B are mandatory, while the micro initial
		/// offsets below are optional.
		/// </summary>
		int MacroInitialOffsetA { get; }

		int MacroInitialOffsetB { get; }

		IOptionalPropertyResult GetVendorName(ref string valueOut);

		IOptionalPropertyResult GetChipName(ref string valueOut);

		IOptionalPropertyResult GetTerminationImpedance(ref int valueOut);

		IOptionalPropertyResult GetTransceiver(ref string valueOut);

		IOptionalPropertyResult GetListenTimeout(ref int valueOut);

		IOptionalPropertyResult GetSamplesPerMicrotick(ref int valueOut);

		IOptionalPropertyResult GetMicroInitialOffsetA(ref int valueOut);

		IOptionalPropertyResult GetMicroInitialOffsetB(ref int valueOut);

		/// <summary>
		/// The optional booleans use ref bool with no MarshalAs attribute, unlike the U1 getters
		/// above.
		/// </summary>
		IOptionalPropertyResult GetIsLeadingColdStarter(ref bool valueOut);

		IOptionalPropertyResult GetExternOffsetCorrection(ref int valueOut);

		/// <summary>
		/// Read as an int, not a bool, despite the flag-like name.
		/// </summary>
		IOptionalPropertyResult GetAllowPassiveToActive(ref int valueOut);

		IOptionalPropertyResult GetSingleSlotEnabled(ref bool valueOut);

		IOptionalPropertyResult GetExternRateCorrection(ref int valueOut);

		IOptionalPropertyResult GetKeySlotId(ref int valueOut);

		IOptionalPropertyResult GetMicrotick(ref double valueOut);

		IOptionalPropertyResult GetMicroPerMacroNom(ref double valueOut);
	}
}
#pragma warning restore 1591
