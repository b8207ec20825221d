/*
 * Links a receiving node to a signal placement and carries attributes specific to that link.
 */
namespace Vector.COMdbLib
{
    public interface INodeRxSignal : ICOMdbLibObject
    {
        INode Node { get; }
        IMappedSignal MappedSignal { get; }
        IAttributeAccess Attributes { get; }	
    }
}
