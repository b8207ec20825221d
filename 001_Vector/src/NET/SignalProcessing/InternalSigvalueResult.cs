namespace NET.SignalProcessing
{
	// Result of the native raw/physical conversions (Module1.ConvertRawToPhysical, ConvertPhysicalToRaw*).
	internal enum InternalSigvalueResult
	{
		SIGVALUE_OK = 0,
		SIGVALUE_OUTOF_MINMAX = 1
	}
}
