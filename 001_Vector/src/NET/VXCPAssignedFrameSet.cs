using System;

// to shorten the code
using O = Vector.COMdbLib.ICOMdbLibObject;

using System.Runtime.CompilerServices;

namespace NET
{
	// condensed implementation class
	class VXCPAssignedFrameSet:AssignedFrameCollectionBase, Vector.COMdbLib.IXCPAssignedFrameSet
	{
		public VXCPAssignedFrameSet() : base()
		{
			// empty
		}

        //-------------------------------------
        /// <summary>
        /// Read Only: Returns an XCPAssignedFrame object with the given index. This object represents the PID to Frame assignment.
        /// </summary>
        [SpecialName]
        public virtual Vector.COMdbLib.IXCPAssignedFrame get_Item( UInt32 index )
        {
            // The UInt32 index is cast unchecked, so values above Int32.MaxValue become negative
            // before the lookup.
            return InternalGetObject((int)index);
        }

        //-------------------------------------
        /// <summary>
        /// Read Only: Returns an XCPAssignedFrame object with the given index. This object represents the PID to Frame assignment.
        /// </summary>
        [IndexerName("XCPAssignedFrame")]
        public virtual Vector.COMdbLib.IXCPAssignedFrame this[UInt32 index]
        {
            get
            {
                // Same lookup as get_Item, typed as IXCPAssignedFrame. The base ObjectAt indexer
                // returns ICOMdbLibObject and null when out of range.
                return InternalGetObject((int)index);
            }
        }
    }
}
