/*
 * Schedule table slot that holds eight raw data bytes as the separate properties Data0 to Data7;
 * the base slot's GetDataBytes returns the data as an array.
 */
#pragma warning disable 1591
namespace Vector.COMdbLib
{
    public interface IFreeFormatSlot : ILINScheduleTableSlot
    {
        byte Data0 { get; }
        byte Data1 { get; }
        byte Data2 { get; }
        byte Data3 { get; }
        byte Data4 { get; }
        byte Data5 { get; }
        byte Data6 { get; }
        byte Data7 { get; }
    }
}
#pragma warning restore 1591
