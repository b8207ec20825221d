/*
 * Enumerable collection of multiplexor value ranges, read by position through an indexer exposed
 * as MultiplexorValueRange.
 */
namespace Vector.COMdbLib
{
    using System.Collections;
    using System.Collections.Generic;

    public interface IMultiplexorValueRangeSet : ICOMdbLibObjectSet, IEnumerable<IMultiplexorValueRange>
    {
        [System.Runtime.CompilerServices.IndexerName("MultiplexorValueRange")]
        new IMultiplexorValueRange this[uint index] { get; }	
    }
}
