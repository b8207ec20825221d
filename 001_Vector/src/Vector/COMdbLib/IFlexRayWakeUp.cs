/*
 * Wake-up symbol settings: three mandatory receive values as properties, and two optional transmit
 * values written through ref arguments.
 */
#pragma warning disable 1591
namespace Vector.COMdbLib
{
	public interface IFlexRayWakeUp : ICOMdbLibObject
	{
		int WakeUpSymbolRxIdle { get; }

		int WakeUpSymbolRxLow { get; }

		int WakeUpSymbolRxWindow { get; }

		IOptionalPropertyResult GetWakeUpSymbolTxIdle(ref int valueOut);

		IOptionalPropertyResult GetWakeUpSymbolTxLow(ref int valueOut);
	}
}
#pragma warning restore 1591
