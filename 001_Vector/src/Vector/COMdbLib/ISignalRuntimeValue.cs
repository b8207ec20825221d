/*
 * Reads and writes one signal's value inside a frame data buffer owned by the caller. Values can
 * be raw (double, Int64, UInt32 or byte array), physical or textual, and every call reports its
 * outcome as a SigvalueResult.
 */
namespace Vector.COMdbLib
{
    using System;

    public interface ISignalRuntimeValue
    {
        /// <summary>
        /// Gives the data field size this signal's accessors work against. Compare it with the
        /// buffer before reading or writing.
        /// </summary>
        UInt32 RequiredDataFieldSize {get;}	
        SigvalueResult GetPhysValue(Byte[] dataField, ref Double valueOut);
        SigvalueResult GetRawValueDouble(Byte[] dataField, ref Double valueOut);
        SigvalueResult GetRawValueInt64(Byte[] dataField, ref Int64 valueOut);
        SigvalueResult GetRawValueUInt32(Byte[] dataField, ref UInt32 valueOut); 
        /// <summary>
        /// The array is passed by value, not by ref, so the method can only fill the array the
        /// caller allocated; the caller sets its length.
        /// </summary>
        SigvalueResult GetRawValueByteArray(Byte[] dataField, Byte[] byteArrayOut);
        SigvalueResult GetTextualValue(Byte[] dataField, ref String valueOut);
        /// <summary>
        /// Setters return only a status, so any new value must land in the dataField array the
        /// caller passed in.
        /// </summary>
        SigvalueResult SetPhysValue(Byte[] dataField, Double phys);
        SigvalueResult SetRawValueDouble(Byte[] dataField, Double raw);
        SigvalueResult SetRawValueInt64(Byte[] dataField, Int64 raw);
        SigvalueResult SetRawValueUInt32(Byte[] dataField, UInt32 raw); 
        SigvalueResult SetRawValueByteArray(Byte[] dataField, Byte[] byteArray); 
        Boolean CheckSignalModeValue(Byte[] dataField);
        /// <summary>
        /// This variant adds a maxPhysBits limit on top of the plain physical read.
        /// </summary>
        SigvalueResult GetPhysValueWithExtendedCheck(Byte[] dataField, UInt32 maxPhysBits, ref Double valueOut);
        /// <summary>
        /// These paired getters deliver the raw and physical value from one call through two ref
        /// outputs.
        /// </summary>
        SigvalueResult GetRawPhysValuesDouble(Byte[] dataField, ref Double rawValueOut, ref Double physValueOut);
        SigvalueResult GetRawPhysValuesInt64(Byte[] dataField, ref Int64 rawValueOut, ref Double physValueOut);
        SigvalueResult GetRawPhysValuesUInt32(Byte[] dataField, ref UInt32 rawValueOut, ref Double physValueOut);
        SigvalueResult SetTextualValue(Byte[] dataField, String textualValue);
    }
}
