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
            get;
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

        public unsafe OriginalFlexRayFrameNameBase()
        {
            m_pOriginalFlexRayFrameName = null;
        }
    }
}
