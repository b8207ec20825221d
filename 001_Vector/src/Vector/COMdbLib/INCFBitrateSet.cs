/*
 * Enumerable collection of bitrate ranges, read by position through an indexer named NCFBitrate.
 */
namespace Vector.COMdbLib
{
    using System.Collections;
    using System.Collections.Generic;

    public interface INCFBitrateSet : ICOMdbLibObjectSet, IEnumerable<INCFBitrate>
    {
        [System.Runtime.CompilerServices.IndexerName("NCFBitrate")]
        new INCFBitrate this[uint index] { get; }	
    }
}
