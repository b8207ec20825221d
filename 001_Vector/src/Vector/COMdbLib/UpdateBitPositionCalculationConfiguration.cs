/*
 * Update bit position calculation modes: none is 0, FIBEX 1, FIBEX Plus 2.
 */
namespace Vector.COMdbLib
{
	public enum UpdateBitPositionCalculationConfiguration :	int
	{
		CalculateUpdateBitPositionForFIBEXPlus		= 2,
		CalculateUpdateBitPositionForFIBEX			= 1,
		NoUpdateBitPositionCalculation				= 0,
	}
}
