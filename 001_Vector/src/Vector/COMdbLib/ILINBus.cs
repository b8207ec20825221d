/*
 * LIN bus network with its baud rate, protocol versions, frame sets by frame kind, master and
 * slave nodes, schedule tables and LDF encoding types. The channel postfix comes as an active flag
 * plus an optional string. Byte order is read and written through a method pair.
 */
#pragma warning disable 1591
namespace Vector.COMdbLib
{
	using System.Runtime.InteropServices;

	public interface ILINBus : IDBNetwork
	{
		double BaudRate { get; }

		string ProtocolVersion { get; }
		ILINFrameSet LINFrames { get; }

		ILINUnconditionalFrameSet LINUnconditionalFrames { get; }

		ILINSporadicFrameSet LINSporadicFrames { get; }

		ILINEventTriggeredFrameSet LINEventTriggeredFrames { get; }

		ILINMasterNode LINMasterNode { get; }

		ILINSlaveNodeSet LINSlaveNodes { get; }

		ILINScheduleTableSet LINScheduleTables { get; }

		/// <summary>
		/// The active flag and the optional postfix value are read separately.
		/// </summary>
		bool LINChannelPostfixActive { [return: MarshalAs(UnmanagedType.U1)] get; }

		IOptionalPropertyResult GetLINChannelPostfix(ref string valueOut);

		LINBaseProtocolVersion BaseProtocolVersion { get; }
		
		/// <summary>
		/// Byte order is the one value in this interface that can be written, through SetByteOrder
		/// below.
		/// </summary>
		ByteOrder GetByteOrder();

		void SetByteOrder( ByteOrder byteOrder);
		
		/// <summary>
		/// Set (model) of LDF encoding types.
		/// </summary>
		ILDFEncodingTypeSet LDFEncodingTypes { get; }
	}
}
#pragma warning restore 1591
