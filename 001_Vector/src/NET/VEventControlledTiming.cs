/*
 * Concrete event-controlled timing adding IEventControlledTiming; its Dispose override forwards to
 * the base, which releases the debounce range holder.
 */
namespace NET
{
  using System.Runtime.InteropServices;
  using Vector.COMdbLib;

  internal class VEventControlledTiming : EventControlledTimingBase, IEventControlledTiming
  {
    public VEventControlledTiming()
    {
    }

    protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
      base.Dispose(disposing);
    }
  }
}
