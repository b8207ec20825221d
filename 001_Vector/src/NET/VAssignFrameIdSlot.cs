using System;
using System.Runtime.InteropServices;

namespace NET
{
    /// <summary>
    /// Concrete slot. Implementing the interface lets the base select the IAssignFrameIdSlot
    /// overload through ObtainIAssignFrameIdRef.
    /// </summary>
    class VAssignFrameIdSlot : NET.AssignFrameIdSlotBase, Vector.COMdbLib.IAssignFrameIdSlot
    {

        public VAssignFrameIdSlot()
        {
            // empty
        }

        #region IDisposable Members
        #region Auto Generated Code

        /// <summary>
        /// Dispose - No direct release of member variables
        /// </summary>
        protected override void Dispose( [MarshalAs(UnmanagedType.U1)] bool bDisposing )
        {
            // No own members. The base is called in finally so its cleanup always runs on the
            // disposing path.
            if (bDisposing)
            {
                // No exception may bubble up in the Dispose method.
                try
                {
                    // Dispose the member here
                }
                finally
                {
                    // call our base class version
                    base.Dispose(true);
                }
            }
            else
            {
                // call our base class version only 
                // ( member instances that are direct members of the
                //   generated impl. class do not require explicit finalization! )
                base.Dispose( false );
            }
        }
        #endregion
        #endregion
        protected override Vector.COMdbLib.IAssignFrameIdSlot ObtainIAssignFrameIdRef()
        {
            // The generator reads LINSlaveNode and FrameToAssign through this interface view.
            return this;
        }
    }
}
