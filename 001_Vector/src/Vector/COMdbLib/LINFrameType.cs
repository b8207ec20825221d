/*
 * Kind of LIN frame: unconditional, sporadic or event-triggered, numbered 0 to 2.
 */
namespace Vector.COMdbLib
{
    public enum LINFrameType
    {
        UnconditionalFrame = 0,
        SporadicFrame = 1, 
        EventTriggeredFrame = 2
    }
}
