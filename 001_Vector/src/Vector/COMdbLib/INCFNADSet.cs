/*
 * Enumerable collection of NAD ranges, read by position through an indexer exposed as NCFNAD.
 */
namespace Vector.COMdbLib
{
    using System.Collections;
    using System.Collections.Generic;

    public interface INCFNADSet : ICOMdbLibObjectSet, IEnumerable<INCFNAD>
    {
        [System.Runtime.CompilerServices.IndexerName("NCFNAD")]
        new INCFNAD this[uint index] { get; }	
    }
}
