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
    // placed by the signal mask (Intel: from the start bit upwards; Motorola: start bit = MSB, bytes in big-endian order),
    // integer signals sign-extended, float/double signals as IEEE bits; values are converted by VSignalValueConversion.
    internal class VSignalRuntimeValue : ISignalRuntimeValue, IDisposable
    {
        /* public: */
        public VSignalRuntimeValue()
        {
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
            m_SignalValueConversion = new VSignalValueConversion();
            m_SignalValueConversion.InitializeDataLink(signalEnv, databaseEnvironmentNET);
            m_SignalMask = Module1.CreateSignalMask(signalEnv.Bitcount, mappedSignalEnv.IsMotorola, mappedSignalEnv.Startbit, signalEnv.Min, signalEnv.Max, (can_db_sigval_t)signalEnv.ValueType, signalEnv.IsSigned);
        }

        public virtual uint RequiredDataFieldSize
        {
            get{return m_SignalMask.dlc;}
        }
        public virtual SigvalueResult GetPhysValue(byte[] dataField, ref double valueOut)
        {
            double raw = 0.0;
            SigvalueResult result = GetRawValueDouble(dataField, ref raw);
            if (result != SigvalueResult.SigvalueOK)
                return result;
            return m_SignalValueConversion.Raw2PhysDouble(raw, ref valueOut);
        }
        public virtual SigvalueResult GetRawValueDouble(byte[] dataField, ref double valueOut)
        {
            SigvalueResult result = CheckReadAccess(dataField);
            if (result != SigvalueResult.SigvalueOK)
                return result;
            ulong bits = ReadBits(dataField);
            switch (m_SignalMask.val_type)
            {
                case can_db_sigval_t.CAN_DB_SIGVAL_FLOAT:
                    if (m_SignalMask.bitcount != 32)
                        return SigvalueResult.SigvalueLengthError;
                    valueOut = (double)BitConverter.ToSingle(BitConverter.GetBytes((uint)bits), 0);
                    return SigvalueResult.SigvalueOK;
                case can_db_sigval_t.CAN_DB_SIGVAL_DOUBLE:
                    if (m_SignalMask.bitcount != 64)
                        return SigvalueResult.SigvalueLengthError;
                    valueOut = BitConverter.Int64BitsToDouble(unchecked((long)bits));
                    return SigvalueResult.SigvalueOK;
                default:
                    if (m_SignalMask.issigned)
                        valueOut = (double)m_SignalValueConversion.ExtendRawValue(unchecked((long)bits));
                    else
                        valueOut = (double)bits;
                    return SigvalueResult.SigvalueOK;
            }
        }
        public virtual SigvalueResult GetRawValueInt64(byte[] dataField, ref long valueOut)
        {
            if (m_SignalMask.val_type != can_db_sigval_t.CAN_DB_SIGVAL_INTEGER)
                return SigvalueResult.SigvalueTypeError;
            SigvalueResult result = CheckReadAccess(dataField);
            if (result != SigvalueResult.SigvalueOK)
                return result;
            valueOut = m_SignalValueConversion.ExtendRawValue(unchecked((long)ReadBits(dataField)));
            return SigvalueResult.SigvalueOK;
        }
        // The signal's bits (at most 32).
        public virtual SigvalueResult GetRawValueUInt32(byte[] dataField, ref uint valueOut)
        {
            if (m_SignalMask.val_type != can_db_sigval_t.CAN_DB_SIGVAL_INTEGER)
                return SigvalueResult.SigvalueTypeError;
            if (m_SignalMask.bitcount > 32)
                return SigvalueResult.SigvalueLengthError;
            SigvalueResult result = CheckReadAccess(dataField);
            if (result != SigvalueResult.SigvalueOK)
                return result;
            valueOut = (uint)ReadBits(dataField);
            return SigvalueResult.SigvalueOK;
        }
        // The signal's bits, least significant byte first, in (bitcount + 7) / 8 bytes.
        public virtual SigvalueResult GetRawValueByteArray(byte[] dataField, byte[] byteArrayOut)
        {
            if ((uint)byteArrayOut.Length < (m_SignalMask.bitcount + 7) / 8)
                return SigvalueResult.SigvalueLengthError;
            SigvalueResult result = CheckReadAccess(dataField);
            if (result != SigvalueResult.SigvalueOK)
                return result;
            Array.Clear(byteArrayOut, 0, (int)((m_SignalMask.bitcount + 7) / 8));
            for (uint i = 0; i < m_SignalMask.bitcount; i++)
            {
                if (GetBit(dataField, i))
                    byteArrayOut[i >> 3] |= (byte)(1 << (int)(i & 7));
            }
            return SigvalueResult.SigvalueOK;
        }
        public virtual SigvalueResult GetTextualValue(byte[] dataField, ref string valueOut)
        {
            long raw = 0;
            SigvalueResult result = GetRawValueInt64(dataField, ref raw);
            if (result != SigvalueResult.SigvalueOK)
                return result;
            return m_SignalValueConversion.Raw2TextualValue(raw, ref valueOut);
        }
        public virtual SigvalueResult SetPhysValue(byte[] dataField, double phys)
        {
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
            return SetRawValueInt64(dataField, raw);
        }
        public virtual SigvalueResult SetRawValueDouble(byte[] dataField, double raw)
        {
            switch (m_SignalMask.val_type)
            {
                case can_db_sigval_t.CAN_DB_SIGVAL_FLOAT:
                    if (m_SignalMask.bitcount != 32)
                        return SigvalueResult.SigvalueLengthError;
                    return WriteBits(dataField, BitConverter.ToUInt32(BitConverter.GetBytes((float)raw), 0));
                case can_db_sigval_t.CAN_DB_SIGVAL_DOUBLE:
                    if (m_SignalMask.bitcount != 64)
                        return SigvalueResult.SigvalueLengthError;
                    return WriteBits(dataField, unchecked((ulong)BitConverter.DoubleToInt64Bits(raw)));
                default:
                    if (m_SignalMask.issigned)
                        return WriteBits(dataField, unchecked((ulong)(long)Math.Round(raw, 0, MidpointRounding.AwayFromZero)));
                    return WriteBits(dataField, (ulong)Math.Round(raw, 0, MidpointRounding.AwayFromZero));
            }
        }
        public virtual SigvalueResult SetRawValueInt64(byte[] dataField, long raw)
        {
            if (m_SignalMask.val_type != can_db_sigval_t.CAN_DB_SIGVAL_INTEGER)
                return SigvalueResult.SigvalueTypeError;
            return WriteBits(dataField, unchecked((ulong)raw));
        }
        public virtual SigvalueResult SetRawValueUInt32(byte[] dataField, uint raw)
        {
            if (m_SignalMask.val_type != can_db_sigval_t.CAN_DB_SIGVAL_INTEGER)
                return SigvalueResult.SigvalueTypeError;
            return WriteBits(dataField, raw);
        }
        // byteArray: the signal's bits, least significant byte first.
        public virtual SigvalueResult SetRawValueByteArray(byte[] dataField, byte[] byteArray)
        {
            if ((uint)byteArray.Length < (m_SignalMask.bitcount + 7) / 8)
                return SigvalueResult.SigvalueLengthError;
            if (Module1.IsSignalOutOfBounds(m_SignalMask.ismotorola, (int)m_SignalMask.startbit, (int)m_SignalMask.bitcount, (uint)dataField.Length))
                return SigvalueResult.SigvalueDataFieldTooSmall;
            for (uint i = 0; i < m_SignalMask.bitcount; i++)
            {
                SetBit(dataField, i, (byteArray[i >> 3] & (1 << (int)(i & 7))) != 0);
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
            return m_SignalValueConversion.Raw2PhysDoubleWithExtendedCheck(raw, maxPhysBits, ref valueOut);
        }
        public virtual SigvalueResult GetRawPhysValuesDouble(byte[] dataField, ref double rawValueOut, ref double physValueOut)
        {
            double raw = 0.0;
            SigvalueResult result = GetRawValueDouble(dataField, ref raw);
            if (result != SigvalueResult.SigvalueOK)
                return result;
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
            SigvalueResult result = m_SignalValueConversion.TextualValue2Raw(textualValue, ref raw);
            if (result != SigvalueResult.SigvalueOK)
                return result;
            return SetRawValueInt64(dataField, raw);
        }

        //--- Internal implementation ----------------------------------------
        private SigvalueResult CheckReadAccess(byte[] dataField)
        {
            if (Module1.IsSignalOutOfBounds(m_SignalMask.ismotorola, (int)m_SignalMask.startbit, (int)m_SignalMask.bitcount, (uint)dataField.Length))
                return SigvalueResult.SigvalueDataFieldTooSmall;
            if (!CheckSignalModeValue(dataField))
                return SigvalueResult.SigvalueModeError;
            return SigvalueResult.SigvalueOK;
        }
        // Byte and bit of the signal's bit i (0 = LSB): from the LSB byte towards higher bytes (Intel) or lower bytes (Motorola).
        private bool GetBit(byte[] dataField, uint i)
        {
            uint position = m_SignalMask.shift + i;
            uint byteIndex = m_SignalMask.ismotorola ? m_SignalMask.lsb - (position >> 3) : m_SignalMask.lsb + (position >> 3);
            return (dataField[byteIndex] & (1 << (int)(position & 7))) != 0;
        }
        private void SetBit(byte[] dataField, uint i, bool value)
        {
            uint position = m_SignalMask.shift + i;
            uint byteIndex = m_SignalMask.ismotorola ? m_SignalMask.lsb - (position >> 3) : m_SignalMask.lsb + (position >> 3);
            if (value)
                dataField[byteIndex] |= (byte)(1 << (int)(position & 7));
            else
                dataField[byteIndex] &= (byte)~(1 << (int)(position & 7));
        }
        // The signal's (first 64) bits.
        private ulong ReadBits(byte[] dataField)
        {
            ulong bits = 0;
            uint count = m_SignalMask.bitcount < 64 ? m_SignalMask.bitcount : 64;
            for (uint i = 0; i < count; i++)
            {
                if (GetBit(dataField, i))
                    bits |= 1UL << (int)i;
            }
            return bits;
        }
        private SigvalueResult WriteBits(byte[] dataField, ulong bits)
        {
            if (Module1.IsSignalOutOfBounds(m_SignalMask.ismotorola, (int)m_SignalMask.startbit, (int)m_SignalMask.bitcount, (uint)dataField.Length))
                return SigvalueResult.SigvalueDataFieldTooSmall;
            for (uint i = 0; i < m_SignalMask.bitcount; i++)
            {
                SetBit(dataField, i, i < 64 && (bits & (1UL << (int)i)) != 0);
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
