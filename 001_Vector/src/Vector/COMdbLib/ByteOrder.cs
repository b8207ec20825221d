/*
 * Names the two signal byte orders, with Motorola as 0 and Intel as 1.
 */
namespace Vector.COMdbLib
{
  public enum ByteOrder
  {
    Motorola = 0,
    Intel = 1
  }
}
