/*
 * An XCP protected resource described by three strings: ID, mode and resource.
 */
namespace Vector.COMdbLib
{
    using System;

    public interface IXCPProtectedResource : ICOMdbLibObject
    {
        String ID { get; }
        String Mode { get; }
        String Resource { get; }
    }
}
