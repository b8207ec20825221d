namespace Vector.COMdbLib
{
    using System;

    /// <summary>
    /// Definition of a signal apart from its placement. It covers name, bit width, value type, sign
    /// and range, encodings, sending and receiving nodes, attributes, value conversion and special
    /// values for each format. Start bit and byte order live on IMappedSignal, not here.
    /// </summary>
    public interface ISignal : ICOMdbLibObject
    {
          String Name { get; }
          String LongName { get; }
          String Comment { get; }
          IDBNetwork DBNetwork { get; }
          UInt32 Bitcount { get; }
          SignalValueType ValueType { get; }
          Boolean IsSigned { get; }
          double Min { get; }
          double Max { get; }
          ITextualEncodingAccess TextualEncodingAccess { get; }
          ILinearEncodingAccess LinearEncodingAccess { get; }
          INodeSet RxNodes { get; }
          INodeSet TxNodes { get; }
          IAttributeAccess Attributes { get; }
          ISignalValueConversion SignalValueConversion { get; }
          IXMLSignalSpecialValues XMLSignalSpecialValues { get; }
          ILDFSignalSpecialValues LDFSignalSpecialValues { get; }
          Boolean HasTextualEncodings { get; }
          Boolean HasLinearEncodings { get; }
          /// <summary>
          /// The three heuristic accessors are methods rather than properties. They return a
          /// factor, an offset and a unit for this signal.
          /// </summary>
          double GetHeuristicalFactor();
          double GetHeuristicalOffset();
          String GetHeuristicalUnit();
    }
}
