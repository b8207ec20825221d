/*
 * Factory entry point: each call creates a new VDBManager.
 */
namespace Vector.COMdbLib
{
    public class COMdbLibModule
    {
        public static IDBManager CreateDBManager()
        {
            return new global::NET.VDBManager();
        }

        public static IDBManager CreateDBManagerEx(bool isMasterClient)
        {
            // Passes isMasterClient to the VDBManager constructor.
            return new global::NET.VDBManager(isMasterClient);
        }

        public COMdbLibModule()
        {
        }
    }
}
