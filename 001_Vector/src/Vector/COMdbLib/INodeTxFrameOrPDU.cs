/*
 * Links a transmitting node to a frame or PDU and carries attributes for that link.
 */
namespace Vector.COMdbLib
{
    public interface INodeTxFrameOrPDU : ICOMdbLibObject
    {
        INode Node { get; }
        IFrameOrPDU FrameOrPDU { get; }
        IAttributeAccess Attributes { get; }
    }
}
