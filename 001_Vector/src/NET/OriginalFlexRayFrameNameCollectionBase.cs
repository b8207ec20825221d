/*
 * Holds a frame's original-name entries in a list and answers count, positional, membership,
 * unique-key and enumeration queries, plus lookup by cycle. Lookup by cycle rests on number index
 * 1, which BuildNumberIndex1 groups by each entry's Cycle. As with the object and unique-key
 * indexes, each Build method stores the finished dictionary first and raises its int flag
 * afterwards with Interlocked.Exchange. A nonzero flag therefore means the dictionary is already
 * in place.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Collections;
using System.Collections.Generic;
using Vector.COMdbLib;

#pragma warning disable 414, 219

namespace NET
{
    partial class OriginalFlexRayFrameNameCollectionBase
        : OriginalFlexRayFrameNameSetCore
        , System.Collections.IEnumerable, IDisposable
    {
        public virtual uint Count
        {
            // The list count is never negative, so widening it to uint keeps its value.
            get { return (uint)m_refObjects.Count; }
        }

        [IndexerName("ObjectAt")]
        public virtual ICOMdbLibObject this[uint index]
        {
            get
            {
                // An index at or past Count returns null instead of throwing. The comparison is
                // done as long, so uint.MaxValue is caught here too.
                if (index >= m_refObjects.Count)
                    return null;

                return m_refObjects[(int)index];
            }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool ContainsObject(ICOMdbLibObject @object)
        {
            return InternalContainsObject(@object);
        }

        public virtual ICOMdbLibObject GetObjectByUniqueKey(uint uniqueKey)
        {
            return InternalGetObjectByUniqueKeyIndex(uniqueKey);
        }

        public virtual IEnumerator<IOriginalFlexRayFrameName> GetEnumerator()
        {
            // Enumerates m_refObjects directly; altering the list mid-enumeration makes the next
            // MoveNext throw.
            return m_refObjects.GetEnumerator();
        }

        public virtual IEnumerator GetEnumeratorBase()
        {
            return m_refObjects.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            // Routed through the virtual GetEnumeratorBase, so overriding that method also changes
            // non-generic enumeration.
            return GetEnumeratorBase();
        }

        protected OriginalFlexRayFrameNameCollectionBase()
        {
            // All flags start at 0, marking every index unbuilt.
            m_bInitialized = 0;
            m_bIsManuallyFilled = 0;
            m_bIsReadWriteList = 0;
            m_bInitializationInProgress = 0;
            m_bObjectIndexInitialized = 0;
            m_bStringIndex1Initialized = 0;
            m_bStringIndex2Initialized = 0;
            m_bStringIndex3Initialized = 0;
            m_bStringIndex4Initialized = 0;
            m_bNumberIndex1Initialized = 0;
            m_bNumberIndex2Initialized = 0;
            m_bUniqueKeyIndexInitialized = 0;
            m_bLargeNumberIndex1Initialized = 0;

            m_refObjects = new List<IOriginalFlexRayFrameName>();
        }

        [return: MarshalAs(UnmanagedType.U1)]
        protected bool IsInitialized()
        {
            // A read-write list counts as initialized even when m_bInitialized is 0.
            return m_bInitialized != 0 || m_bIsReadWriteList != 0;
        }

        protected void BuildObjectIndex()
        {
            // Only the keys matter and every value is 0, so an entry listed twice is stored once.
            Dictionary<ICOMdbLibObject, int> objectIndex = new Dictionary<ICOMdbLibObject, int>();

            IEnumerator<IOriginalFlexRayFrameName> iterator = m_refObjects.GetEnumerator();

            if (iterator.MoveNext())
            {
                do
                {
                    objectIndex[iterator.Current] = 0;
                }
                while (iterator.MoveNext());
            }

            // The dictionary is stored before the flag. The full fence of Interlocked.Exchange
            // keeps that order for readers that test the flag.
            m_refObjectIndex = objectIndex;
            Interlocked.Exchange(ref m_bObjectIndexInitialized, 1);
        }

        protected void BuildUniqueKeyIndex()
        {
            Dictionary<uint, IOriginalFlexRayFrameName> uniqueKeyIndex = new Dictionary<uint, IOriginalFlexRayFrameName>();

            IEnumerator<IOriginalFlexRayFrameName> iterator = m_refObjects.GetEnumerator();

            if (iterator.MoveNext())
            {
                do
                {
                    // Indexer assignment means a repeated UniqueKey keeps the later entry instead
                    // of throwing.
                    uniqueKeyIndex[iterator.Current.UniqueKey] = iterator.Current;
                }
                while (iterator.MoveNext());
            }

            m_refUniqueKeyIndex = uniqueKeyIndex;
            // An empty list still raises the flag, leaving an empty dictionary.
            Interlocked.Exchange(ref m_bUniqueKeyIndexInitialized, 1);
        }

        /// <summary>
        /// Releases nothing. Dispose() calls it and then suppresses finalization.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected void BuildNumberIndex1()
        {
            // Maps each cycle to every entry that has it.
            Dictionary<uint, List<IOriginalFlexRayFrameName>> numberIndex1 = new Dictionary<uint, List<IOriginalFlexRayFrameName>>();

            IEnumerator<IOriginalFlexRayFrameName> iterator = m_refObjects.GetEnumerator();

            while (iterator.MoveNext())
            {
                // Cycle is cast to uint, so a negative cycle becomes a large key; for example, -1
                // becomes 4294967295. Lookups must cast the same way to find it.
                uint keyNumber = (uint)iterator.Current.Cycle;

                // Entries sharing a cycle go into one list in list order. Cycles 3, 3, 7 for
                // entries a, b, c give {3: [a, b], 7: [c]}.
                if (!numberIndex1.ContainsKey(keyNumber))
                    numberIndex1[keyNumber] = new List<IOriginalFlexRayFrameName>();

                numberIndex1[keyNumber].Add(iterator.Current);
            }

            m_refNumberIndex1 = numberIndex1;
            // An empty list still raises the flag, leaving an index in which every cycle misses.
            Interlocked.Exchange(ref m_bNumberIndex1Initialized, 1);
        }

        private IOriginalFlexRayFrameName InternalGetObjectByNumberIndex_X(Dictionary<uint, List<IOriginalFlexRayFrameName>> numberIndexContainer, uint keyNumber)
        {
            List<IOriginalFlexRayFrameName> objects;

            // Returns null both for an unknown key and for a key whose list is empty.
            if (!numberIndexContainer.TryGetValue(keyNumber, out objects) || objects.Count == 0)
                return null;

            // When several entries share a key, the first in list order wins, which is a in the
            // example above.
            return objects[0];
        }

        protected List<IOriginalFlexRayFrameName> m_refObjects;
        protected Dictionary<ICOMdbLibObject, int> m_refObjectIndex;
        protected Dictionary<string, List<IOriginalFlexRayFrameName>> m_refStringIndex1;
        protected Dictionary<string, List<IOriginalFlexRayFrameName>> m_refStringIndex2;
        protected Dictionary<string, List<IOriginalFlexRayFrameName>> m_refStringIndex3;
        protected Dictionary<string, List<IOriginalFlexRayFrameName>> m_refStringIndex4;
        /// <summary>
        /// Keyed by cycle and filled by BuildNumberIndex1.
        /// </summary>
        protected Dictionary<uint, List<IOriginalFlexRayFrameName>> m_refNumberIndex1;
        protected Dictionary<uint, List<IOriginalFlexRayFrameName>> m_refNumberIndex2;
        protected Dictionary<uint, IOriginalFlexRayFrameName> m_refUniqueKeyIndex;
        protected Dictionary<long, List<IOriginalFlexRayFrameName>> m_refLargeNumberIndex1;
        /// <summary>
        /// Each flag is 0 or 1, and each IndexInitialized flag is raised only after its dictionary
        /// is stored.
        /// </summary>
        protected int m_bInitialized;
        protected int m_bIsManuallyFilled;
        protected int m_bIsReadWriteList;
        protected int m_bInitializationInProgress;
        protected int m_bObjectIndexInitialized;
        protected int m_bStringIndex1Initialized;
        protected int m_bStringIndex2Initialized;
        protected int m_bStringIndex3Initialized;
        protected int m_bStringIndex4Initialized;
        protected int m_bNumberIndex1Initialized;
        protected int m_bNumberIndex2Initialized;
        protected int m_bUniqueKeyIndexInitialized;
        protected int m_bLargeNumberIndex1Initialized;
        protected IOriginalFlexRayFrameNameSet m_refContainerSortedByStringIndex1Ascending;
        protected IOriginalFlexRayFrameNameSet m_refContainerSortedByStringIndex1Descending;
        protected IOriginalFlexRayFrameNameSet m_refContainerSortedByStringIndex2Ascending;
        protected IOriginalFlexRayFrameNameSet m_refContainerSortedByStringIndex2Descending;
        protected IOriginalFlexRayFrameNameSet m_refContainerSortedByStringIndex3Ascending;
        protected IOriginalFlexRayFrameNameSet m_refContainerSortedByStringIndex3Descending;
        protected IOriginalFlexRayFrameNameSet m_refContainerSortedByStringIndex4Ascending;
        protected IOriginalFlexRayFrameNameSet m_refContainerSortedByStringIndex4Descending;
        protected IOriginalFlexRayFrameNameSet m_refContainerSortedByNumberIndex1Ascending;
        protected IOriginalFlexRayFrameNameSet m_refContainerSortedByNumberIndex1Descending;
        protected IOriginalFlexRayFrameNameSet m_refContainerSortedByNumberIndex2Ascending;
        protected IOriginalFlexRayFrameNameSet m_refContainerSortedByNumberIndex2Descending;
        protected IOriginalFlexRayFrameNameSet m_refContainerSortedByLargeNumberIndex1Ascending;
        protected IOriginalFlexRayFrameNameSet m_refContainerSortedByLargeNumberIndex1Descending;
    };
}
