/*
 * Converts between raw, physical and textual values using an environment object that is read fresh
 * on every call, so InitializeDataLink must run first. Integer signals are converted by the
 * Module1 routines, which also apply the min/max check; any failure from them becomes
 * SigvalueRangeError. Float and double signals are converted here with the linear formula and
 * checked by CheckMinMax. The Int64 and UInt32 forms are gated by CheckIntegerRawAccess. Textual
 * values go through the environment's textual encoding access. The extended checks first run the
 * plain conversion and then, only if it succeeded, CheckPhysBits.
 */
using System;
using Vector.COMdbLib;
using NET.SignalProcessing;

namespace NET
{
    /*
    ********************************
    VSignalValueConversion class
    ********************************
    */
    // Raw <-> physical <-> textual conversion of one signal's values (ISignalValueConversion), on the signal's
    // coding (bitcount, value type, sign), range (min/max; 0/0: unchecked) and linear conversion (factor/offset).
    internal class VSignalValueConversion : ISignalValueConversion, IDisposable
    {
        /* public: */
        public VSignalValueConversion()
        {
            // These stay null until InitializeDataLink has been called.
            m_SignalEnv = null;
            m_DatabaseEnvironmentNET = null;
        }
        public void InitializeDataLink(ISignalValueConversionEnv signalEnv, DataManagement.IDatabaseEnvironmentNET databaseEnvironmentNET)
        {
            m_SignalEnv = signalEnv;
            m_DatabaseEnvironmentNET = databaseEnvironmentNET;
        }

