/*
 * Internal enumerable collection of those frame-name records. Entries can be read by position or
 * looked up by cycle number.
 */
namespace Vector.COMdbLib
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    internal interface IOriginalFlexRayFrameNameSet : ICOMdbLibObjectSet, IEnumerable<IOriginalFlexRayFrameName>
    {
        /// <summary>
        /// The attribute names the indexer OriginalFlexRayFrameName for callers outside C#.
        /// </summary>
        [System.Runtime.CompilerServices.IndexerName("OriginalFlexRayFrameName")]
        new IOriginalFlexRayFrameName this[uint index] { get; }		
        IOriginalFlexRayFrameName GetOriginalFlexRayFrameNameByCycle(Int32 cycle);
    }
}
