/*
 * XCP extension of a frame that combines a frame-type extension with its sub-frame extensions.
 */
namespace Vector.COMdbLib
{
    public interface IXCPFrameExtension : ICOMdbLibObject
    {
        IXCPFrameTypeExtension FrameTypeExtension { get; }	
        IXCPSubFrameExtensionSet SubFrameExtensions { get; }
    }
}