        public virtual unsafe SigvalueResult Phys2RawDouble(double phys, ref double rawOut)
        {
            ISignalValueConversionEnv env = m_SignalEnv;
            if (env.ValueType == SignalValueType.kSigvalInteger)
            {
                long raw = 0;
                InternalSigvalueResult result = Module1.ConvertPhysicalToRawSignedLong(phys, env.Factor, env.Offset, env.Min, env.Max, env.IsSigned, &raw);
                // An unsigned result is read through ulong, so raw bits above long.MaxValue do not
                // show up as a negative value. rawOut is set even if the result is a failure.
                rawOut = env.IsSigned ? (double)raw : (double)(ulong)raw;
                return ToSigvalueResult(result);
            }
            // This inverts phys = raw * factor + offset. With factor 0.5 and offset 10, phys 12
            // gives raw 4.
            double rawValue = (phys - env.Offset) / env.Factor;
            if (env.ValueType == SignalValueType.kSigvalFloat)
                rawValue = (double)(float)rawValue;
            rawOut = rawValue;
            // The range is checked on the physical value the caller passed in, not on the computed
            // raw value.
            return CheckMinMax(phys);
        }
        public virtual unsafe SigvalueResult Phys2RawInt64(double phys, ref long rawOut)
        {
            ISignalValueConversionEnv env = m_SignalEnv;
            // Non-integer signals, and signals wider than 64 bits, are rejected before Module1 is
            // called.
            SigvalueResult accessResult = CheckIntegerRawAccess(64);
            if (accessResult != SigvalueResult.SigvalueOK)
                return accessResult;
            long raw = 0;
            InternalSigvalueResult result = Module1.ConvertPhysicalToRawLong(phys, env.Factor, env.Offset, env.Min, env.Max, env.IsSigned, &raw);
            rawOut = raw;
            return ToSigvalueResult(result);
        }
        // Signed signals give their raw value in two's complement (e.g. -1 as 0xFFFFFFFF).
        public virtual unsafe SigvalueResult Phys2RawUInt32(double phys, ref uint rawOut)
        {
            ISignalValueConversionEnv env = m_SignalEnv;
            SigvalueResult accessResult = CheckIntegerRawAccess(32);
            if (accessResult != SigvalueResult.SigvalueOK)
                return accessResult;
            uint raw = 0;
            InternalSigvalueResult result = Module1.ConvertPhysicalToRawUnsigned(phys, env.Factor, env.Offset, env.Min, env.Max, env.IsSigned, &raw);
            rawOut = raw;
            return ToSigvalueResult(result);
        }
        // Integer signals take the raw value rounded to an integer.
        public virtual unsafe SigvalueResult Raw2PhysDouble(double raw, ref double physOut)
        {
            ISignalValueConversionEnv env = m_SignalEnv;
            if (env.ValueType == SignalValueType.kSigvalInteger)
            {
                // Rounds half away from zero: 2.5 becomes 3 and -2.5 becomes -3.
                double rounded = Math.Round(raw, 0, MidpointRounding.AwayFromZero);
                // Unsigned values are converted via ulong, so values above long.MaxValue keep
                // their bits.
                long rawValue = env.IsSigned ? (long)rounded : unchecked((long)(ulong)rounded);
                // This also applies CheckIntegerRawAccess(64), so integer signals wider than 64
                // bits fail here.
                return Raw2PhysInt64(rawValue, ref physOut);
            }
            double phys = raw * env.Factor + env.Offset;
            // physOut is set before the range check, so a caller that gets a range error still
            // receives the computed value.
            physOut = phys;
            return CheckMinMax(phys);
        }
        public virtual unsafe SigvalueResult Raw2PhysInt64(long raw, ref double physOut)
        {
            ISignalValueConversionEnv env = m_SignalEnv;
            SigvalueResult accessResult = CheckIntegerRawAccess(64);
            if (accessResult != SigvalueResult.SigvalueOK)
                return accessResult;
            double phys = 0.0;
            InternalSigvalueResult result = Module1.ConvertRawToPhysical(raw, env.Factor, env.Offset, env.Min, env.Max, env.IsSigned, &phys);
            // physOut is set whatever the result, including a range error.
            physOut = phys;
            return ToSigvalueResult(result);
        }
        // A raw value given as UInt32 holds the signal's bits: signed signals are sign-extended from their bitcount.
        public virtual SigvalueResult Raw2PhysUInt32(uint raw, ref double physOut)
        {
            SigvalueResult accessResult = CheckIntegerRawAccess(32);
            if (accessResult != SigvalueResult.SigvalueOK)
                return accessResult;
            // For example, an 8-bit signed signal with raw 0xFF is converted as -1.
            return Raw2PhysInt64(ExtendRawValue(raw), ref physOut);
        }
        public virtual SigvalueResult Raw2PhysDoubleWithExtendedCheck(double raw, uint maxPhysBits, ref double physOut)
        {
            SigvalueResult result = Raw2PhysDouble(raw, ref physOut);
            if (result != SigvalueResult.SigvalueOK)
                return result;
            // Runs only after the plain conversion succeeded. A range error is returned without
            // this check.
            return CheckPhysBits(maxPhysBits, ref physOut);
        }
        public virtual SigvalueResult Raw2PhysInt64WithExtendedCheck(long raw, uint maxPhysBits, ref double physOut)
        {
            SigvalueResult result = Raw2PhysInt64(raw, ref physOut);
            if (result != SigvalueResult.SigvalueOK)
                return result;
            return CheckPhysBits(maxPhysBits, ref physOut);
        }
        public virtual SigvalueResult Raw2PhysUInt32WithExtendedCheck(uint raw, uint maxPhysBits, ref double physOut)
        {
            SigvalueResult result = Raw2PhysUInt32(raw, ref physOut);
            if (result != SigvalueResult.SigvalueOK)
                return result;
            return CheckPhysBits(maxPhysBits, ref physOut);
        }
        public virtual SigvalueResult Raw2TextualValueUInt32(uint raw, ref string valueOut)
        {
            SigvalueResult accessResult = CheckIntegerRawAccess(32);
            if (accessResult != SigvalueResult.SigvalueOK)
                return accessResult;
            // For example, a signed 4-bit signal with raw 0xF looks up the text for -1.
            return Raw2TextualValue(ExtendRawValue(raw), ref valueOut);
        }
        public virtual SigvalueResult TextualValue2RawDouble(string textualValue, ref double rawOut)
        {
            long raw = 0;
            // This form has no CheckIntegerRawAccess, so any value type with textual encodings can
            // use it.
            SigvalueResult result = TextualValue2Raw(textualValue, ref raw);
            if (result == SigvalueResult.SigvalueOK)
                rawOut = (double)raw;
            return result;
        }
        public virtual SigvalueResult TextualValue2RawInt64(string textualValue, ref long rawOut)
        {
            SigvalueResult accessResult = CheckIntegerRawAccess(64);
            if (accessResult != SigvalueResult.SigvalueOK)
                return accessResult;
            long raw = 0;
            SigvalueResult result = TextualValue2Raw(textualValue, ref raw);
            if (result == SigvalueResult.SigvalueOK)
                rawOut = raw;
            return result;
        }
        public virtual SigvalueResult TextualValue2RawUInt32(string textualValue, ref uint rawOut)
        {
            SigvalueResult accessResult = CheckIntegerRawAccess(32);
            if (accessResult != SigvalueResult.SigvalueOK)
                return accessResult;
            long raw = 0;
            SigvalueResult result = TextualValue2Raw(textualValue, ref raw);
            // Keeps the low 32 bits, so -1 becomes 0xFFFFFFFF.
            if (result == SigvalueResult.SigvalueOK)
                rawOut = unchecked((uint)raw);
            return result;
        }

