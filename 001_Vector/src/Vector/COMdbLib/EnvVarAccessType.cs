/*
 * Lists environment variable access modes, with 0 meaning unspecified.
 */
namespace Vector.COMdbLib
{
  public enum EnvVarAccessType
  {
    kEvAccessUnspec = 0,
    kEvAccessRead = 1,
    kEvAccessWrite = 2
  }
}
