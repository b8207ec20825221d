/*
 * Typed, enumerable collection of mapped FlexRay PDUs. Entries can be read by position, found by
 * PDU name or frame name, or returned as a new set sorted by either name.
 */
namespace Vector.COMdbLib
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    public interface IMappedFlexRayPDUSet : ICOMdbLibObjectSet, IEnumerable<IMappedFlexRayPDU>
    {
        /// <summary>
        /// The attribute compiles this indexer under the name MappedFlexRayPDU, so callers outside
        /// C# see a property with that name.
        /// </summary>
        [System.Runtime.CompilerServices.IndexerName("MappedFlexRayPDU")]
        new IMappedFlexRayPDU this[uint index] { get; }
        IMappedFlexRayPDU GetMappedFlexRayPDUByPDUName(String pduName);
        IMappedFlexRayPDU GetMappedFlexRayPDUByFrameName(String frameName);
        IMappedFlexRayPDUSet GetMappedFlexRayPDUsSortedByPDUName(Boolean ascending);
        IMappedFlexRayPDUSet GetMappedFlexRayPDUsSortedByFrameName(Boolean ascending);	
    }
}
