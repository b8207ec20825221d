/*
 * Values 1 through 5 share their numbers with FileReaders.FIBEX.FIBEXVersionType, but 0 here is
 * FIBEX+ rather than undefined, so a plain cast maps 0 differently.
 */
namespace Vector.COMdbLib
{
  public enum FIBEXVersionType
  {
    FIBEXVersion_FIBEXplus = 0,
    FIBEXVersion_1_1 = 1,
    FIBEXVersion_1_2 = 2,
    FIBEXVersion_2_0 = 3,
    FIBEXVersion_3_0 = 4,
    FIBEXVersion_3_1 = 5,
    FIBEXVersionUnspec = -1
  }
}
