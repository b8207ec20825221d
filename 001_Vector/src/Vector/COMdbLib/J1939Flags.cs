/*
 * Format bits: ANDing with 0x0003 keeps both the PGN bit (0x0001) and the CAN bit (0x0002).
 */
namespace Vector.COMdbLib
{
    public enum J1939Flags
    {
        kJ1939FormatMask = 0x0003,
        kJ1939PGNFormat = 0x0001,
        kJ1939CANFormat = 0x0002
    }
}
