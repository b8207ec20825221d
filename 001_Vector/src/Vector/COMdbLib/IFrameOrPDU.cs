/*
 * Common description of a frame or PDU: its names, comment, ID and byte count. It links to mapped
 * signals and signal groups, multiplexor and multiplexed signals, the owning network, sending and
 * receiving nodes, and attributes. Bus-specific interfaces build on this one.
 */
#pragma warning disable 1591
namespace Vector.COMdbLib
{
	using System;
	using System.Runtime.InteropServices;

	public interface IFrameOrPDU : ICOMdbLibObject
	{
		string Name { get; }

		string LongName { get; }

		string Comment { get; }

		UInt32 ID { get; }
		/// <summary>
		/// The multiplexor and multiplexed signals below are given as mapped-signal sets of the
		/// same type.
		/// </summary>
		IMappedSignalSet MappedSignals { get; }

		IMappedSignalGroupSet MappedSignalGroups { get; }

		IDBNetwork DBNetwork { get; }

		INodeSet TxNodes { get; }

		INodeSet RxNodes { get; }

		INodeTxFrameOrPDUSet NodeTxFrameOrPDUs { get; }

		IMappedSignalSet MultiplexorSignals { get; }

		IMappedSignalSet MultiplexedSignals { get; }

		IAttributeAccess Attributes { get; }

		/// <summary>
		/// Marshalled as a one-byte boolean.
		/// </summary>
		bool IsHelperMessageVectorIndependentSigMsg { [return: MarshalAs(UnmanagedType.U1)] get; }

		UInt32 Bytecount { get; }
	}
}
#pragma warning restore 1591
