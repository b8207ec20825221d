/*
 * Enumerable collection of XCP logging configurations, read by position through an indexer exposed
 * as XCPLoggingConfiguration.
 */
namespace Vector.COMdbLib
{
    using System.Collections;
    using System.Collections.Generic;

	public interface IXCPLoggingConfigurationSet: ICOMdbLibObjectSet, IEnumerable<IXCPLoggingConfiguration>
    {
        [System.Runtime.CompilerServices.IndexerName("XCPLoggingConfiguration")]
        new IXCPLoggingConfiguration this[uint index] { get; }	
    }

}
