/*
 * Holds the absolutely scheduled timings of one set in a list and answers count, positional,
 * membership, unique-key and enumeration queries over it. Membership and unique-key lookups are
 * passed on to InternalContainsObject and InternalGetObjectByUniqueKeyIndex. The supporting
 * dictionaries are built lazily. Each Build method scans the list once, stores the finished
 * dictionary in its field, and only then raises the matching flag with Interlocked.Exchange. Code
 * that sees a nonzero flag therefore finds the dictionary already stored. The flags are ints
 * because Interlocked.Exchange has no bool overload.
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
    partial class AbsolutelyScheduledTimingCollectionBase
        : AbsolutelyScheduledTimingSetCore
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
                // An index at or past Count returns null rather than throwing. With three objects,
                // index 3 gives null and index 2 gives the last one. The uint and int are compared
                // as long, so even uint.MaxValue ends up here.
                if (index >= m_refObjects.Count)
                    return null;

                // The index is already below Count, so the cast to int cannot wrap.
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

        public virtual IEnumerator<IAbsolutelyScheduledTiming> GetEnumerator()
        {
            // Enumerates m_refObjects directly, so changing the list during enumeration makes the
            // next MoveNext throw.
            return m_refObjects.GetEnumerator();
        }

        public virtual IEnumerator GetEnumeratorBase()
        {
            return m_refObjects.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            // Goes through the virtual GetEnumeratorBase, so an override of it also changes what
            // foreach over the non-generic interface sees.
            return GetEnumeratorBase();
        }

        protected AbsolutelyScheduledTimingCollectionBase()
        {
            // Every flag starts at 0, so each index counts as unbuilt and the collection as
            // uninitialized until something raises them.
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

            m_refObjects = new List<IAbsolutelyScheduledTiming>();
        }

        [return: MarshalAs(UnmanagedType.U1)]
        protected bool IsInitialized()
        {
            // A read-write list counts as initialized even when m_bInitialized is still 0.
            return m_bInitialized != 0 || m_bIsReadWriteList != 0;
        }

        protected void BuildObjectIndex()
        {
            // Used as a set: every value is 0 and only the keys matter, so an object listed twice
            // gets a single entry.
            Dictionary<ICOMdbLibObject, int> objectIndex = new Dictionary<ICOMdbLibObject, int>();

            IEnumerator<IAbsolutelyScheduledTiming> iterator = m_refObjects.GetEnumerator();

            if (iterator.MoveNext())
            {
                do
                {
                    objectIndex[iterator.Current] = 0;
                }
                while (iterator.MoveNext());
            }

            // The dictionary is stored before the flag. Interlocked.Exchange is a full fence, so
            // the field store cannot move after the flag is raised.
            m_refObjectIndex = objectIndex;
            Interlocked.Exchange(ref m_bObjectIndexInitialized, 1);
        }

        protected void BuildUniqueKeyIndex()
        {
            // Keys are each object's UniqueKey.
            Dictionary<uint, IAbsolutelyScheduledTiming> uniqueKeyIndex = new Dictionary<uint, IAbsolutelyScheduledTiming>();

            IEnumerator<IAbsolutelyScheduledTiming> iterator = m_refObjects.GetEnumerator();

            if (iterator.MoveNext())
            {
                do
                {
                    // Assigning through the indexer instead of Add lets a repeated key overwrite
                    // silently. With keys 7, 9, 7, key 7 ends up mapped to the third object.
                    uniqueKeyIndex[iterator.Current.UniqueKey] = iterator.Current;
                }
                while (iterator.MoveNext());
            }

            m_refUniqueKeyIndex = uniqueKeyIndex;
            // An empty list still raises the flag, leaving an empty dictionary in which every
            // lookup misses.
            Interlocked.Exchange(ref m_bUniqueKeyIndexInitialized, 1);
        }

        /// <summary>
        /// Releases nothing. Dispose() calls it with true and then tells the garbage collector that
        /// no finalizer run is needed.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected List<IAbsolutelyScheduledTiming> m_refObjects;
        /// <summary>
        /// Membership key set filled by BuildObjectIndex.
        /// </summary>
        protected Dictionary<ICOMdbLibObject, int> m_refObjectIndex;
        protected Dictionary<string, List<IAbsolutelyScheduledTiming>> m_refStringIndex1;
        protected Dictionary<string, List<IAbsolutelyScheduledTiming>> m_refStringIndex2;
        protected Dictionary<string, List<IAbsolutelyScheduledTiming>> m_refStringIndex3;
        protected Dictionary<string, List<IAbsolutelyScheduledTiming>> m_refStringIndex4;
        protected Dictionary<uint, List<IAbsolutelyScheduledTiming>> m_refNumberIndex1;
        protected Dictionary<uint, List<IAbsolutelyScheduledTiming>> m_refNumberIndex2;
        /// <summary>
        /// Filled by BuildUniqueKeyIndex, with one object per key.
        /// </summary>
        protected Dictionary<uint, IAbsolutelyScheduledTiming> m_refUniqueKeyIndex;
        protected Dictionary<long, List<IAbsolutelyScheduledTiming>> m_refLargeNumberIndex1;
        /// <summary>
        /// Each flag is 0 or 1. Each IndexInitialized flag is raised by the Build method of that
        /// index after its dictionary is stored.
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
        /// <summary>
        /// Cached sorted views, one field for each index and sort direction.
        /// </summary>
        protected IAbsolutelyScheduledTimingSet m_refContainerSortedByStringIndex1Ascending;
        protected IAbsolutelyScheduledTimingSet m_refContainerSortedByStringIndex1Descending;
        protected IAbsolutelyScheduledTimingSet m_refContainerSortedByStringIndex2Ascending;
        protected IAbsolutelyScheduledTimingSet m_refContainerSortedByStringIndex2Descending;
        protected IAbsolutelyScheduledTimingSet m_refContainerSortedByStringIndex3Ascending;
        protected IAbsolutelyScheduledTimingSet m_refContainerSortedByStringIndex3Descending;
        protected IAbsolutelyScheduledTimingSet m_refContainerSortedByStringIndex4Ascending;
        protected IAbsolutelyScheduledTimingSet m_refContainerSortedByStringIndex4Descending;
        protected IAbsolutelyScheduledTimingSet m_refContainerSortedByNumberIndex1Ascending;
        protected IAbsolutelyScheduledTimingSet m_refContainerSortedByNumberIndex1Descending;
        protected IAbsolutelyScheduledTimingSet m_refContainerSortedByNumberIndex2Ascending;
        protected IAbsolutelyScheduledTimingSet m_refContainerSortedByNumberIndex2Descending;
        protected IAbsolutelyScheduledTimingSet m_refContainerSortedByLargeNumberIndex1Ascending;
        protected IAbsolutelyScheduledTimingSet m_refContainerSortedByLargeNumberIndex1Descending;
    };
}
