/*
 * These values are ordinals 0 to 6, not version numbers; for example, ver_2_0 is 4.
 */
namespace Vector.COMdbLib
{
    public enum LINBaseProtocolVersion
    {
        ver_1_0 = 0,
        ver_1_1 = 1,		
        ver_1_2 = 2,
        ver_1_3 = 3,
        ver_2_0 = 4,
        ver_2_1 = 5,
        ver_2_2 = 6,
    }
}
