/*
 * Enumerable collection of XCP protected resources, read by position through an indexer exposed as
 * XCPProtectedResource.
 */
namespace Vector.COMdbLib
{
    using System.Collections;
    using System.Collections.Generic;

	public interface IXCPProtectedResourceSet: ICOMdbLibObjectSet, IEnumerable<IXCPProtectedResource>
    {
        [System.Runtime.CompilerServices.IndexerName("XCPProtectedResource")]
        new IXCPProtectedResource this[uint index] { get; }	
    }
}
