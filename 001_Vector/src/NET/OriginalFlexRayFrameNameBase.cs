/*
 * Exposes one original-frame-name record from unmanaged storage. Cycle, repetition and cycle
 * offset are read through the pointer on each call, while the name is converted to a managed
 * string only once. InitializeDataLink has to come before InitializeEnvironment, because the
 * latter dereferences the pointer the former sets.
 */
using Vector.COMdbLib;
using InternalStorage.FlexRay;

namespace NET
{
    class OriginalFlexRayFrameNameBase
        : VCOMdbLibObjectImpl
    {
        unsafe private OriginalFlexRayFrameName* m_pOriginalFlexRayFrameName;
        private string m_OriginalFrameName;

        public virtual int Cycle
        {
            get { unsafe { return m_pOriginalFlexRayFrameName->Cycle; } }
        }

        public virtual string OriginalFrameName
        {
            get { return m_OriginalFrameName; }
        }

        public virtual int Repetition
        {
            get { unsafe { return m_pOriginalFlexRayFrameName->Repetition; } }
        }

        public virtual int CycleOffset
        {
            get { unsafe { return m_pOriginalFlexRayFrameName->CycleOffset; } }
        }

        public unsafe void InitializeDataLink(OriginalFlexRayFrameName* dataStruct)
        {
            base.InitializeDataLink((InternalStorage.PoolObject*)dataStruct);
            m_pOriginalFlexRayFrameName = dataStruct;
        }

        public new unsafe void InitializeEnvironment(DataManagement.IBusinessObjectLookupNET* boLookup, DataManagement.IDatabaseEnvironmentNET databaseEnvironmentNET)
        {
            base.InitializeEnvironment(boLookup, databaseEnvironmentNET);
            // Until this runs, OriginalFrameName returns null.
            m_OriginalFrameName = GetStringFromCString(m_pOriginalFlexRayFrameName->OriginalFrameName);
        }

        public unsafe OriginalFlexRayFrameNameBase()
        {
            m_pOriginalFlexRayFrameName = null;
        }
    }
}
