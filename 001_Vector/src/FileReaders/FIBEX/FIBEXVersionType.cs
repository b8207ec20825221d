/*
 * Numbers known FIBEX versions in ascending order, so a later version compares greater; 0 means
 * undefined.
 */
namespace FileReaders.FIBEX
{
  internal enum FIBEXVersionType
  {
    FIBEX_3_1 = 5,
    FIBEX_3_0 = 4,
    FIBEX_2_0 = 3,
    FIBEX_1_2 = 2,
    FIBEX_1_1 = 1,
    FIBEX_Undefined = 0
  }
}
