/*
 * Lists the database file formats, with 0 meaning an unspecified format.
 */
namespace Vector.COMdbLib
{
  public enum DatabaseFileType
  {
    kFileTypeUnspec = 0,
    kFileTypeDBC = 1,
    kFileTypeXML = 2,
    kFileTypeLDF = 3,
    kFileTypeNCF = 4
  }
}
