/*
 * Holds an ordered list of textual encodings and builds lookup dictionaries over it on request: by
 * object, by unique key, by text and by lower bound. Each Build method reads the whole list, fills
 * a fresh dictionary, publishes it in its field and only then raises its flag, so a set flag means
 * the index is complete. The list is filled from a pool record's object list by
 * InitializeFromPoolObjectRepList, and sorting reorders it in place. Lookups through an index
 * return the first encoding stored under a key, or null.
 */
using System.Collections;
using InternalStorage;
using System.Runtime.CompilerServices;
using Vector.COMdbLib;
using System.Collections.Generic;
using System;

namespace NET
{
    /*
    ********************************
    IndexedTextualEncodingSet class
    ********************************
    */
    internal partial class IndexedTextualEncodingSet : TextualEncodingSetBase, System.Collections.IEnumerable, IDisposable
    {
        /// <summary>
        /// Counts list entries, duplicates included.
        /// </summary>
        public virtual uint Count
        {
            get{return (uint)m_refObjects.Count;}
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
        /// Starts with an empty list and every flag at 0; the index fields stay null until their
        /// Build method runs.
        /// </summary>
        protected IndexedTextualEncodingSet()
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
            m_refObjects = new List<ITextualEncoding>();
        }

        /// <summary>
        /// An index past the end gives null rather than an exception. Example: with three entries,
        /// index 3 returns null and index 2 the last entry.
        /// </summary>
        [IndexerName("ObjectAt")]
        public virtual ICOMdbLibObject this[uint index]
        {
            get
            {
                if (index >= (uint)m_refObjects.Count)
                    return null;
                return m_refObjects[(int)index];
            }
        }

        /* public: */
        public virtual IEnumerator<ITextualEncoding> GetEnumerator()
        {
            // Enumerates the list directly, so changing the list during enumeration makes the List
            // enumerator throw InvalidOperationException.
            return m_refObjects.GetEnumerator();
        }
        /// <summary>
        /// The non-generic enumerator goes through the virtual GetEnumeratorBase, so an override
        /// there also changes foreach over IEnumerable.
        /// </summary>
        IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumeratorBase();
        }
        public virtual IEnumerator GetEnumeratorBase()
        {
            return m_refObjects.GetEnumerator();
        }
        /// <summary>
        /// A read-write list counts as initialized even if m_bInitialized was never set.
        /// </summary>
        protected bool IsInitialized()
        {
            return ((m_bInitialized != 0) || (m_bIsReadWriteList != 0));
        }
        /// <summary>
        /// Only key membership matters: every value is 0, and an object listed twice yields one
        /// key.
        /// </summary>
        protected void BuildObjectIndex()
        {
            Dictionary<ICOMdbLibObject, int> objectIndex = new Dictionary<ICOMdbLibObject, int>();
            {
                IEnumerator<ITextualEncoding> it = m_refObjects.GetEnumerator();
                if (it.MoveNext())
                {
                    do
                    {
                        objectIndex[it.Current] = 0;
                    } while (it.MoveNext());
                }
            }
            m_refObjectIndex = objectIndex;
            // The flag is raised after the field is assigned, so the index it announces is
            // complete.
            System.Threading.Interlocked.Exchange(ref m_bObjectIndexInitialized, 1);
        }
        /// <summary>
        /// When two encodings share a UniqueKey, the later one in list order overwrites the
        /// earlier. Example: keys 7, 3, 7 give two entries, with 7 mapped to the third encoding.
        /// </summary>
        protected void BuildUniqueKeyIndex()
        {
            Dictionary<uint, ITextualEncoding> uniqueKeyIndex = new Dictionary<uint, ITextualEncoding>();
            {
                IEnumerator<ITextualEncoding> it = m_refObjects.GetEnumerator();
                if (it.MoveNext())
                {
                    do
                    {
                        uniqueKeyIndex[it.Current.UniqueKey] = it.Current;
                    } while (it.MoveNext());
                }
            }
            m_refUniqueKeyIndex = uniqueKeyIndex;
            System.Threading.Interlocked.Exchange(ref m_bUniqueKeyIndexInitialized, 1);
        }
        /// <summary>
        /// Groups encodings by Text, keeping list order inside each group. Example: texts A, B, A
        /// give A mapped to the first and third encodings and B to the second.
        /// </summary>
        protected void BuildStringIndex1()
        {
            Dictionary<string, List<ITextualEncoding>> stringIndex1 = new Dictionary<string, List<ITextualEncoding>>();
            {
                IEnumerator<ITextualEncoding> it = m_refObjects.GetEnumerator();
                if (it.MoveNext())
                {
                    do
                    {
                        string strText = it.Current.Text;
                        if (!stringIndex1.ContainsKey(strText))
                        {
                            stringIndex1[strText] = new List<ITextualEncoding>();
                        }
                        stringIndex1[strText].Add(it.Current);
                    } while (it.MoveNext());
                }
            }
            m_refStringIndex1 = stringIndex1;
            System.Threading.Interlocked.Exchange(ref m_bStringIndex1Initialized, 1);
        }
        /// <summary>
        /// Groups encodings by LowerBound in list order. UpperBound plays no part, so a number
        /// inside a range but above its lower bound is not found through this index.
        /// </summary>
        protected void BuildLargeNumberIndex1()
        {
            Dictionary<long, List<ITextualEncoding>> largeNumberIndex1 = new Dictionary<long, List<ITextualEncoding>>();
            {
                IEnumerator<ITextualEncoding> it = m_refObjects.GetEnumerator();
                if (it.MoveNext())
                {
                    do
                    {
                        long lowerBound = it.Current.LowerBound;
                        if (!largeNumberIndex1.ContainsKey(lowerBound))
                        {
                            largeNumberIndex1[lowerBound] = new List<ITextualEncoding>();
                        }
                        largeNumberIndex1[lowerBound].Add(it.Current);
                    } while (it.MoveNext());
                }
            }
            m_refLargeNumberIndex1 = largeNumberIndex1;
            System.Threading.Interlocked.Exchange(ref m_bLargeNumberIndex1Initialized, 1);
        }
        // Full fill: the NET objects of the handles in a record's PoolObjectRepList.
        internal unsafe void InitializeFromPoolObjectRepList(DataManagement.IBusinessObjectLookupNET* boLookup, InternalStorage.PoolObject* record, InternalStorage.PoolObjectRepList* list)
        {
            // The order is flag, fill, ResetIndexes, ManualFillCompleted; the last two calls run
            // only after the list holds the new content.
            m_bInitializationInProgress = 1;
            FillFromPoolObjectRepList(m_refObjects, boLookup, record, list);
            ResetIndexes();
            ManualFillCompleted();
        }

