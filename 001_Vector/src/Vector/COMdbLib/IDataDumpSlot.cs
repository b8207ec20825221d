/*
 * LIN data dump slot carrying five data bytes for one slave node.
 */
namespace Vector.COMdbLib
{
  public interface IDataDumpSlot : ILINScheduleTableSlot
  {
    byte D1 { get; }
    byte D2 { get; }
    byte D3 { get; }
    byte D4 { get; }
    byte D5 { get; }
    ILINSlaveNode LINSlaveNode { get; }
  }
}
