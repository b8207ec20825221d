/*
 * Reads and writes one signal's bits inside a caller-supplied data field, and hands the numeric
 * conversions to a VSignalValueConversion that shares the same signal environment.
 * InitializeDataLink must run first, because it builds the signal mask and the conversion object
 * that every other member uses. Each read runs the value-type and length check, then the bounds
 * check, then the multiplexor mode check, and only then gathers the bits byte by byte. Writes
 * check the length and the bounds but not the mode. They change only the signal's own bits in the
 * data field and keep every other bit as it was.
 */
using System;
using Vector.COMdbLib;
using NET.SignalProcessing;

namespace NET
{
    /*
    ********************************
    VSignalRuntimeValue class
    ********************************
    */
    // Reads and writes one mapped signal's value in a frame's data field (ISignalRuntimeValue): the signal's bits are
    // placed by the signal mask of Module1.CreateSignalMask (Intel: start bit = LSB, value upwards; Motorola: start bit =
    // MSB in the sawtooth numbering, value towards higher bytes, LSB byte lsb with the LSB at bit shift), integer signals
    // sign-extended, float/double signals as IEEE bits; values are converted by VSignalValueConversion.
    internal class VSignalRuntimeValue : ISignalRuntimeValue, IDisposable
    {
        /* public: */
        public VSignalRuntimeValue()
        {
            // These stay null until InitializeDataLink has been called.
            m_SignalEnv = null;
            m_MappedSignalEnv = null;
            m_MappedSignal = null;
            m_SignalValueConversion = null;
            m_DatabaseEnvironmentNET = null;
        }
        // mappedSignal: the mapped signal whose multiplexor decides the mode (CheckSignalModeValue); null: not multiplexed.
        public void InitializeDataLink(ISignalValueConversionEnv signalEnv, ISignalRuntimeValueEnv mappedSignalEnv, IMappedSignal mappedSignal, DataManagement.IDatabaseEnvironmentNET databaseEnvironmentNET)
        {
            m_SignalEnv = signalEnv;
            m_MappedSignalEnv = mappedSignalEnv;
            m_MappedSignal = mappedSignal;
            m_DatabaseEnvironmentNET = databaseEnvironmentNET;
            // One conversion object per runtime value. It reads the same signalEnv, so the coding
            // and range used here match the mask built below.
            m_SignalValueConversion = new VSignalValueConversion();
            m_SignalValueConversion.InitializeDataLink(signalEnv, databaseEnvironmentNET);
            // The mask is computed once from the environment values at this point; later reads and
            // writes use this stored mask.
            m_SignalMask = Module1.CreateSignalMask(signalEnv.Bitcount, mappedSignalEnv.IsMotorola, mappedSignalEnv.Startbit, signalEnv.Min, signalEnv.Max, (can_db_sigval_t)signalEnv.ValueType, signalEnv.IsSigned);
        }

