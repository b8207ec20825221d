/*
 * Maps checksum models to ints, with -1 marking an unknown model.
 */
namespace Vector.COMdbLib
{
	public enum LinChecksumModel : int
	{
		kLIN_CHECKSUM_MODEL_ENHANCED = 1,
		kLIN_CHECKSUM_MODEL_CLASSIC  = 0,
		kLIN_CHECKSUM_MODEL_UNKNOWN = -1,
	}
}
