using DataManagement;

namespace NET
{
    /*
    ********************************
    DatabaseImplBase class
    ********************************
    */
    // Base of VDatabase (IDatabase): holds the identity of the opened file (path, network, size, file time, options)
    // by which the manager recognises several versions of one database (VDBManagerImpl.FilterNewDatabaseVersions).
    internal class DatabaseImplBase : VCOMdbLibObjectImpl
    {
        /* public: */
        public unsafe DatabaseImplBase()
        {
            // Stays null until the database is opened.
            m_pFileIdentStructure = null;
        }
        /// <summary>
        /// Returns the pointer itself, so callers read the structure in place rather than a copy.
        /// </summary>
        public unsafe FileIdentStructure_t* GetFileIdentStructure()
        {
            return m_pFileIdentStructure;
        }

        // Set when the database is opened.
        protected unsafe FileIdentStructure_t* m_pFileIdentStructure;
    }
}
