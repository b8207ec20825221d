/*
 * Concrete cyclic timing adding ICyclicTiming; its Dispose override forwards to CyclicTimingBase,
 * which releases both time range holders.
 */
namespace NET
{
  using System.Runtime.InteropServices;
  using Vector.COMdbLib;

  internal class VCyclicTiming : CyclicTimingBase, ICyclicTiming
  {
    public VCyclicTiming()
    {
    }

    protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
      base.Dispose(disposing);
    }
  }
}
