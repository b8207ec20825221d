/*
 * Lists FlexRay service types: application data, network management, diagnostic state, request and
 * response, transport, XCP pre-configured or runtime-configured, service, BAP and other. Undefined
 * is -1.
 */
namespace Vector.COMdbLib
{
  public enum FlexRayServiceType
  {
    FlexRayServiceType_Application = 0,
    FlexRayServiceType_NM = 1,
    FlexRayServiceType_Diag_State = 2,
    FlexRayServiceType_Diag_Request = 3,
    FlexRayServiceType_Diag_Response = 4,
    FlexRayServiceType_TPL = 5,
    FlexRayServiceType_Other = 6,
    FlexRayServiceType_XCP_PreConfigured = 7,
    FlexRayServiceType_XCP_RuntimeConfigured = 8,
    FlexRayServiceType_Service = 9,
    FlexRayServiceType_BAP = 10,
    FlexRayServiceType_Undefined = -1
  }
}
