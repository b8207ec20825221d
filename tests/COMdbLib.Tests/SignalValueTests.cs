/*
 * Checks value conversion and data-field access for signals the manager builds from a bit length,
 * value type, sign, physical range, factor and offset, plus a start bit and byte order for runtime
 * values. Conversions map between raw and physical values (physical = raw × factor + offset) and
 * report problems as result codes rather than exceptions. Runtime values also read and write those
 * values inside a byte array laid out in the DBC bit numbering. Each test creates its own manager
 * and deletes it at the end.
 */
using System;
using Vector.COMdbLib;
using Xunit;

namespace COMdbLib.Tests
{
    public class SignalValueTests
    {
        /// <summary>
        /// Formats bytes as upper-case hex pairs joined by dashes, e.g. 00-2A-F0-00.
        /// </summary>
        private static string Hex(byte[] data)
        {
            return BitConverter.ToString(data);
        }

        // 12 bits unsigned, factor 0.5, offset -20, range -20 .. 2000.
        [Fact]
        public void ConversionRoundTripsAndRejectsOutOfRangeValues()
        {
            IDBManager manager = COMdbLibModule.CreateDBManager();
            ISignalValueConversion conversion = manager.CreateSignalValueConversion(12, SignalValueType.kSigvalInteger, false, -20.0, 2000.0, 0.5, -20.0);
            long raw = 0;
            double rawDouble = 0.0, phys = 0.0;
            // Physical 1000.2 gives (1000.2 + 20) / 0.5 = 2040.4, rounded to raw 2040; back again,
            // 2040 × 0.5 − 20 = 1000.
            Assert.Equal(SigvalueResult.SigvalueOK, conversion.Phys2RawInt64(1000.2, ref raw));
            Assert.Equal(2040L, raw);
            Assert.Equal(SigvalueResult.SigvalueOK, conversion.Phys2RawDouble(1000.0, ref rawDouble));
            Assert.Equal(2040.0, rawDouble);
            Assert.Equal(SigvalueResult.SigvalueOK, conversion.Raw2PhysUInt32(2040, ref phys));
            Assert.Equal(1000.0, phys);
            // 3000 lies above the maximum 2000, and raw 4095 maps to 2027.5, also above it, so
            // both directions report a range error.
            Assert.Equal(SigvalueResult.SigvalueRangeError, conversion.Phys2RawInt64(3000.0, ref raw));
            Assert.Equal(SigvalueResult.SigvalueRangeError, conversion.Raw2PhysInt64(4095, ref phys));
            manager.Delete();
        }

