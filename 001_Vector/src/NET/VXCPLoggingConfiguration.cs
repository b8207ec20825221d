using System;

using System.Runtime.InteropServices;

namespace NET
{
	// condensed implementation class
	class VXCPLoggingConfiguration:XCPLoggingConfigurationBase, Vector.COMdbLib.IXCPLoggingConfiguration, System.IDisposable
	{
		/// <summary>
		/// Dispose releases nothing on either path, but it still suppresses finalization.
		/// </summary>
		public VXCPLoggingConfiguration() : base()
		{
			// empty
		}

        #region IDisposable Members
        #region Auto Generated Code

        /// <summary>
        /// Dispose
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing)
        {
            // no members to release
        }

        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            // call generated dispose
            Dispose(true);

            // SuppressFinalize
            GC.SuppressFinalize(this);
        }
        #endregion
        #endregion
    }
}
