/*
 * Translates a signal's values to text labels and back through ref outputs with status results,
 * and also exposes the encoding set and the name of a generated value table.
 */
namespace Vector.COMdbLib
{
    using System;

    public interface ITextualEncodingAccess
    {
        ITextualEncodingSet TextualEncodings { get; }
        EncodingResult GetTextualValue(Int64 val, ref String valueOut);
        EncodingResult GetTextualValueIndex(String textualValue, ref Int64 valueOut);
        String GeneratedValueTableName { get; }
    }
}
