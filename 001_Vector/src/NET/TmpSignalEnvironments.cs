using Vector.COMdbLib;

namespace NET
{
    // What VSignalValueConversion reads of a signal: its coding and its physical conversion.
    // The standalone conversions use TmpSignalValueConversionEnv; a signal object supplies the same from its record.
    internal interface ISignalValueConversionEnv
    {
        uint Bitcount { get; }
        SignalValueType ValueType { get; }
        bool IsSigned { get; }
        double Min { get; }
        double Max { get; }
        double Factor { get; }
        double Offset { get; }
        // The textual encodings (value table) for the textual conversions; null: the signal has none.
        ITextualEncodingAccess TextualEncodingAccess { get; }
    }

    // What VSignalRuntimeValue reads of a signal mapping: where the signal lies in the data field.
    internal interface ISignalRuntimeValueEnv
    {
        uint Startbit { get; }
        bool IsMotorola { get; }
    }

    /*
    ********************************
    TmpSignalValueConversionEnv class
    ********************************
    */
    // The parameters of IDBManager.CreateSignalValueConversion.
    internal class TmpSignalValueConversionEnv : ISignalValueConversionEnv
    {
        public TmpSignalValueConversionEnv(uint bitcount, SignalValueType signalValueType, bool isSigned, double min, double max, double factor, double offset)
        {
            m_Bitcount = bitcount;
            m_ValueType = signalValueType;
            m_bIsSigned = isSigned;
            m_Min = min;
            m_Max = max;
            m_Factor = factor;
            m_Offset = offset;
        }
        public virtual uint Bitcount
        {
            get{return m_Bitcount;}
        }
        public virtual SignalValueType ValueType
        {
            get{return m_ValueType;}
        }
        public virtual bool IsSigned
        {
            get{return m_bIsSigned;}
        }
        public virtual double Min
        {
            get{return m_Min;}
        }
        public virtual double Max
        {
            get{return m_Max;}
        }
        public virtual double Factor
        {
            get{return m_Factor;}
        }
        public virtual double Offset
        {
            get{return m_Offset;}
        }
        public virtual ITextualEncodingAccess TextualEncodingAccess
        {
            get{return null;}
        }

        private uint m_Bitcount;
        private SignalValueType m_ValueType;
        private bool m_bIsSigned;
        private double m_Min;
        private double m_Max;
        private double m_Factor;
        private double m_Offset;
    }

    /*
    ********************************
    TmpSignalRuntimeValueEnv class
    ********************************
    */
    // The parameters of IDBManager.CreateSignalRuntimeValue: signal and mapping in one.
    internal class TmpSignalRuntimeValueEnv : TmpSignalValueConversionEnv, ISignalRuntimeValueEnv
    {
        public TmpSignalRuntimeValueEnv(uint bitcount, SignalValueType signalValueType, bool isSigned, double min, double max, double factor, double offset, uint startbit, bool bIsMotorola)
            : base(bitcount, signalValueType, isSigned, min, max, factor, offset)
        {
            m_Startbit = startbit;
            m_bIsMotorola = bIsMotorola;
        }
        public virtual uint Startbit
        {
            get{return m_Startbit;}
        }
        public virtual bool IsMotorola
        {
            get{return m_bIsMotorola;}
        }

        private uint m_Startbit;
        private bool m_bIsMotorola;
    }
}

// The native (COM side) twins, only held as a pair {conversion object, its environment} (Module1.PairSignalConversion,
// PairSignalRuntime); distinct from the managed NET classes of the same names.
[System.Runtime.CompilerServices.NativeCppClass]
internal struct VSignalValueConversion
{
}
[System.Runtime.CompilerServices.NativeCppClass]
internal struct TmpSignalValueConversionEnv
{
}
[System.Runtime.CompilerServices.NativeCppClass]
internal struct VSignalRuntimeValue
{
}
[System.Runtime.CompilerServices.NativeCppClass]
internal struct TmpSignalRuntimeValueEnv
{
}