        [Fact]
        public void ConversionExtendedCheckSignedRawAndResultCodes()
        {
            IDBManager manager = COMdbLibModule.CreateDBManager();
            ISignalValueConversion unsigned12 = manager.CreateSignalValueConversion(12, SignalValueType.kSigvalInteger, false, 0.0, 0.0, 0.5, -20.0);
            double phys = 0.0;
            // Extended check: the physical value kept as integer of maxPhysBits bits.
            Assert.Equal(SigvalueResult.SigvaluePhysValueRounded, unsigned12.Raw2PhysInt64WithExtendedCheck(41, 8, ref phys));
            Assert.Equal(1.0, phys);
            Assert.Equal(SigvalueResult.SigvalueOK, unsigned12.Raw2PhysUInt32WithExtendedCheck(0, 8, ref phys));
            Assert.Equal(-20.0, phys);
            Assert.Equal(SigvalueResult.SigvaluePhysValueExceedsMaxBits, unsigned12.Raw2PhysDoubleWithExtendedCheck(2040.0, 8, ref phys));
            // Without textual encodings there are no textual values.
            string text = null;
            long raw = 0;
            Assert.Equal(SigvalueResult.SigvalueTypeError, unsigned12.Raw2TextualValueUInt32(1, ref text));
            Assert.Equal(SigvalueResult.SigvalueTypeError, unsigned12.TextualValue2RawInt64("On", ref raw));

            // Signed: a UInt32 raw value holds the signal's bits (sign-extended from bit 11).
            ISignalValueConversion signed12 = manager.CreateSignalValueConversion(12, SignalValueType.kSigvalInteger, true, 0.0, 0.0, 1.0, 0.0);
            uint rawUInt32 = 0;
            // Raw 0xFFF is −1 in 12-bit two's complement; in the other direction, −2 comes back
            // sign-extended over all 32 bits as 0xFFFFFFFE.
            Assert.Equal(SigvalueResult.SigvalueOK, signed12.Raw2PhysUInt32(0xFFF, ref phys));
            Assert.Equal(-1.0, phys);
            Assert.Equal(SigvalueResult.SigvalueOK, signed12.Phys2RawUInt32(-2.0, ref rawUInt32));
            Assert.Equal(0xFFFFFFFEu, rawUInt32);

            // Integer raw forms: float signals have none, UInt32 ones hold at most 32 bits.
            ISignalValueConversion float32 = manager.CreateSignalValueConversion(32, SignalValueType.kSigvalFloat, false, 0.0, 0.0, 1.0, 0.0);
            Assert.Equal(SigvalueResult.SigvalueTypeError, float32.Phys2RawInt64(1.5, ref raw));
            double rawDouble = 0.0;
            Assert.Equal(SigvalueResult.SigvalueOK, float32.Phys2RawDouble(0.1, ref rawDouble));
            // The raw value of a float signal is the physical value in single precision, so 0.1
            // returns as 0.1f widened to double.
            Assert.Equal((double)0.1f, rawDouble);
            ISignalValueConversion unsigned40 = manager.CreateSignalValueConversion(40, SignalValueType.kSigvalInteger, false, 0.0, 0.0, 1.0, 0.0);
            // A 40-bit signal cannot be given as a UInt32.
            Assert.Equal(SigvalueResult.SigvalueLengthError, unsigned40.Phys2RawUInt32(1.0, ref rawUInt32));
            manager.Delete();
        }

        // Raw 0xABC, 12 bits, in the DBC bit numbering (Motorola start bit = MSB, Intel start bit = LSB).
        [Theory]
        [InlineData(true, 7u, 2u, "AB-C0-00-00")]
        [InlineData(true, 13u, 3u, "00-2A-F0-00")]
        [InlineData(false, 4u, 2u, "C0-AB-00-00")]
        [InlineData(false, 13u, 4u, "00-80-57-01")]
        public void RuntimeValueLaysOutIntelAndMotorolaBits(bool isMotorola, uint startbit, uint requiredSize, string expected)
        {
            IDBManager manager = COMdbLibModule.CreateDBManager();
            ISignalRuntimeValue value = manager.CreateSignalRuntimeValue(12, SignalValueType.kSigvalInteger, false, 0.0, 0.0, 0.5, -20.0, startbit, isMotorola);
            // The size counts bytes up to the one holding the last bit: Motorola start 7 ends in
            // byte 1, Motorola start 13 in byte 2, Intel start 4 in byte 1, and Intel start 13
            // reaches bit 24 in byte 3.
            Assert.Equal(requiredSize, value.RequiredDataFieldSize);
            byte[] data = new byte[4];
            Assert.Equal(SigvalueResult.SigvalueOK, value.SetRawValueUInt32(data, 0xABC));
            // Motorola start 13 puts the top six bits 101010 into bits 5–0 of byte 1 (0x2A) and
            // the low six bits 111100 into bits 7–2 of byte 2 (0xF0). Intel start 13 puts the low
            // three bits 100 into bits 7–5 of byte 1 (0x80), the next eight into byte 2 (0x57) and
            // the top bit into byte 3 (0x01).
            Assert.Equal(expected, Hex(data));
            uint raw = 0;
            double phys = 0.0;
            Assert.Equal(SigvalueResult.SigvalueOK, value.GetRawPhysValuesUInt32(data, ref raw, ref phys));
            Assert.Equal(0xABCu, raw);
            // 0xABC is 2748, and 2748 × 0.5 − 20 = 1354.
            Assert.Equal(1354.0, phys);
            // Writing clears exactly the signal's bits (those of raw 0xFFF) and keeps its neighbours.
            byte[] signalBits = new byte[4];
            value.SetRawValueUInt32(signalBits, 0xFFF);
            byte[] ones = new byte[] { 0xFF, 0xFF, 0xFF, 0xFF };
            // Physical −20 is raw 0, so every signal bit is cleared while all other bits keep
            // their 1s.
            Assert.Equal(SigvalueResult.SigvalueOK, value.SetPhysValue(ones, -20.0));
            for (int i = 0; i < 4; i++)
                Assert.Equal((byte)~signalBits[i], ones[i]);
            manager.Delete();
        }

