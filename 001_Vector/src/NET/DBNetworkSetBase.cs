/*
 * Keeps an ordered list of IDBNetwork objects and builds lookup dictionaries over it: membership,
 * unique key and name. Each Build method fills a fresh dictionary from the current m_refObjects,
 * stores it and only then sets its Initialized flag to 1, so an index shows the list as it was at
 * build time and has to be rebuilt after the list changes or is sorted. Positional access and
 * enumeration read the list directly.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading;
using Vector.COMdbLib;

namespace NET
{
    partial class DBNetworkSetBase : DBNetworkSetRoot, System.Collections.IEnumerable, IDisposable
    {
        /// <summary>
        /// Backing list; its order is the order of the indexer, of enumeration and of the entries
        /// in each string index list.
        /// </summary>
        protected List<IDBNetwork> m_refObjects;
        /// <summary>
        /// Used as a set: BuildObjectIndex stores 0 for every key, and only key presence matters.
        /// </summary>
        protected Dictionary<ICOMdbLibObject, int> m_refObjectIndex;
        protected Dictionary<string, List<IDBNetwork>> m_refStringIndex1;
        protected Dictionary<string, List<IDBNetwork>> m_refStringIndex2;
        protected Dictionary<string, List<IDBNetwork>> m_refStringIndex3;
        protected Dictionary<string, List<IDBNetwork>> m_refStringIndex4;
        protected Dictionary<uint, List<IDBNetwork>> m_refNumberIndex1;
        protected Dictionary<uint, List<IDBNetwork>> m_refNumberIndex2;
        protected Dictionary<uint, IDBNetwork> m_refUniqueKeyIndex;
        protected Dictionary<long, List<IDBNetwork>> m_refLargeNumberIndex1;
        /// <summary>
        /// These flags are ints so they can be set with Interlocked.Exchange; 0 means not done, 1
        /// done.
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
        /// One slot per index and direction, for a set holding the objects in that order.
        /// </summary>
        protected IDBNetworkSet m_refContainerSortedByStringIndex1Ascending;
        protected IDBNetworkSet m_refContainerSortedByStringIndex1Descending;
        protected IDBNetworkSet m_refContainerSortedByStringIndex2Ascending;
        protected IDBNetworkSet m_refContainerSortedByStringIndex2Descending;
        protected IDBNetworkSet m_refContainerSortedByStringIndex3Ascending;
        protected IDBNetworkSet m_refContainerSortedByStringIndex3Descending;
        protected IDBNetworkSet m_refContainerSortedByStringIndex4Ascending;
        protected IDBNetworkSet m_refContainerSortedByStringIndex4Descending;
        protected IDBNetworkSet m_refContainerSortedByNumberIndex1Ascending;
        protected IDBNetworkSet m_refContainerSortedByNumberIndex1Descending;
        protected IDBNetworkSet m_refContainerSortedByNumberIndex2Ascending;
        protected IDBNetworkSet m_refContainerSortedByNumberIndex2Descending;
        protected IDBNetworkSet m_refContainerSortedByLargeNumberIndex1Ascending;
        protected IDBNetworkSet m_refContainerSortedByLargeNumberIndex1Descending;

        public virtual uint Count
        {
            get
            {
                return (uint)m_refObjects.Count;
            }
        }

        /// <summary>
        /// IndexerName exposes this indexer in metadata as ObjectAt instead of Item.
        /// </summary>
        [IndexerName("ObjectAt")]
        public virtual ICOMdbLibObject this[uint index]
        {
            get
            {
                // An index at or past Count gives null instead of throwing, and uint rules out
                // negatives; with 3 objects, index 3 returns null.
                if (index >= (uint)m_refObjects.Count)
                    return null;
                return m_refObjects[(int)index];
            }
        }

        public virtual bool ContainsObject(ICOMdbLibObject @object)
        {
            return InternalContainsObject(@object);
        }

        public virtual ICOMdbLibObject GetObjectByUniqueKey(uint uniqueKey)
        {
            return InternalGetObjectByUniqueKeyIndex(uniqueKey);
        }

        /// <summary>
        /// The list's own enumerator: changing m_refObjects during a foreach throws
        /// InvalidOperationException on the next step.
        /// </summary>
        public virtual IEnumerator<IDBNetwork> GetEnumerator()
        {
            return m_refObjects.GetEnumerator();
        }

        public virtual IEnumerator GetEnumeratorBase()
        {
            return m_refObjects.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            // Goes through the virtual GetEnumeratorBase, so overriding that method also changes
            // non-generic enumeration.
            return this.GetEnumeratorBase();
        }

        protected DBNetworkSetBase()
        {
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
            m_refObjects = new List<IDBNetwork>();
        }

        protected bool IsInitialized()
        {
            // A read-write list counts as initialized even before any fill has completed.
            return m_bInitialized != 0 || m_bIsReadWriteList != 0;
        }

        protected void BuildObjectIndex()
        {
            Dictionary<ICOMdbLibObject, int> objectIndex = new Dictionary<ICOMdbLibObject, int>();
            foreach (IDBNetwork network in m_refObjects)
                objectIndex[network] = 0;
            m_refObjectIndex = objectIndex;
            // Interlocked.Exchange is a full fence, so a thread that sees the flag at 1 also sees
            // the stored dictionary.
            Interlocked.Exchange(ref m_bObjectIndexInitialized, 1);
        }

        protected void BuildUniqueKeyIndex()
        {
            Dictionary<uint, IDBNetwork> uniqueKeyIndex = new Dictionary<uint, IDBNetwork>();
            foreach (IDBNetwork network in m_refObjects)
                uniqueKeyIndex[network.UniqueKey] = network;
            m_refUniqueKeyIndex = uniqueKeyIndex;
            Interlocked.Exchange(ref m_bUniqueKeyIndexInitialized, 1);
        }

        protected virtual void Dispose(bool disposing)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public void ManualFillCompleted()
        {
            // Ends a fill with plain writes: clears the in-progress flag and marks the set
            // initialized.
            m_bInitializationInProgress = 0;
            m_bInitialized = 1;
        }

        protected void BuildStringIndex1()
        {
            Dictionary<string, List<IDBNetwork>> stringIndex1 = new Dictionary<string, List<IDBNetwork>>();
            foreach (IDBNetwork network in m_refObjects)
            {
                string key = network.Name;
                // Networks with the same Name share one list, in m_refObjects order; names A, B, A
                // give key A the first and third networks.
                if (!stringIndex1.ContainsKey(key))
                    stringIndex1[key] = new List<IDBNetwork>();
                stringIndex1[key].Add(network);
            }
            m_refStringIndex1 = stringIndex1;
            Interlocked.Exchange(ref m_bStringIndex1Initialized, 1);
        }

        protected void SortByStringIndex1(bool ascending)
        {
            // Sorts in place, and List.Sort is not stable, so networks with equal names may swap;
            // indexes built earlier keep the old order.
            m_refObjects.Sort(new DBNetworkNameComparer(ascending));
        }

        /// <summary>
        /// Returns the first entry for the key, the earliest in list order when the index was
        /// built; a missing key or an empty list gives null.
        /// </summary>
        private IDBNetwork InternalGetObjectByStringIndex_X(Dictionary<string, List<IDBNetwork>> stringIndexContainer, string keyString)
        {
            if (!stringIndexContainer.ContainsKey(keyString))
                return null;
            List<IDBNetwork> entries = stringIndexContainer[keyString];
            if (entries.Count == 0)
                return null;
            return entries[0];
        }
    }
}
