/*
 * CAN node with the frames it sends and receives and its bus.
 */
namespace Vector.COMdbLib
{
  public interface ICANNode : INode
  {
    ICANFrameSet TxCANFrames { get; }
    ICANFrameSet RxCANFrames { get; }
    ICANBus CANBus { get; }
  }
}
