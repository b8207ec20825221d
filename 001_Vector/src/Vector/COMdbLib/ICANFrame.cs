/*
 * CAN frame with its data length code and its sending and receiving nodes.
 */
namespace Vector.COMdbLib
{
  public interface ICANFrame : IFrameOrPDU
  {
    ushort DLC { get; }
    ICANNodeSet TxCANNodes { get; }
    ICANNodeSet RxCANNodes { get; }
  }
}