        public virtual uint RequiredDataFieldSize
        {
            // Comes from the mask built in InitializeDataLink and is not recomputed.
            get{return m_SignalMask.dlc;}
        }
        public virtual SigvalueResult GetPhysValue(byte[] dataField, ref double valueOut)
        {
            double raw = 0.0;
            // Reads through the double path, so this works for integer, float and double signals
            // alike.
            SigvalueResult result = GetRawValueDouble(dataField, ref raw);
            if (result != SigvalueResult.SigvalueOK)
                return result;
            return m_SignalValueConversion.Raw2PhysDouble(raw, ref valueOut);
        }
        public virtual SigvalueResult GetRawValueDouble(byte[] dataField, ref double valueOut)
        {
            // The length check runs before the bounds and mode checks. For example, a float signal
            // that is not 32 bits long reports SigvalueLengthError even when the data field is
            // also too small.
            SigvalueResult result = CheckValueLength();
            if (result != SigvalueResult.SigvalueOK)
                return result;
            result = CheckReadAccess(dataField);
            if (result != SigvalueResult.SigvalueOK)
                return result;
            ulong bits = ReadBits(dataField);
            switch (m_SignalMask.val_type)
            {
                case can_db_sigval_t.CAN_DB_SIGVAL_FLOAT:
                    // The low 32 bits are reinterpreted as an IEEE single: bits 0x3F800000 read as
                    // 1.0.
                    valueOut = (double)BitConverter.ToSingle(BitConverter.GetBytes((uint)bits), 0);
                    return SigvalueResult.SigvalueOK;
                case can_db_sigval_t.CAN_DB_SIGVAL_DOUBLE:
                    // All 64 bits are reinterpreted as an IEEE double.
                    valueOut = BitConverter.Int64BitsToDouble(unchecked((long)bits));
                    return SigvalueResult.SigvalueOK;
                default:
                    // For example, an 8-bit signal with bits 0xFF reads as -1.0 when signed and as
                    // 255.0 when unsigned.
                    if (m_SignalMask.issigned)
                        valueOut = (double)m_SignalValueConversion.ExtendRawValue(unchecked((long)bits));
                    else
                        valueOut = (double)bits;
                    return SigvalueResult.SigvalueOK;
            }
        }
        public virtual SigvalueResult GetRawValueInt64(byte[] dataField, ref long valueOut)
        {
            // Only integer signals of at most 64 bits pass. ExtendRawValue then sign-extends
            // signed signals and masks unsigned ones.
            SigvalueResult result = m_SignalValueConversion.CheckIntegerRawAccess(64);
            if (result != SigvalueResult.SigvalueOK)
                return result;
            result = CheckReadAccess(dataField);
            if (result != SigvalueResult.SigvalueOK)
                return result;
            valueOut = m_SignalValueConversion.ExtendRawValue(unchecked((long)ReadBits(dataField)));
            return SigvalueResult.SigvalueOK;
        }
        // The signal's bits (not sign-extended).
        public virtual SigvalueResult GetRawValueUInt32(byte[] dataField, ref uint valueOut)
        {
            // Signals wider than 32 bits are rejected here, so the cast to uint below drops no
            // signal bits.
            SigvalueResult result = m_SignalValueConversion.CheckIntegerRawAccess(32);
            if (result != SigvalueResult.SigvalueOK)
                return result;
            result = CheckReadAccess(dataField);
            if (result != SigvalueResult.SigvalueOK)
                return result;
            valueOut = (uint)ReadBits(dataField);
            return SigvalueResult.SigvalueOK;
        }
        // The signal's bits in (bitcount + 7) / 8 bytes in the signal's byte order: little-endian (Intel) or big-endian
        // (Motorola), so that a byte-aligned signal gives its bytes in data field order; any bitcount and value type.
        public virtual SigvalueResult GetRawValueByteArray(byte[] dataField, byte[] byteArrayOut)
        {
            // This rounds up, so a 12-bit signal needs 2 bytes. The top byte then holds 4 bits and
            // its upper 4 bits are zero.
            uint byteCount = (m_SignalMask.bitcount + 7) / 8;
            // There is no CheckValueLength here, so signals of any bitcount, including ones longer
            // than 64 bits, can be read byte-wise.
            if ((uint)byteArrayOut.Length < byteCount)
                return SigvalueResult.SigvalueLengthError;
            SigvalueResult result = CheckReadAccess(dataField);
            if (result != SigvalueResult.SigvalueOK)
                return result;
            for (uint j = 0; j < byteCount; j++)
            {
                // Motorola signals reverse the order: signal byte 0 (the LSB byte) goes to the
                // last array slot.
                byteArrayOut[m_SignalMask.ismotorola ? byteCount - 1 - j : j] = ReadSignalByte(dataField, j);
            }
            return SigvalueResult.SigvalueOK;
        }
        public virtual SigvalueResult GetTextualValue(byte[] dataField, ref string valueOut)
        {
            long raw = 0;
            // Goes through the Int64 path, so float and double signals get SigvalueTypeError
            // before any encoding lookup happens.
            SigvalueResult result = GetRawValueInt64(dataField, ref raw);
            if (result != SigvalueResult.SigvalueOK)
                return result;
            return m_SignalValueConversion.Raw2TextualValue(raw, ref valueOut);
        }
        public virtual SigvalueResult SetPhysValue(byte[] dataField, double phys)
        {
            // Non-integer signals convert to a double raw value and then write its IEEE bits.
            if (m_SignalMask.val_type != can_db_sigval_t.CAN_DB_SIGVAL_INTEGER)
            {
                double rawDouble = 0.0;
                SigvalueResult convertResult = m_SignalValueConversion.Phys2RawDouble(phys, ref rawDouble);
                if (convertResult != SigvalueResult.SigvalueOK)
                    return convertResult;
                return SetRawValueDouble(dataField, rawDouble);
            }
            long raw = 0;
            SigvalueResult result = m_SignalValueConversion.Phys2RawInt64(phys, ref raw);
            if (result != SigvalueResult.SigvalueOK)
                return result;
            // Integer signals are converted by Phys2RawInt64, which also checks the range.
            return SetRawValueInt64(dataField, raw);
        }
        public virtual SigvalueResult SetRawValueDouble(byte[] dataField, double raw)
        {
            SigvalueResult result = CheckValueLength();
            if (result != SigvalueResult.SigvalueOK)
                return result;
            switch (m_SignalMask.val_type)
            {
                case can_db_sigval_t.CAN_DB_SIGVAL_FLOAT:
                    // The raw value is narrowed to a float, and those 32 IEEE bits are written.
                    return WriteBits(dataField, BitConverter.ToUInt32(BitConverter.GetBytes((float)raw), 0));
                case can_db_sigval_t.CAN_DB_SIGVAL_DOUBLE:
                    return WriteBits(dataField, unchecked((ulong)BitConverter.DoubleToInt64Bits(raw)));
                default:
                    if (m_SignalMask.issigned)
                        return WriteBits(dataField, unchecked((ulong)(long)Math.Round(raw, 0, MidpointRounding.AwayFromZero)));
                    // Unsigned integer signals are rounded the same way and written as an unsigned
                    // value.
                    return WriteBits(dataField, (ulong)Math.Round(raw, 0, MidpointRounding.AwayFromZero));
            }
        }
        public virtual SigvalueResult SetRawValueInt64(byte[] dataField, long raw)
        {
            SigvalueResult result = m_SignalValueConversion.CheckIntegerRawAccess(64);
            if (result != SigvalueResult.SigvalueOK)
                return result;
            // Negative values are written as two's complement. WriteBits keeps only the low
            // bitcount bits.
            return WriteBits(dataField, unchecked((ulong)raw));
        }
        public virtual SigvalueResult SetRawValueUInt32(byte[] dataField, uint raw)
        {
            SigvalueResult result = m_SignalValueConversion.CheckIntegerRawAccess(32);
            if (result != SigvalueResult.SigvalueOK)
                return result;
            // Bits above the signal's bitcount are dropped by the per-byte masks in
            // WriteSignalByte.
            return WriteBits(dataField, raw);
        }
        // byteArray: the signal's bits in the signal's byte order (as GetRawValueByteArray gives them).
        public virtual SigvalueResult SetRawValueByteArray(byte[] dataField, byte[] byteArray)
        {
            uint byteCount = (m_SignalMask.bitcount + 7) / 8;
            if ((uint)byteArray.Length < byteCount)
                return SigvalueResult.SigvalueLengthError;
            // The bounds are checked before the first byte is written, so a data field that is too
            // small is left unchanged.
            if (Module1.IsSignalOutOfBounds(m_SignalMask.ismotorola, (int)m_SignalMask.startbit, (int)m_SignalMask.bitcount, (uint)dataField.Length))
                return SigvalueResult.SigvalueDataFieldTooSmall;
            for (uint j = 0; j < byteCount; j++)
            {
                WriteSignalByte(dataField, j, byteArray[m_SignalMask.ismotorola ? byteCount - 1 - j : j]);
            }
            return SigvalueResult.SigvalueOK;
        }
        // True when the signal is not multiplexed or its multiplexor's value in the data field selects it.
        public virtual bool CheckSignalModeValue(byte[] dataField)
        {
            if (m_MappedSignal == null || !m_MappedSignal.IsMultiplexed)
                return true;
            IMappedSignal multiplexor = m_MappedSignal.Multiplexor;
            if (multiplexor == null)
                return true;
            uint modeValue = 0;
            // Any failure to read the multiplexor's own value, such as a data field too small for
            // it, makes this signal count as not selected.
            if (multiplexor.SignalRuntimeValue.GetRawValueUInt32(dataField, ref modeValue) != SigvalueResult.SigvalueOK)
                return false;
            return m_MappedSignal.IsMultiplexedByValue(modeValue);
        }
        public virtual SigvalueResult GetPhysValueWithExtendedCheck(byte[] dataField, uint maxPhysBits, ref double valueOut)
        {
            double raw = 0.0;
            SigvalueResult result = GetRawValueDouble(dataField, ref raw);
            if (result != SigvalueResult.SigvalueOK)
                return result;
            // The extended check runs only if the read and the plain conversion succeeded.
            return m_SignalValueConversion.Raw2PhysDoubleWithExtendedCheck(raw, maxPhysBits, ref valueOut);
        }
        public virtual SigvalueResult GetRawPhysValuesDouble(byte[] dataField, ref double rawValueOut, ref double physValueOut)
        {
            double raw = 0.0;
            SigvalueResult result = GetRawValueDouble(dataField, ref raw);
            if (result != SigvalueResult.SigvalueOK)
                return result;
            // rawValueOut is set before the conversion, so it holds the raw value even when the
            // conversion reports a range error. The same applies to the Int64 and UInt32 forms
            // below.
            rawValueOut = raw;
            return m_SignalValueConversion.Raw2PhysDouble(raw, ref physValueOut);
        }
        public virtual SigvalueResult GetRawPhysValuesInt64(byte[] dataField, ref long rawValueOut, ref double physValueOut)
        {
            long raw = 0;
            SigvalueResult result = GetRawValueInt64(dataField, ref raw);
            if (result != SigvalueResult.SigvalueOK)
                return result;
            rawValueOut = raw;
            return m_SignalValueConversion.Raw2PhysInt64(raw, ref physValueOut);
        }
        public virtual SigvalueResult GetRawPhysValuesUInt32(byte[] dataField, ref uint rawValueOut, ref double physValueOut)
        {
            uint raw = 0;
            SigvalueResult result = GetRawValueUInt32(dataField, ref raw);
            if (result != SigvalueResult.SigvalueOK)
                return result;
            rawValueOut = raw;
            return m_SignalValueConversion.Raw2PhysUInt32(raw, ref physValueOut);
        }
        public virtual SigvalueResult SetTextualValue(byte[] dataField, string textualValue)
        {
            long raw = 0;
            // The text is looked up in the signal's textual encodings. Writing goes through
            // SetRawValueInt64, so only integer signals of at most 64 bits can be set this way.
            SigvalueResult result = m_SignalValueConversion.TextualValue2Raw(textualValue, ref raw);
            if (result != SigvalueResult.SigvalueOK)
                return result;
            return SetRawValueInt64(dataField, raw);
        }

