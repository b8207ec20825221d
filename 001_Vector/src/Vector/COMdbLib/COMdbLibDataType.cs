/*
 * Lists attribute data types, with 0 to 4 for concrete types and -1 for unspecified.
 */
namespace Vector.COMdbLib
{
  public enum COMdbLibDataType
  {
    kDtypInt = 0,
    kDtypFloat = 1,
    kDtypString = 2,
    kDtypEnum = 3,
    kDtypHex = 4,
    kDtypUnspec = -1
  }
}
