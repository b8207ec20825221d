/*
 * XCP extension of an ECU that holds its logging configurations.
 */
namespace Vector.COMdbLib
{
    public interface IXCPECUExtension : ICOMdbLibObject
    {
        IXCPLoggingConfigurationSet LoggingConfigurations { get; }	
    }
}
