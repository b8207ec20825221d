/*
 * Holds one signal's masks, shift, byte order, bit and byte counts, start bit, value limits, value
 * type and signedness.
 */
using Vector.COMdbLib;

namespace NET.SignalProcessing
{
	internal struct SignalMask
	{
		public uint mask;

		public long int64mask;

		public uint shift;

		public bool ismotorola;

		public uint bitcount;

		public uint bytecount;

		public uint lsb;

		public uint bps;

		public uint dlc;

		public double min;

		public double max;

		public uint startbit;

		public can_db_sigval_t val_type;

		public bool issigned;
	}
}
