/*
 * Network kinds as ints; 0 means unspecified rather than a specific bus.
 */
namespace Vector.COMdbLib
{
	public enum NetworkType : int
	{
		kNetworkTypeCAN       = 1,
		kNetworkTypeFlexRay   = 2,
		kNetworkTypeLIN       = 3,
		kNetworkTypeUnspec    = 0,
	}
}
