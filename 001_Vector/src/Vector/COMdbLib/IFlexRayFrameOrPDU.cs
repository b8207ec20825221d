/*
 * Members shared by FlexRay frames and PDUs: the owning cluster, event-, request- and
 * cyclic-timing sets, service type, channel mask, sending and receiving nodes, and the XCP
 * extension.
 */
#pragma warning disable 1591
namespace Vector.COMdbLib
{
	public interface IFlexRayFrameOrPDU : IFrameOrPDU
	{
		IFlexRayCluster FlexRayCluster { get; }

		IEventControlledTimingSet EventControlledTimings { get; }

		IRequestControlledTimingSet RequestControlledTimings { get; }

		ICyclicTimingSet CyclicTimings { get; }

		FlexRayServiceType ServiceType { get; }

		FlexRayChannel ChannelMask { get; }

		/// <summary>
		/// FlexRay-typed counterparts of the TxNodes and RxNodes sets inherited from IFrameOrPDU.
		/// </summary>
		IFlexRayNodeSet TxFlexRayNodes { get; }

		IFlexRayNodeSet RxFlexRayNodes { get; }

		IXCPFrameExtension XCPFrameExtension { get; }
	}
}
#pragma warning restore 1591
