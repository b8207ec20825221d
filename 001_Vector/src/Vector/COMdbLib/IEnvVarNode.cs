/*
 * Link between one environment variable and one node, with its own attributes.
 */
#pragma warning disable 1591
namespace Vector.COMdbLib
{
	public interface IEnvVarNode : ICOMdbLibObject
	{
		IEnvVar EnvVar { get; }
		INode Node { get; }
		IAttributeAccess Attributes { get; }
	}
}
#pragma warning restore 1591
