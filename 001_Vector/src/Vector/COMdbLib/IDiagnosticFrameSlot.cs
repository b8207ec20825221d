/*
 * Schedule table slot that also exposes its diagnostic frame as a LIN unconditional frame.
 */
#pragma warning disable 1591
namespace Vector.COMdbLib
{
    public interface IDiagnosticFrameSlot : ILINScheduleTableSlot
    {
        Vector.COMdbLib.ILINUnconditionalFrame DiagnosticFrame { get; }
    }
}
#pragma warning restore 1591
