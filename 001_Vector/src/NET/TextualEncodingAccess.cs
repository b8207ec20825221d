/*
 * Translates between the numbers and texts of an enum attribute by linear scans over a textual
 * encoding set, in the set's enumeration order. A null set makes both lookups report
 * EncodingNotFound. VTextualEncodingAccess builds the set from a pool record's list and links it
 * in one step.
 */
using Vector.COMdbLib;
using System.Collections.Generic;

namespace NET
{
    /*
    ********************************
    TextualEncodingAccessBase class
    ********************************
    */
    internal class TextualEncodingAccessBase : ITextualEncodingAccess
    {
        public virtual ITextualEncodingSet TextualEncodings
        {
            get{return m_TextualEncodingSet;}
        }
        /// <summary>
        /// Returns the Text of the first encoding whose LowerBound..UpperBound, both ends
        /// inclusive, contains val. Example: with encodings 0..1 and 2..5, the value 4 maps to the
        /// second. valueOut is left untouched when nothing matches.
        /// </summary>
        public virtual EncodingResult GetTextualValue(long val, ref string valueOut)
        {
            ITextualEncodingSet   encSet = m_TextualEncodingSet;
            if (encSet == null)
            {
                return (EncodingResult.EncodingNotFound);
            }


            using (System.Collections.Generic.IEnumerator<ITextualEncoding> enumerator = encSet.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    ITextualEncoding  enc = enumerator.Current;
                    long      end = enc.UpperBound;
                    long      start = enc.LowerBound;
                    if (((end == start) && (end == val)) || ((val >= start) && (val <= end)))
                    {
                        valueOut = enc.Text;
                        return (EncodingResult.EncodingOK);
                    }
                }
            }
            return (EncodingResult.EncodingNotFound);
        }
        /// <summary>
        /// Finds the first encoding whose Text equals textualValue by ordinal, case-sensitive
        /// comparison and returns its UpperBound rather than its LowerBound. Example: the text of
        /// an encoding 2..5 gives 5. Encodings with an empty Text are skipped, so an empty
        /// textualValue is never found; valueOut is left untouched on failure.
        /// </summary>
        public virtual EncodingResult GetTextualValueIndex(string textualValue, ref long valueOut)
        {
            ITextualEncodingSet   encSet = m_TextualEncodingSet;
            if (encSet == null)
            {
                return (EncodingResult.EncodingNotFound);
            }


            using (System.Collections.Generic.IEnumerator<ITextualEncoding> enumerator = encSet.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    ITextualEncoding  enc = enumerator.Current;
                    string text = enc.Text;
                    if ((text.Length > 0) && (textualValue == text))
                    {
                        valueOut = enc.UpperBound;
                        return (EncodingResult.EncodingOK);
                    }
                }
            }
            return (EncodingResult.EncodingNotFound);
        }
        public virtual string GeneratedValueTableName
        {
            get{return m_GeneratedValueTableName;}
        }
        public TextualEncodingAccessBase()
        {
        }
        /// <summary>
        /// databaseEnvironmentNET is dereferenced here, so it must not be null; the table name is
        /// taken once from its GetEmptyString.
        /// </summary>
        public void InitializeDataLink(ITextualEncodingSet textualEncodingSet, DataManagement.IDatabaseEnvironmentNET databaseEnvironmentNET)
        {
            m_TextualEncodingSet = textualEncodingSet;
            m_DatabaseEnvironmentNET = databaseEnvironmentNET;
            m_GeneratedValueTableName = databaseEnvironmentNET.GetEmptyString();
        }


        private ITextualEncodingSet m_TextualEncodingSet;
        private DataManagement.IDatabaseEnvironmentNET m_DatabaseEnvironmentNET;

        private string m_GeneratedValueTableName;
    }

    /*
    ********************************
    VTextualEncodingAccess class
    ********************************
    */
    internal class VTextualEncodingAccess : TextualEncodingAccessBase, System.IDisposable
    {
        // The access to the textual encodings of a record's PoolObjectRepList.
        internal static unsafe VTextualEncodingAccess CreateFromPoolObjectRepList(DataManagement.IBusinessObjectLookupNET* boLookup, InternalStorage.PoolObject* record, InternalStorage.PoolObjectRepList* list, DataManagement.IDatabaseEnvironmentNET databaseEnvironmentNET)
        {
            // The set is filled before it is linked, so the returned access is ready to use.
            VTextualEncodingSet textualEncodingSet = new VTextualEncodingSet();
            textualEncodingSet.InitializeFromPoolObjectRepList(boLookup, record, list);
            VTextualEncodingAccess textualEncodingAccess = new VTextualEncodingAccess();
            textualEncodingAccess.InitializeDataLink(textualEncodingSet, databaseEnvironmentNET);
            return textualEncodingAccess;
        }
        /* protected: */
        protected virtual void Dispose(bool fullDispose)
        {
        }
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
    }
}
