/*
 * Base of every library object; each object carries a UniqueKey that sets accept for key lookups.
 */
namespace Vector.COMdbLib
{
  public interface ICOMdbLibObject
  {
    uint UniqueKey { get; }
  }
}
