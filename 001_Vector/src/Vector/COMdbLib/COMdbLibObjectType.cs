/*
 * Lists attribute owner kinds: values 0 to 5 are objects, 6 to 8 are node relations, and -1 is
 * unspecified.
 */
namespace Vector.COMdbLib
{
  public enum COMdbLibObjectType
  {
    kObjNetwork = 0,
    kObjNode = 1,
    kObjMessage = 2,
    kObjSignal = 3,
    kObjEnvVar = 4,
    kObjSignaltype = 5,
    kRelNodeRxSig = 6,
    kRelNodeTxMsg = 7,
    kRelNodeEnvVar = 8,
    kObjUnspec = -1
  }
}
