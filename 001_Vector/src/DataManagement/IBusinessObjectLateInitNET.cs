/*
 * Declares a single hook through which a business object receives late-initialization settings.
 */
using NET;

namespace DataManagement
{
  internal interface IBusinessObjectLateInitNET
  {
    void DoLateInitialization(ILateInitInfos lateInitInfos);
  }
}
