/*
 * Wraps a set of linear encodings and answers which one covers a raw or physical value. All four
 * look-ups share one scan that takes a coverage test and a strict flag. The raw test compares
 * against the bounds directly. The physical test first converts both bounds, so it also works when
 * the factor is negative.
 */
using System;
using System.Runtime.InteropServices;
using Vector.COMdbLib;

namespace NET
{
    /*
    ********************************
    VLinearEncodingAccess class
    ********************************
    */
    // The linear encodings of a signal (ILinearEncodingAccess) and the look-ups of the encoding that covers a raw value
    // (LowerBound..UpperBound) or a physical value (the raw range converted). The first encoding that covers the value is
    // found; the strict look-ups throw a COMException if several cover it.
    internal class VLinearEncodingAccess : ILinearEncodingAccess, IDisposable
    {
        private ILinearEncodingSet m_LinearEncodingSet;

        public VLinearEncodingAccess(ILinearEncodingSet linearEncodingSet)
        {
            m_LinearEncodingSet = linearEncodingSet;
        }

        public virtual ILinearEncodingSet LinearEncodings
        {
            get { return m_LinearEncodingSet; }
        }

        public virtual ILinearEncoding GetLinearEncodingForRawValue(long val)
        {
            return FindLinearEncoding(encoding => CoversRawValue(encoding, val), false);
        }

        public virtual ILinearEncoding GetLinearEncodingForPhysValue(double val)
        {
            return FindLinearEncoding(encoding => CoversPhysValue(encoding, val), false);
        }

        public virtual ILinearEncoding GetLinearEncodingForRawValueStrict(long val)
        {
            return FindLinearEncoding(encoding => CoversRawValue(encoding, val), true);
        }

        public virtual ILinearEncoding GetLinearEncodingForPhysValueStrict(double val)
        {
            return FindLinearEncoding(encoding => CoversPhysValue(encoding, val), true);
        }

        private ILinearEncoding FindLinearEncoding(Func<ILinearEncoding, bool> covers, bool strict)
        {
            // Remembers the first match in strict mode, so a second match can be detected.
            ILinearEncoding found = null;
            foreach (ILinearEncoding encoding in m_LinearEncodingSet)
            {
                if (!covers(encoding))
                    continue;
                // In non-strict mode the first match in set order wins, even if later encodings
                // also cover the value.
                if (!strict)
                    return encoding;
                // A second match in strict mode throws instead of choosing one.
                if (found != null)
                    throw new COMException("Several linear encodings cover the value.");
                found = encoding;
            }
            // Gives null when no encoding covers the value, in either mode.
            return found;
        }

        private static bool CoversRawValue(ILinearEncoding encoding, long val)
        {
            return val >= encoding.LowerBound && val <= encoding.UpperBound;
        }

        private static bool CoversPhysValue(ILinearEncoding encoding, double val)
        {
            // For example, bounds 0..100 with Factor -0.5 and Offset 10 give lower = 10 and upper
            // = -40.
            double lower = encoding.LowerBound * encoding.Factor + encoding.Offset;
            double upper = encoding.UpperBound * encoding.Factor + encoding.Offset;
            // Min and Max reorder the converted bounds that a negative factor swaps. In the
            // example, the range becomes -40..10, so 0 is covered; both ends are inclusive.
            return val >= Math.Min(lower, upper) && val <= Math.Max(lower, upper);
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
