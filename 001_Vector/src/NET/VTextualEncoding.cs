/*
 * Wraps a native textual encoding record for managed callers. The bounds are read through the
 * stored pointer on every access, while the text is copied once into a managed string.
 * InitializeDataLink must run before InitializeEnvironment, because the latter dereferences the
 * pointer.
 */
using System;
using System.Runtime.InteropServices;
using Vector.COMdbLib;
using InternalStorage;
using DataManagement;

namespace NET
{
    /*
    ********************************
    VTextualEncoding class
    ********************************
    */
    // A textual encoding (ITextualEncoding) on its TextualEncoding record (factory 11): the text of the raw values
    // LowerBound..UpperBound (a value table entry).
    internal class VTextualEncoding : VCOMdbLibObjectImpl, ITextualEncoding, IDisposable
    {
        /// <summary>
        /// Null until InitializeDataLink runs; LowerBound and UpperBound dereference it without a
        /// check.
        /// </summary>
        private unsafe InternalStorage.Common.TextualEncoding* m_pTextualEncoding;
        private string m_Text;

        public unsafe VTextualEncoding()
        {
            m_pTextualEncoding = null;
        }

        public unsafe virtual long LowerBound
        {
            get { return m_pTextualEncoding->LowerBound; }
        }

        public unsafe virtual long UpperBound
        {
            get { return m_pTextualEncoding->UpperBound; }
        }

        public virtual string Text
        {
            get { return m_Text; }
        }

        public unsafe void InitializeDataLink(InternalStorage.Common.TextualEncoding* dataStruct)
        {
            base.InitializeDataLink((PoolObject*)dataStruct);
            m_pTextualEncoding = dataStruct;
        }

        /// <summary>
        /// Declared new, so the text copy happens only when this is called through a
        /// VTextualEncoding reference; a call through the base type leaves Text null.
        /// </summary>
        public new unsafe void InitializeEnvironment(IBusinessObjectLookupNET* boLookup, IDatabaseEnvironmentNET databaseEnvironmentNET)
        {
            base.InitializeEnvironment(boLookup, databaseEnvironmentNET);
            m_Text = GetStringFromCString(m_pTextualEncoding->Text);
        }

        /// <summary>
        /// Nothing is released here; the record pointer is not freed by this class.
        /// </summary>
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
