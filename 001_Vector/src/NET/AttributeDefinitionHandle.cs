/*
 * Holds a reference to an attribute definition that is supplied after construction, with a flag
 * telling whether Init has run.
 */
using Vector.COMdbLib;
using InternalStorage;

namespace NET
{
    /*
    ********************************
    AttributeDefinitionHandle class
    ********************************
    */
    internal class AttributeDefinitionHandle : System.IDisposable
    {
        public AttributeDefinitionHandle()
        {
            m_bInitialized = 0;
        }
        /// <summary>
        /// Returns 1 after Init and 0 before; the flag is copied into a local through
        /// Interlocked.Exchange.
        /// </summary>
        public int IsInitialized()
        {
            int ret = 0;
            System.Threading.Interlocked.Exchange(ref ret, m_bInitialized);
            return ret;
        }
        public void Init(IAttributeDefinition refIF)
        {
            m_refIF = refIF;
            // The reference is stored before the flag is raised, so the flag is never 1 while Get
            // would still return the old value.
            System.Threading.Interlocked.Exchange(ref m_bInitialized, 1);
        }
        public IAttributeDefinition Get()
        {
            return m_refIF;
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

        private int m_bInitialized;
        private IAttributeDefinition m_refIF;
    }
}
