/*
 * Puts a linear encoding over its native record. InitializeDataLink must come first: the four
 * numeric properties dereference the stored pointer on every read, and InitializeEnvironment reads
 * the record's C string to copy the unit once into a managed string. Until then the pointer is
 * null. Dispose has nothing to release.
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
    VLinearEncoding class
    ********************************
    */
    // A linear encoding (ILinearEncoding) on its LinearEncoding record (factory 10): phys = raw * Factor + Offset for the
    // raw values LowerBound..UpperBound.
    internal class VLinearEncoding : VCOMdbLibObjectImpl, ILinearEncoding, IDisposable
    {
        private unsafe InternalStorage.Common.LinearEncoding* m_pLinearEncoding;
        private string m_Unit;

        public unsafe VLinearEncoding()
        {
            m_pLinearEncoding = null;
        }

        public unsafe virtual long LowerBound
        {
            // Read straight from the record on each call, so no value is cached here.
            get { return m_pLinearEncoding->LowerBound; }
        }

        public unsafe virtual long UpperBound
        {
            get { return m_pLinearEncoding->UpperBound; }
        }

        public unsafe virtual double Factor
        {
            get { return m_pLinearEncoding->Factor; }
        }

        public unsafe virtual double Offset
        {
            get { return m_pLinearEncoding->Offset; }
        }

        public virtual string Unit
        {
            get { return m_Unit; }
        }

        public unsafe void InitializeDataLink(InternalStorage.Common.LinearEncoding* dataStruct)
        {
            base.InitializeDataLink((PoolObject*)dataStruct);
            m_pLinearEncoding = dataStruct;
        }

        /// <summary>
        /// This method hides the base method rather than overriding it, so a call through a
        /// base-typed reference skips it and leaves Unit null.
        /// </summary>
        public new unsafe void InitializeEnvironment(IBusinessObjectLookupNET* boLookup, IDatabaseEnvironmentNET databaseEnvironmentNET)
        {
            base.InitializeEnvironment(boLookup, databaseEnvironmentNET);
            // Dereferences the record, so it needs InitializeDataLink to have run first.
            m_Unit = GetStringFromCString(m_pLinearEncoding->Unit);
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
