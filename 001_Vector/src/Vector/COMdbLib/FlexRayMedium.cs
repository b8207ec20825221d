/*
 * Lists FlexRay physical media: electrical, optical or other.
 */
namespace Vector.COMdbLib
{
  public enum FlexRayMedium
  {
    FlexRayMedium_Electrical = 0,
    FlexRayMedium_Optical = 1,
    FlexRayMedium_Other = 2
  }
}