        //--- Internal implementation (also used by VSignalRuntimeValue) ----------
        // The Int64 and UInt32 forms carry integer raw values: only integer signals (else SigvalueTypeError) whose
        // bitcount fits the form (else SigvalueLengthError).
        internal SigvalueResult CheckIntegerRawAccess(uint maxBitcount)
        {
            if (m_SignalEnv.ValueType != SignalValueType.kSigvalInteger)
                return SigvalueResult.SigvalueTypeError;
            // For example, a 40-bit integer signal passes the check at 64 but fails it at 32.
            if (m_SignalEnv.Bitcount > maxBitcount)
                return SigvalueResult.SigvalueLengthError;
            return SigvalueResult.SigvalueOK;
        }
        // Text of the textual encoding (value table entry) that covers the raw value. A signal without textual
        // encodings has no textual values (SigvalueTypeError); a raw value that no encoding covers is out of their
        // range (SigvalueRangeError).
        internal SigvalueResult Raw2TextualValue(long raw, ref string valueOut)
        {
            ITextualEncodingAccess textualEncodingAccess = m_SignalEnv.TextualEncodingAccess;
            if (textualEncodingAccess == null)
                return SigvalueResult.SigvalueTypeError;
            string text = null;
            // Every non-OK encoding result is reported as SigvalueRangeError.
            if (textualEncodingAccess.GetTextualValue(raw, ref text) != EncodingResult.EncodingOK)
                return SigvalueResult.SigvalueRangeError;
            valueOut = text;
            return SigvalueResult.SigvalueOK;
        }
        // Raw value of the textual encoding with this text (results as Raw2TextualValue).
        internal SigvalueResult TextualValue2Raw(string textualValue, ref long rawOut)
        {
            ITextualEncodingAccess textualEncodingAccess = m_SignalEnv.TextualEncodingAccess;
            if (textualEncodingAccess == null)
                return SigvalueResult.SigvalueTypeError;
            long raw = 0;
            if (textualEncodingAccess.GetTextualValueIndex(textualValue, ref raw) != EncodingResult.EncodingOK)
                return SigvalueResult.SigvalueRangeError;
            rawOut = raw;
            return SigvalueResult.SigvalueOK;
        }
        // The signal's bits as raw value: masked to the bitcount, sign-extended for signed signals.
        internal long ExtendRawValue(long bits)
        {
            uint bitcount = m_SignalEnv.Bitcount;
            // A shift by 64 would be taken modulo 64 and give a wrong mask, so a bitcount of 64 or
            // more, or of 0, returns the bits unchanged.
            if (bitcount == 0 || bitcount >= 64)
                return bits;
            long mask = (1L << (int)bitcount) - 1L;
            bits &= mask;
            // For example, with bitcount 4 and bits 0xA, the sign bit 0x8 is set, so the result is
            // -6. An unsigned signal would give 10. As a further example, input -1 on an unsigned
            // 4-bit signal gives 15.
            if (m_SignalEnv.IsSigned && (bits & (1L << (int)(bitcount - 1))) != 0)
                bits |= ~mask;
            return bits;
        }

        // The min/max check of Module1.ConvertRawToPhysical / ConvertPhysicalToRaw* for float and double signals,
        // whose raw values are no integers.
        private SigvalueResult CheckMinMax(double phys)
        {
            double min = m_SignalEnv.Min;
            double max = m_SignalEnv.Max;
            // A min and max that are both 0 turn the check off. Otherwise the bounds are
            // inclusive: with min -40 and max 215, 215 passes and 216 gives SigvalueRangeError.
            if ((max == 0.0 && min == 0.0) || (!(phys > max) && !(phys < min)))
                return SigvalueResult.SigvalueOK;
            return SigvalueResult.SigvalueRangeError;
        }
        // Extended check for a caller that keeps the physical value as an integer of maxPhysBits bits: it must lie in
        // that integer's range (signed when negative, else unsigned; Module1.GetPhysicalRangeDouble), else
        // SigvaluePhysValueExceedsMaxBits; a fractional value is rounded and reported as SigvaluePhysValueRounded.
        private SigvalueResult CheckPhysBits(uint maxPhysBits, ref double phys)
        {
            double min = 0.0;
            double max = 0.0;
            // The sign of the value decides whether a signed or unsigned range is used.
            Module1.GetPhysicalRangeDouble(phys < 0.0, (int)maxPhysBits, ref min, ref max);
            // The range is tested on the rounded value. For example, 12.4 becomes 12 and returns
            // SigvaluePhysValueRounded, provided 12 lies in the range.
            double rounded = Math.Round(phys, 0, MidpointRounding.AwayFromZero);
            if (rounded > max || rounded < min)
                return SigvalueResult.SigvaluePhysValueExceedsMaxBits;
            if (rounded != phys)
            {
                phys = rounded;
                return SigvalueResult.SigvaluePhysValueRounded;
            }
            return SigvalueResult.SigvalueOK;
        }
        private static SigvalueResult ToSigvalueResult(InternalSigvalueResult result)
        {
            // Every failure code from Module1 maps to SigvalueRangeError.
            if (result == InternalSigvalueResult.SIGVALUE_OK)
                return SigvalueResult.SigvalueOK;
            return SigvalueResult.SigvalueRangeError;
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
        private DataManagement.IDatabaseEnvironmentNET m_DatabaseEnvironmentNET;
    }
}
