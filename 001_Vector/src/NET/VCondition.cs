/*
 * Concrete condition type adding ICondition to ConditionBase; its Dispose override only forwards
 * to the base.
 */
namespace NET
{
  using System.Runtime.InteropServices;
  using Vector.COMdbLib;

  internal class VCondition : ConditionBase, ICondition
  {
    public VCondition()
    {
    }

    protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
      base.Dispose(disposing);
    }
  }
}
