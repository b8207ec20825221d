/*
 * A LIN schedule table slot that also references a LIN slave node.
 */
namespace Vector.COMdbLib
{
    public interface ISaveConfigurationSlot : ILINScheduleTableSlot
    {
        ILINSlaveNode LINSlaveNode { get; }	
    }
}
