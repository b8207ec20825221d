/*
 * Lists environment variable value types, with -1 meaning unspecified.
 */
namespace Vector.COMdbLib
{
  public enum EnvVarDataType
  {
    kEvTypeInt = 0,
    kEvTypeFloat = 1,
    kEvTypeString = 2,
    kEvTypeData = 3,
    kEvTypeUnspec = -1
  }
}
