namespace NET.SignalProcessing
{
	// Value type of a signal in the native signal mask (SignalMask.val_type); same values as Vector.COMdbLib.SignalValueType.
	internal enum can_db_sigval_t
	{
		CAN_DB_SIGVAL_INTEGER = 0,
		CAN_DB_SIGVAL_FLOAT = 1,
		CAN_DB_SIGVAL_DOUBLE = 2
	}
}
