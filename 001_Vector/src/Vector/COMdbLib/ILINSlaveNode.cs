/*
 * LIN slave node with its configured NAD, bus, protocol versions, response error and fault state
 * signals, configurable frames and special values. Optional identity and timing values, such as
 * function, supplier, variant, initial NAD and timeouts, are written through ref arguments
 * together with an IOptionalPropertyResult.
 */
#pragma warning disable 1591
namespace Vector.COMdbLib
{
	public interface ILINSlaveNode : INode
	{
		/// <summary>
		/// The same NAD is also offered in optional form by GetConfiguredNAD at the end.
		/// </summary>
		uint ConfiguredNAD { get; }

		ILINBus LINBus { get; }

		string ProtocolVersion { get; }

		ISignal ResponseErrorSignal { get; }

		ISignalSet FaultStateSignals { get; }

		IConfigurableFrameSet ConfigurableFrames { get; }

		INCFSpecialNodeValues NCFSpecialNodeValues { get; }

		IOptionalPropertyResult GetFunctionID(ref uint valueOut);

		IOptionalPropertyResult GetInitialNAD(ref uint valueOut);

		IOptionalPropertyResult GetJ2602ResponseTolerance(ref double valueOut);

		IOptionalPropertyResult GetNAsTimeout(ref double valueOut);

		IOptionalPropertyResult GetNCrTimeout(ref double valueOut);

		IOptionalPropertyResult GetP2Min(ref double valueOut);

		IOptionalPropertyResult GetSTMin(ref double valueOut);

		IOptionalPropertyResult GetSupplierID(ref uint valueOut);

		IOptionalPropertyResult GetVariant(ref uint valueOut);

		LINBaseProtocolVersion BaseProtocolVersion { get; }

		/// <summary>
		/// Ref-based form of ConfiguredNAD; it reports through its result, where the property
		/// simply returns a value.
		/// </summary>
		IOptionalPropertyResult GetConfiguredNAD(ref uint valueOut);
	}
}
#pragma warning restore 1591
