/*
 * LIN schedule slot for a slave's NAD assignment; the old and new NAD, the function ID and the
 * supplier ID are optional outputs.
 */
namespace Vector.COMdbLib
{
  public interface IAssignNADSlot : ILINScheduleTableSlot
  {
    ILINSlaveNode LINSlaveNode { get; }
    IOptionalPropertyResult GetOldNAD(ref uint valueOut);
    IOptionalPropertyResult GetNewNAD(ref uint valueOut);
    IOptionalPropertyResult GetFunctionID(ref uint valueOut);
    IOptionalPropertyResult GetSupplierID(ref uint valueOut);
  }
}