        //--- Internal implementation ----------------------------------------
        private SigvalueResult CheckReadAccess(byte[] dataField)
        {
            // Bounds come before the mode check, so the multiplexor is consulted only when the
            // data field is large enough for this signal.
            if (Module1.IsSignalOutOfBounds(m_SignalMask.ismotorola, (int)m_SignalMask.startbit, (int)m_SignalMask.bitcount, (uint)dataField.Length))
                return SigvalueResult.SigvalueDataFieldTooSmall;
            if (!CheckSignalModeValue(dataField))
                return SigvalueResult.SigvalueModeError;
            return SigvalueResult.SigvalueOK;
        }
        // Values as numbers: float signals have 32 bits, double signals 64, integer signals at most 64.
        private SigvalueResult CheckValueLength()
        {
            switch (m_SignalMask.val_type)
            {
                case can_db_sigval_t.CAN_DB_SIGVAL_FLOAT:
                    return m_SignalMask.bitcount == 32 ? SigvalueResult.SigvalueOK : SigvalueResult.SigvalueLengthError;
                case can_db_sigval_t.CAN_DB_SIGVAL_DOUBLE:
                    return m_SignalMask.bitcount == 64 ? SigvalueResult.SigvalueOK : SigvalueResult.SigvalueLengthError;
                default:
                    // Integer signals are limited to 64 bits because ReadBits gathers the bits
                    // into a single ulong.
                    return m_SignalMask.bitcount <= 64 ? SigvalueResult.SigvalueOK : SigvalueResult.SigvalueLengthError;
            }
        }
        // Data field index of the signal's k-th byte counted from its LSB byte: upwards (Intel) or downwards (Motorola).
        private uint GetByteIndex(uint k)
        {
            // For example, with lsb 5 the byte for k = 1 is data field byte 4 for Motorola and
            // byte 6 for Intel.
            return m_SignalMask.ismotorola ? m_SignalMask.lsb - k : m_SignalMask.lsb + k;
        }
        // Mask of the signal's bits j*8 .. j*8+7 that exist (the last byte may be partial).
        private byte GetValidBits(uint j)
        {
            uint remaining = m_SignalMask.bitcount - j * 8;
            // Callers keep j * 8 below bitcount, so remaining is never zero or negative. For
            // example, with bitcount 12, j = 0 gives 0xFF and j = 1 gives 0x0F.
            return remaining >= 8 ? (byte)0xFF : (byte)((1 << (int)remaining) - 1);
        }
        // The signal's bits j*8 .. j*8+7: from the k = j-th byte at bit shift upwards, the rest from byte k = j+1.
        private byte ReadSignalByte(byte[] dataField, uint j)
        {
            byte validBits = GetValidBits(j);
            int shift = (int)m_SignalMask.shift;
            // Bits shift..7 of byte k supply the low 8 - shift bits of the result.
            int value = dataField[GetByteIndex(j)] >> shift;
            // The next byte is read only if some wanted bits lie beyond byte k. With shift 3 and
            // validBits 0x0F, 0x0F >> 5 is 0, so only byte k is read. With shift 0, nothing spills
            // over.
            if (shift != 0 && (validBits >> (8 - shift)) != 0)
                value |= dataField[GetByteIndex(j + 1)] << (8 - shift);
            return (byte)(value & validBits);
        }
        private void WriteSignalByte(byte[] dataField, uint j, byte value)
        {
            byte validBits = GetValidBits(j);
            int shift = (int)m_SignalMask.shift;
            uint index = GetByteIndex(j);
            // This marks the bits of byte k that hold the signal. For example, shift 3 and
            // validBits 0xFF give 0xF8, and bits 0..2 keep their old values.
            int mask = (validBits << shift) & 0xFF;
            dataField[index] = (byte)((dataField[index] & ~mask) | ((value << shift) & mask));
            // These are the signal bits that spill into the next byte. With shift 3 and validBits
            // 0xFF the mask is 0x07. With shift 0, validBits >> 8 is 0.
            mask = validBits >> (8 - shift);
            if (shift != 0 && mask != 0)
            {
                index = GetByteIndex(j + 1);
                dataField[index] = (byte)((dataField[index] & ~mask) | ((value >> (8 - shift)) & mask));
            }
        }
        // The signal's bits (bitcount <= 64) as number.
        private ulong ReadBits(byte[] dataField)
        {
            ulong bits = 0;
            // Reads ceil(bitcount / 8) bytes. Byte j lands at bits j*8..j*8+7 of the result.
            for (uint j = 0; j * 8 < m_SignalMask.bitcount; j++)
            {
                bits |= (ulong)ReadSignalByte(dataField, j) << (int)(j * 8);
            }
            return bits;
        }
        // Writes the low bitcount (<= 64) bits of bits.
        private SigvalueResult WriteBits(byte[] dataField, ulong bits)
        {
            // The bounds are checked before the first write, so a data field that is too small
            // stays untouched.
            if (Module1.IsSignalOutOfBounds(m_SignalMask.ismotorola, (int)m_SignalMask.startbit, (int)m_SignalMask.bitcount, (uint)dataField.Length))
                return SigvalueResult.SigvalueDataFieldTooSmall;
            for (uint j = 0; j * 8 < m_SignalMask.bitcount; j++)
            {
                // Byte j of the value is written to signal byte j. Value bits beyond bitcount are
                // masked off by validBits.
                WriteSignalByte(dataField, j, (byte)(bits >> (int)(j * 8)));
            }
            return SigvalueResult.SigvalueOK;
        }

        /* protected: */
        protected virtual void Dispose(bool fullDispose)
        {
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private ISignalValueConversionEnv m_SignalEnv;
        private ISignalRuntimeValueEnv m_MappedSignalEnv;
        private IMappedSignal m_MappedSignal;
        private VSignalValueConversion m_SignalValueConversion;
        private SignalMask m_SignalMask;
        private DataManagement.IDatabaseEnvironmentNET m_DatabaseEnvironmentNET;
    }
}
