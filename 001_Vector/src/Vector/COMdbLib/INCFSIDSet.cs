/*
 * Enumerable collection of SID entries, read by position through an indexer named NCFSID.
 */
namespace Vector.COMdbLib
{
    using System.Collections;
    using System.Collections.Generic;

    public interface INCFSIDSet : ICOMdbLibObjectSet, IEnumerable<INCFSID>
    {
        [System.Runtime.CompilerServices.IndexerName("NCFSID")]
        new INCFSID this[uint index] { get; }	
    }
}
