/*
 * Holds an assert callback and passes a configuration value through to Module1's manager holder.
 */
using System;

using Vector.COMdbLib;
using DataManagement;
using InternalStorage;
using FileReaders;

namespace NET
{
    class VInternalDBManager : IDisposable
    {
        private Vector.COMdbLib.IAssertCallback m_AssertCallback;

        /// <summary>
        /// Not stored here: each read fetches the key from Module1.GetManagerHolderInstance().
        /// </summary>
        public unsafe Int64 Configuration
        {
            get
            {
                unsafe
                {
                    return Module1.GetHolderKey(Module1.GetManagerHolderInstance());
                }
            }
        }
        public unsafe void SetConfiguration(Int64 configuration)
        {
            unsafe
            {
                // The value goes to the manager holder, not to a field of this object, so
                // Configuration returns whatever the holder reports.
                Module1.ApplyHolderKey(Module1.GetManagerHolderInstance(), configuration);
            }
        }

        public void RegisterAssertCallback(IAssertCallback assertCallback)
        {
            // Replaces any earlier callback; null is accepted and later returned by
            // GetAssertCallback.
            m_AssertCallback = assertCallback;
        }

        public VInternalDBManager()
        {
        }

        #region IDisposable Members
        /// <summary>
        /// Empty hook: this class holds no resources of its own to release.
        /// </summary>
        protected virtual void Dispose(Boolean disposing)
        {
        }

        public IAssertCallback GetAssertCallback()
        {
            return m_AssertCallback;
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