        [Fact]
        public void RuntimeValueSignedFloatDoubleAndByteArrays()
        {
            IDBManager manager = COMdbLibModule.CreateDBManager();
            byte[] data = new byte[8];
            ISignalRuntimeValue signed12 = manager.CreateSignalRuntimeValue(12, SignalValueType.kSigvalInteger, true, 0.0, 0.0, 0.5, 0.0, 13, true);
            // Physical −1 with factor 0.5 is raw −2, stored as the 12 bits 0xFFE: 111111 in byte 1
            // (0x3F) and 111110 in bits 7–2 of byte 2 (0xF8).
            Assert.Equal(SigvalueResult.SigvalueOK, signed12.SetPhysValue(data, -1.0));
            Assert.Equal("00-3F-F8-00-00-00-00-00", Hex(data));
            long raw = 0;
            uint bits = 0;
            double phys = 0.0;
            Assert.Equal(SigvalueResult.SigvalueOK, signed12.GetRawPhysValuesInt64(data, ref raw, ref phys));
            Assert.Equal(-2L, raw);
            Assert.Equal(-1.0, phys);
            // The Int64 read sign-extends to −2, while the UInt32 read returns just the 12 field
            // bits.
            Assert.Equal(SigvalueResult.SigvalueOK, signed12.GetRawValueUInt32(data, ref bits));
            Assert.Equal(0xFFEu, bits);

            ISignalRuntimeValue floatIntel = manager.CreateSignalRuntimeValue(32, SignalValueType.kSigvalFloat, false, 0.0, 0.0, 1.0, 0.0, 0, false);
            ISignalRuntimeValue floatMotorola = manager.CreateSignalRuntimeValue(32, SignalValueType.kSigvalFloat, false, 0.0, 0.0, 1.0, 0.0, 7, true);
            data = new byte[8];
            // 1.5 as an IEEE single is 0x3FC00000; Intel order writes it from the lowest byte up,
            // Motorola from the highest.
            Assert.Equal(SigvalueResult.SigvalueOK, floatIntel.SetPhysValue(data, 1.5));
            Assert.Equal("00-00-C0-3F-00-00-00-00", Hex(data));
            data = new byte[8];
            Assert.Equal(SigvalueResult.SigvalueOK, floatMotorola.SetPhysValue(data, 1.5));
            Assert.Equal("3F-C0-00-00-00-00-00-00", Hex(data));
            Assert.Equal(SigvalueResult.SigvalueOK, floatMotorola.GetPhysValue(data, ref phys));
            Assert.Equal(1.5, phys);

            ISignalRuntimeValue doubleMotorola = manager.CreateSignalRuntimeValue(64, SignalValueType.kSigvalDouble, false, 0.0, 0.0, 2.0, 1.0, 7, true);
            data = new byte[8];
            // Physical 4 with factor 2 and offset 1 is raw (4 − 1) / 2 = 1.5, written as the IEEE
            // double 0x3FF8000000000000 in Motorola order.
            Assert.Equal(SigvalueResult.SigvalueOK, doubleMotorola.SetPhysValue(data, 4.0));
            Assert.Equal("3F-F8-00-00-00-00-00-00", Hex(data));
            double rawDouble = 0.0;
            Assert.Equal(SigvalueResult.SigvalueOK, doubleMotorola.GetRawPhysValuesDouble(data, ref rawDouble, ref phys));
            Assert.Equal(1.5, rawDouble);
            Assert.Equal(4.0, phys);

            // Byte arrays in the signal's byte order: a byte-aligned signal gives its bytes in data field order.
            byte[] bytes = new byte[2];
            ISignalRuntimeValue motorola16 = manager.CreateSignalRuntimeValue(16, SignalValueType.kSigvalInteger, false, 0.0, 0.0, 1.0, 0.0, 15, true);
            ISignalRuntimeValue intel16 = manager.CreateSignalRuntimeValue(16, SignalValueType.kSigvalInteger, false, 0.0, 0.0, 1.0, 0.0, 8, false);
            data = new byte[4];
            // Motorola start 15 begins at the top bit of byte 1, so the array lands in bytes 1 and
            // 2 unchanged and reads back as 0x1234.
            Assert.Equal(SigvalueResult.SigvalueOK, motorola16.SetRawValueByteArray(data, new byte[] { 0x12, 0x34 }));
            Assert.Equal("00-12-34-00", Hex(data));
            Assert.Equal(SigvalueResult.SigvalueOK, motorola16.GetRawValueUInt32(data, ref bits));
            Assert.Equal(0x1234u, bits);
            // Intel start 8 covers the same bytes and the array is still written in field order,
            // but the Intel raw value takes byte 1 as its low byte, giving 0x7856.
            Assert.Equal(SigvalueResult.SigvalueOK, intel16.SetRawValueByteArray(data, new byte[] { 0x56, 0x78 }));
            Assert.Equal("00-56-78-00", Hex(data));
            Assert.Equal(SigvalueResult.SigvalueOK, intel16.GetRawValueUInt32(data, ref bits));
            Assert.Equal(0x7856u, bits);
            Assert.Equal(SigvalueResult.SigvalueOK, intel16.GetRawValueByteArray(data, bytes));
            Assert.Equal("56-78", Hex(bytes));
            manager.Delete();
        }

