/*
 * Keeps an ordered list of IDatabase objects with lookup dictionaries over it for membership,
 * unique key and database file. Each Build method builds a new dictionary from the current list,
 * assigns it and then sets its flag to 1, so the index matches the list only as it stood at build
 * time. The indexer, Count and the enumerators read m_refObjects directly.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading;
using Vector.COMdbLib;

namespace NET
{
    partial class DatabaseSetBase : DatabaseSetRoot, System.Collections.IEnumerable, IDisposable
    {
        /// <summary>
        /// Backing list; its order decides positional access, enumeration and the order of entries
        /// under each file key.
        /// </summary>
        protected List<IDatabase> m_refObjects;
        /// <summary>
        /// A set in dictionary form: BuildObjectIndex writes 0 as every value, and only whether a
        /// key exists matters.
        /// </summary>
        protected Dictionary<ICOMdbLibObject, int> m_refObjectIndex;
        protected Dictionary<string, List<IDatabase>> m_refStringIndex1;
        protected Dictionary<string, List<IDatabase>> m_refStringIndex2;
        protected Dictionary<string, List<IDatabase>> m_refStringIndex3;
        protected Dictionary<string, List<IDatabase>> m_refStringIndex4;
        protected Dictionary<uint, List<IDatabase>> m_refNumberIndex1;
        protected Dictionary<uint, List<IDatabase>> m_refNumberIndex2;
        protected Dictionary<uint, IDatabase> m_refUniqueKeyIndex;
        protected Dictionary<long, List<IDatabase>> m_refLargeNumberIndex1;
        /// <summary>
        /// Ints rather than bools so that Interlocked.Exchange can set them; 0 means not built, 1
        /// built.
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
        /// One slot per index and direction, for a set of the same databases kept in that order.
        /// </summary>
        protected IDatabaseSet m_refContainerSortedByStringIndex1Ascending;
        protected IDatabaseSet m_refContainerSortedByStringIndex1Descending;
        protected IDatabaseSet m_refContainerSortedByStringIndex2Ascending;
        protected IDatabaseSet m_refContainerSortedByStringIndex2Descending;
        protected IDatabaseSet m_refContainerSortedByStringIndex3Ascending;
        protected IDatabaseSet m_refContainerSortedByStringIndex3Descending;
        protected IDatabaseSet m_refContainerSortedByStringIndex4Ascending;
        protected IDatabaseSet m_refContainerSortedByStringIndex4Descending;
        protected IDatabaseSet m_refContainerSortedByNumberIndex1Ascending;
        protected IDatabaseSet m_refContainerSortedByNumberIndex1Descending;
        protected IDatabaseSet m_refContainerSortedByNumberIndex2Ascending;
        protected IDatabaseSet m_refContainerSortedByNumberIndex2Descending;
        protected IDatabaseSet m_refContainerSortedByLargeNumberIndex1Ascending;
        protected IDatabaseSet m_refContainerSortedByLargeNumberIndex1Descending;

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
                // No exception for an index at or beyond Count, only null; with 2 databases, index
                // 2 returns null.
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
        /// Changing m_refObjects while this enumerator is in use throws InvalidOperationException
        /// on its next step.
        /// </summary>
        public virtual IEnumerator<IDatabase> GetEnumerator()
        {
            return m_refObjects.GetEnumerator();
        }

        public virtual IEnumerator GetEnumeratorBase()
        {
            return m_refObjects.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            // Routed through the virtual GetEnumeratorBase, so a subclass override applies to
            // non-generic foreach too.
            return this.GetEnumeratorBase();
        }

        protected DatabaseSetBase()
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
            m_refObjects = new List<IDatabase>();
        }

        protected bool IsInitialized()
        {
            // True once a fill has completed, or at any time for a read-write list.
            return m_bInitialized != 0 || m_bIsReadWriteList != 0;
        }

        protected void BuildObjectIndex()
        {
            Dictionary<ICOMdbLibObject, int> objectIndex = new Dictionary<ICOMdbLibObject, int>();
            foreach (IDatabase database in m_refObjects)
                objectIndex[database] = 0;
            m_refObjectIndex = objectIndex;
            // The full fence of Interlocked.Exchange makes the assigned dictionary visible to any
            // thread that then reads the flag as 1.
            Interlocked.Exchange(ref m_bObjectIndexInitialized, 1);
        }

        protected void BuildUniqueKeyIndex()
        {
            Dictionary<uint, IDatabase> uniqueKeyIndex = new Dictionary<uint, IDatabase>();
            foreach (IDatabase database in m_refObjects)
                uniqueKeyIndex[database.UniqueKey] = database;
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
            // Plain field writes that end a fill: in-progress back to 0, initialized to 1.
            m_bInitializationInProgress = 0;
            m_bInitialized = 1;
        }

        protected void BuildStringIndex1()
        {
            Dictionary<string, List<IDatabase>> stringIndex1 = new Dictionary<string, List<IDatabase>>();
            foreach (IDatabase database in m_refObjects)
            {
                // Keyed by the DatabaseFile string as is; the default comparer is ordinal and
                // case-sensitive, so "C:\a.dbc" and "c:\a.dbc" are different keys.
                string key = database.DatabaseFile;
                if (!stringIndex1.ContainsKey(key))
                    stringIndex1[key] = new List<IDatabase>();
                // Databases with the same file share one list, in list order.
                stringIndex1[key].Add(database);
            }
            m_refStringIndex1 = stringIndex1;
            Interlocked.Exchange(ref m_bStringIndex1Initialized, 1);
        }

        /// <summary>
        /// Gives the first database stored under the key, or null for a missing key or an empty
        /// list.
        /// </summary>
        private IDatabase InternalGetObjectByStringIndex_X(Dictionary<string, List<IDatabase>> stringIndexContainer, string keyString)
        {
            if (!stringIndexContainer.ContainsKey(keyString))
                return null;
            List<IDatabase> entries = stringIndexContainer[keyString];
            if (entries.Count == 0)
                return null;
            return entries[0];
        }
    }
}
