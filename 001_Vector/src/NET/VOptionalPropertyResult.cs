/*
 * Carries four flags describing how an optional property getter obtained its value. The
 * constructor clears all four. InitializeDataLink sets them in one call, and the getters only read
 * them back, so an instance keeps the state it was given. Dispose follows the standard pattern,
 * with no work in Dispose(bool).
 */
using System;
using Vector.COMdbLib;

namespace NET
{
    /*
    ********************************
    VOptionalPropertyResult class
    ********************************
    */
    // Result of an optional property getter (Get...(ref value)); each database environment shares three of them:
    // Available (OK, in database), Default (OK, default value) and NotAvailable.
    internal class VOptionalPropertyResult : IOptionalPropertyResult, IDisposable
    {
        /* public: */
        public virtual bool PropertyOK
        {
            get{return m_bPropertyOK;}
        }
        public virtual bool PropertyAvailableInDatabase
        {
            get{return m_bPropertyAvailableInDatabase;}
        }
        public virtual bool PropertyNotAvailable
        {
            get{return m_bPropertyNotAvailable;}
        }
        public virtual bool PropertyIsDefault
        {
            get{return m_bPropertyIsDefault;}
        }
        public VOptionalPropertyResult()
        {
            m_bPropertyOK = false;
            m_bPropertyAvailableInDatabase = false;
            m_bPropertyNotAvailable = false;
            m_bPropertyIsDefault = false;
        }
        /// <summary>
        /// Takes the flags as given and does not check that they agree with one another.
        /// </summary>
        public void InitializeDataLink(bool propertyOK, bool propertyAvailableInDatabase, bool propertyNotAvailable, bool propertyIsDefault)
        {
            // The four flags are written only here, so a shared instance keeps its meaning once
            // initialised.
            m_bPropertyOK = propertyOK;
            m_bPropertyAvailableInDatabase = propertyAvailableInDatabase;
            m_bPropertyNotAvailable = propertyNotAvailable;
            m_bPropertyIsDefault = propertyIsDefault;
        }
        /* protected: */
        protected virtual void Dispose(bool fullDispose)
        {
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private bool m_bPropertyOK;
        private bool m_bPropertyAvailableInDatabase;
        private bool m_bPropertyNotAvailable;
        private bool m_bPropertyIsDefault;
    }
}
