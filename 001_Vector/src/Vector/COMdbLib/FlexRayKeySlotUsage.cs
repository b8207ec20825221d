/*
 * Lists FlexRay key slot usage: startup and sync, sync only, or none.
 */
namespace Vector.COMdbLib
{
  public enum FlexRayKeySlotUsage
  {
    FlexRayKeySlotUsage_StartupSync = 0,
    FlexRayKeySlotUsage_Sync = 1,
    FlexRayKeySlotUsage_None = 2
  }
}
