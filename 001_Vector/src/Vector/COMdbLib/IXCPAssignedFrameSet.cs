/*
 * Enumerable collection of XCP frame assignments, read by position through an indexer exposed as
 * XCPAssignedFrame.
 */
namespace Vector.COMdbLib
{
    using System.Collections;
    using System.Collections.Generic;

	public interface IXCPAssignedFrameSet: ICOMdbLibObjectSet, IEnumerable<IXCPAssignedFrame>
    {
        [System.Runtime.CompilerServices.IndexerName("XCPAssignedFrame")]
        new IXCPAssignedFrame this[uint index] { get; }	
    }
}
