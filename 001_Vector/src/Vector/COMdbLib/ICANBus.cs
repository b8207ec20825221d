/*
 * CAN network that exposes its frames and nodes as typed sets.
 */
namespace Vector.COMdbLib
{
  public interface ICANBus : IDBNetwork
  {
    ICANFrameSet CANFrames { get; }
    ICANNodeSet CANNodes { get; }
  }
}
