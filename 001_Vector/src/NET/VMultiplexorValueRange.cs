/*
 * Puts one inclusive range of multiplexor values over its native record. The bounds are read from
 * the record on each access. The sub-frame name is copied once into a managed string during
 * InitializeEnvironment, which therefore needs InitializeDataLink to have run first.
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
    VMultiplexorValueRange class
    ********************************
    */
    // The multiplexor values LowerBound..UpperBound that select a multiplexed signal (IMultiplexorValueRange) on its
    // MultiplexorValueRange record (factory 12).
    internal class VMultiplexorValueRange : VCOMdbLibObjectImpl, IMultiplexorValueRange, IDisposable
    {
        private unsafe MultiplexorValueRange* m_pMultiplexorValueRange;
        private string m_SubFrameName;

        public unsafe VMultiplexorValueRange()
        {
            m_pMultiplexorValueRange = null;
        }

        /// <summary>
        /// Inclusive lower bound. For example, a range 2..4 selects the values 2, 3 and 4.
        /// </summary>
        public unsafe virtual uint LowerBound
        {
            get { return m_pMultiplexorValueRange->LowerBound; }
        }

        public unsafe virtual uint UpperBound
        {
            get { return m_pMultiplexorValueRange->UpperBound; }
        }

        public virtual string SubFrameName
        {
            get { return m_SubFrameName; }
        }

        public unsafe void InitializeDataLink(MultiplexorValueRange* dataStruct)
        {
            base.InitializeDataLink((PoolObject*)dataStruct);
            m_pMultiplexorValueRange = dataStruct;
        }

        public new unsafe void InitializeEnvironment(IBusinessObjectLookupNET* boLookup, IDatabaseEnvironmentNET databaseEnvironmentNET)
        {
            base.InitializeEnvironment(boLookup, databaseEnvironmentNET);
            // Dereferences the record, so it fails if the data link is still null.
            m_SubFrameName = GetStringFromCString(m_pMultiplexorValueRange->SubFrameName);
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
