namespace NET
{
    internal class FlexRayClusterHandle : System.IDisposable
    {
        private int m_bInitialized;

        private Vector.COMdbLib.IFlexRayCluster m_refIF;

        public FlexRayClusterHandle()
        {
            m_bInitialized = 0;
        }

        public void Init(Vector.COMdbLib.IFlexRayCluster refIF)
        {
            ReferenceHolder.Init(ref m_refIF, ref m_bInitialized, refIF);
        }

        public Vector.COMdbLib.IFlexRayCluster Get()
        {
            return m_refIF;
        }

        public int IsInitialized()
        {
            int initialized = default;
            System.Threading.Interlocked.Exchange(ref initialized, m_bInitialized);
            return initialized;
        }

        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
    }
}
