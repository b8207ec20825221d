/*
 * An encoding entry that adds a text label.
 */
namespace Vector.COMdbLib
{
    using System;

    public interface ITextualEncoding : IEncoding
    {
        String Text { get; }	
    }
}
