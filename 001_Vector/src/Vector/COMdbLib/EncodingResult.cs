/*
 * Reports whether an encoding lookup succeeded (0) or found nothing (1).
 */
namespace Vector.COMdbLib
{
  public enum EncodingResult
  {
    EncodingOK = 0,
    EncodingNotFound = 1
  }
}
