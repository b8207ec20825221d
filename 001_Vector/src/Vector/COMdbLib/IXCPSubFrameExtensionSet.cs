/*
 * Enumerable collection of XCP sub-frame extensions, read by position through an indexer exposed
 * as XCPSubFrameExtension.
 */
namespace Vector.COMdbLib
{
    using System.Collections;
    using System.Collections.Generic;

	public interface IXCPSubFrameExtensionSet: ICOMdbLibObjectSet, IEnumerable<IXCPSubFrameExtension>
    {
        [System.Runtime.CompilerServices.IndexerName("XCPSubFrameExtension")]
        new IXCPSubFrameExtension this[uint index] { get; }	
    }
}
