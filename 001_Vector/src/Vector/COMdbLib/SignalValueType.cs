/*
 * Signal value storage kinds: integer is 0, float 1, double 2.
 */
namespace Vector.COMdbLib
{
	public enum SignalValueType : int
	{
		kSigvalDouble  = 2,
		kSigvalFloat   = 1,
		kSigvalInteger = 0,
	}
}
