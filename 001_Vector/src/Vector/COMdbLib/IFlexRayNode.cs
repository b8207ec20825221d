/*
 * FlexRay node with its channel mask, cluster, controller, sent and received frames and PDUs, and
 * XCP extension.
 */
#pragma warning disable 1591
namespace Vector.COMdbLib
{
	public interface IFlexRayNode : INode
	{
		FlexRayChannel ChannelMask { get; }

		IFlexRayCluster FlexRayCluster { get; }

		IFlexRayController FlexRayController { get; }

		IFlexRayFrameSet TxFlexRayFrames { get; }

		IFlexRayFrameSet RxFlexRayFrames { get; }

		/// <summary>
		/// Optional wake-up channel, written through the ref argument.
		/// </summary>
		IOptionalPropertyResult GetWakeUpChannel(ref FlexRayChannel valueOut);

		IFlexRayPDUSet TxFlexRayPDUs { get; }

		IFlexRayPDUSet RxFlexRayPDUs { get; }

		IXCPECUExtension XCPECUExtension { get; }
	}
}
#pragma warning restore 1591
