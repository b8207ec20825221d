/*
 * Chooses the encoding for .NET string conversions: the machine default or ISO 8859-1 Latin-1.
 */
namespace Vector.COMdbLib
{
  public enum EncodingForNETStringConversionsConfiguration
  {
    MachineDefault = 0,
    ISO8859Latin1 = 1
  }
}