        /// <summary>
        /// Sorts the list in place, so the positions used by the indexer change; dictionaries built
        /// before the sort keep their earlier group order.
        /// </summary>
        protected void SortByStringIndex1(bool ascending)
        {
            m_refObjects.Sort(new TextualEncodingTextComparer(ascending));
        }
        protected void SortByLargeNumberIndex1(bool ascending)
        {
            m_refObjects.Sort(new TextualEncodingLargeNumberComparer(ascending));
        }
        /// <summary>
        /// Returns the first encoding in the group for keyString, or null when the key is absent or
        /// the group is empty. Example: with A grouped as the first and third encodings, the first
        /// is returned.
        /// </summary>
        private ITextualEncoding InternalGetObjectByStringIndex_X(Dictionary<string, List<ITextualEncoding>> stringIndexContainer, string keyString)
        {
            if (!stringIndexContainer.ContainsKey(keyString))
            {
                return null;
            }
            {
                IEnumerator<ITextualEncoding> it = stringIndexContainer[keyString].GetEnumerator();
                if (!it.MoveNext())
                {
                    return null;
                }
                return it.Current;
            }
        }
        /// <summary>
        /// Works like the string lookup, keyed by lower bound instead of text.
        /// </summary>
        private ITextualEncoding InternalGetObjectByLargeNumberIndex_X(Dictionary<long, List<ITextualEncoding>> largeNumberIndexContainer, long keyNumber)
        {
            if (!largeNumberIndexContainer.ContainsKey(keyNumber))
            {
                return null;
            }
            {
                IEnumerator<ITextualEncoding> it = largeNumberIndexContainer[keyNumber].GetEnumerator();
                if (!it.MoveNext())
                {
                    return null;
                }
                return it.Current;
            }
        }
        protected virtual void Dispose(bool fullDispose)
        {
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// The encodings in their current order; every index is derived from this list.
        /// </summary>
        protected List<ITextualEncoding> m_refObjects;
        protected Dictionary<ICOMdbLibObject, int> m_refObjectIndex;
        protected Dictionary<string, List<ITextualEncoding>> m_refStringIndex1;
        protected Dictionary<string, List<ITextualEncoding>> m_refStringIndex2;
        protected Dictionary<string, List<ITextualEncoding>> m_refStringIndex3;
        protected Dictionary<string, List<ITextualEncoding>> m_refStringIndex4;
        protected Dictionary<uint, List<ITextualEncoding>> m_refNumberIndex1;
        protected Dictionary<uint, List<ITextualEncoding>> m_refNumberIndex2;
        protected Dictionary<uint, ITextualEncoding> m_refUniqueKeyIndex;
        protected Dictionary<long, List<ITextualEncoding>> m_refLargeNumberIndex1;
        /// <summary>
        /// Flags are ints holding 0 or 1 so that Interlocked.Exchange can set them.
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
        /// Slots for sorted views of this set, one for each key and direction.
        /// </summary>
        protected ITextualEncodingSet m_refContainerSortedByStringIndex1Ascending;
        protected ITextualEncodingSet m_refContainerSortedByStringIndex1Descending;
        protected ITextualEncodingSet m_refContainerSortedByStringIndex2Ascending;
        protected ITextualEncodingSet m_refContainerSortedByStringIndex2Descending;
        protected ITextualEncodingSet m_refContainerSortedByStringIndex3Ascending;
        protected ITextualEncodingSet m_refContainerSortedByStringIndex3Descending;
        protected ITextualEncodingSet m_refContainerSortedByStringIndex4Ascending;
        protected ITextualEncodingSet m_refContainerSortedByStringIndex4Descending;
        protected ITextualEncodingSet m_refContainerSortedByNumberIndex1Ascending;
        protected ITextualEncodingSet m_refContainerSortedByNumberIndex1Descending;
        protected ITextualEncodingSet m_refContainerSortedByNumberIndex2Ascending;
        protected ITextualEncodingSet m_refContainerSortedByNumberIndex2Descending;
        protected ITextualEncodingSet m_refContainerSortedByLargeNumberIndex1Ascending;
        protected ITextualEncodingSet m_refContainerSortedByLargeNumberIndex1Descending;
    }
}
