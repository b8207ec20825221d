/*
 * Converts a signal's values between physical, raw and textual forms without touching a data
 * buffer. Each conversion writes through a ref output and returns a SigvalueResult, so check the
 * result before using the output.
 */
namespace Vector.COMdbLib
{
    using System;

    public interface ISignalValueConversion
    {
        /// <summary>
        /// The Phys2Raw variants take the same physical input and differ only in the type of raw
        /// value they produce.
        /// </summary>
        SigvalueResult Phys2RawDouble(Double phys, ref Double rawOut);
        SigvalueResult Phys2RawInt64(Double phys, ref Int64 rawOut);
        SigvalueResult Phys2RawUInt32(Double phys, ref UInt32 rawOut);
        SigvalueResult Raw2PhysDouble(Double raw, ref Double physOut);
        SigvalueResult Raw2PhysInt64(Int64 raw, ref Double physOut);
        SigvalueResult Raw2PhysUInt32(UInt32 raw, ref Double physOut);	
        /// <summary>
        /// The WithExtendedCheck variants take a maxPhysBits limit in addition to the raw input.
        /// </summary>
        SigvalueResult Raw2PhysDoubleWithExtendedCheck(Double raw, UInt32 maxPhysBits, ref Double physOut);
        SigvalueResult Raw2PhysInt64WithExtendedCheck(Int64 raw, UInt32 maxPhysBits, ref Double physOut);
        SigvalueResult Raw2PhysUInt32WithExtendedCheck(UInt32 raw, UInt32 maxPhysBits, ref Double physOut);	
        /// <summary>
        /// Raw-to-text accepts only a UInt32 raw value, while text converts back to any of the
        /// three raw types.
        /// </summary>
        SigvalueResult Raw2TextualValueUInt32(UInt32 raw, ref String valueOut);	
        SigvalueResult TextualValue2RawDouble(String textualValue, ref Double rawOut);
        SigvalueResult TextualValue2RawInt64(String textualValue, ref Int64 rawOut);
        SigvalueResult TextualValue2RawUInt32(String textualValue, ref UInt32 rawOut);
    }
}