        [Fact]
        public void RuntimeValueReportsShortFieldsAndWrongAccesses()
        {
            IDBManager manager = COMdbLibModule.CreateDBManager();
            ISignalRuntimeValue value = manager.CreateSignalRuntimeValue(12, SignalValueType.kSigvalInteger, false, -20.0, 2027.5, 0.5, -20.0, 7, true);
            byte[] shortField = new byte[1];
            double phys = 0.0;
            // Motorola start 7 with 12 bits needs two bytes, so a one-byte field fails for both
            // reading and writing.
            Assert.Equal(SigvalueResult.SigvalueDataFieldTooSmall, value.GetPhysValue(shortField, ref phys));
            Assert.Equal(SigvalueResult.SigvalueDataFieldTooSmall, value.SetPhysValue(shortField, 0.0));
            byte[] data = new byte[2];
            // The range check fails before anything is written, so the field stays zero.
            Assert.Equal(SigvalueResult.SigvalueRangeError, value.SetPhysValue(data, 3000.0));
            Assert.Equal("00-00", Hex(data));
            // A one-byte target is too short for 12 bits.
            Assert.Equal(SigvalueResult.SigvalueLengthError, value.GetRawValueByteArray(data, new byte[1]));
            string text = null;
            Assert.Equal(SigvalueResult.SigvalueTypeError, value.GetTextualValue(data, ref text));

            ISignalRuntimeValue float16 = manager.CreateSignalRuntimeValue(16, SignalValueType.kSigvalFloat, false, 0.0, 0.0, 1.0, 0.0, 0, false);
            // A 16-bit float signal gives a length error, a 32-bit float has no Int64 raw form,
            // and a 40-bit integer does not fit a UInt32.
            Assert.Equal(SigvalueResult.SigvalueLengthError, float16.GetPhysValue(data, ref phys));
            ISignalRuntimeValue float32 = manager.CreateSignalRuntimeValue(32, SignalValueType.kSigvalFloat, false, 0.0, 0.0, 1.0, 0.0, 0, false);
            long raw = 0;
            Assert.Equal(SigvalueResult.SigvalueTypeError, float32.GetRawValueInt64(new byte[4], ref raw));
            ISignalRuntimeValue unsigned40 = manager.CreateSignalRuntimeValue(40, SignalValueType.kSigvalInteger, false, 0.0, 0.0, 1.0, 0.0, 0, false);
            uint bits = 0;
            Assert.Equal(SigvalueResult.SigvalueLengthError, unsigned40.GetRawValueUInt32(new byte[5], ref bits));
            manager.Delete();
        }
    }
}
