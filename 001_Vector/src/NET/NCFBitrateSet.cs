/*
 * Stores NCF bitrate objects in a list and offers COMdbLib-style access. This includes a count, a
 * position indexer that returns null past the end, enumeration, and lookups by object or unique
 * key through InternalContainsObject and InternalGetObjectByUniqueKeyIndex. BuildObjectIndex and
 * BuildUniqueKeyIndex build dictionary indexes from the list, each followed by an Interlocked flag
 * write that marks the index as ready. VNCFBitrateSet exposes the same items typed as INCFBitrate.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Collections;
using Vector.COMdbLib;
using DataManagement;

namespace NET
{
#region VPoolObjectSet<VNCFBitrate, INCFBitrate>
    internal partial class NCFBitrateSetBase : BitrateSetBase, System.Collections.IEnumerable, IDisposable
    {
        #region Fields

        /// <summary>
        /// Ordered backing list that every other member reads; the constructor creates it empty.
        /// </summary>
        protected List<INCFBitrate> m_refObjects;

        /// <summary>
        /// Membership map whose values BuildObjectIndex always writes as 0.
        /// </summary>
        protected Dictionary<ICOMdbLibObject, Int32> m_refObjectIndex;

        /// <summary>
        /// Each string or number key maps to a list, allowing several bitrates per key.
        /// </summary>
        protected Dictionary<String, List<INCFBitrate>> m_refStringIndex1;

        protected Dictionary<String, List<INCFBitrate>> m_refStringIndex2;

        protected Dictionary<String, List<INCFBitrate>> m_refStringIndex3;

        protected Dictionary<String, List<INCFBitrate>> m_refStringIndex4;

        protected Dictionary<UInt32, List<INCFBitrate>> m_refNumberIndex1;

        protected Dictionary<UInt32, List<INCFBitrate>> m_refNumberIndex2;

        /// <summary>
        /// Maps each unique key to exactly one bitrate.
        /// </summary>
        protected Dictionary<UInt32, INCFBitrate> m_refUniqueKeyIndex;

        protected Dictionary<Int64, List<INCFBitrate>> m_refLargeNumberIndex1;

        /// <summary>
        /// Declared int so Interlocked.Exchange can set them atomically. Any nonzero value reads as
        /// true.
        /// </summary>
        protected int m_bInitialized;
        protected int m_bIsManuallyFilled;
        protected int m_bIsReadWriteList;
        protected int m_bInitializationInProgress;

        /// <summary>
        /// Set to 1 only after the corresponding dictionary is in place.
        /// </summary>
        protected int m_bObjectIndexInitialized;
        protected int m_bStringIndex1Initialized;
        protected int m_bStringIndex2Initialized;
        protected int m_bStringIndex3Initialized;
        protected int m_bStringIndex4Initialized;
        protected int m_bNumberIndex1Initialized;
        protected int m_bNumberIndex2Initialized;
        protected int m_bUniqueKeyIndexInitialized;
        protected int m_bLargeNumberIndex1Initialized;

        protected INCFBitrateSet m_refContainerSortedByStringIndex1Ascending;
        protected INCFBitrateSet m_refContainerSortedByStringIndex1Descending;
        protected INCFBitrateSet m_refContainerSortedByStringIndex2Ascending;
        protected INCFBitrateSet m_refContainerSortedByStringIndex2Descending;
        protected INCFBitrateSet m_refContainerSortedByStringIndex3Ascending;
        protected INCFBitrateSet m_refContainerSortedByStringIndex3Descending;
        protected INCFBitrateSet m_refContainerSortedByStringIndex4Ascending;
        protected INCFBitrateSet m_refContainerSortedByStringIndex4Descending;
        protected INCFBitrateSet m_refContainerSortedByNumberIndex1Ascending;
        protected INCFBitrateSet m_refContainerSortedByNumberIndex1Descending;
        protected INCFBitrateSet m_refContainerSortedByNumberIndex2Ascending;
        protected INCFBitrateSet m_refContainerSortedByNumberIndex2Descending;
        protected INCFBitrateSet m_refContainerSortedByLargeNumberIndex1Ascending;
        protected INCFBitrateSet m_refContainerSortedByLargeNumberIndex1Descending;
        #endregion
		#region ICOMdbLibObjSet-properties

        public virtual UInt32 Count
        {
            get
            {
                return (UInt32)m_refObjects.Count;
            }
        }

        [IndexerName("ObjectAt")]
        public virtual ICOMdbLibObject this[UInt32 index]
        {
            get    
            {
                // Past-the-end access returns null: with 4 bitrates, index 4 and UInt32.MaxValue
                // both return null. Passing the check also guarantees the Int32 cast below is in
                // range.
                if (index >= (UInt32)m_refObjects.Count)
                {
                    return null;
                }

                return (m_refObjects[(Int32)index]);
            }
        }
        #endregion
        #region ICOMdbLibObjSet-methods
		
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual Boolean ContainsObject(ICOMdbLibObject @object)
        {
            return (InternalContainsObject(@object));
        }

        public virtual ICOMdbLibObject GetObjectByUniqueKey(UInt32 uniqueKey)
        {
            return (InternalGetObjectByUniqueKeyIndex(uniqueKey));
        }

        /// <summary>
        /// Returns the live List enumerator, so changing the list mid-enumeration makes MoveNext
        /// throw.
        /// </summary>
        public virtual IEnumerator<INCFBitrate> GetEnumerator()
        {
            return (m_refObjects.GetEnumerator());
        }

        public virtual IEnumerator GetEnumeratorBase()
        {
            return (m_refObjects.GetEnumerator());
        }

        /// <summary>
        /// Routes IEnumerable through the virtual GetEnumeratorBase so subclass overrides take
        /// effect.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return (this.GetEnumeratorBase());
        }
		#endregion
        #region Constructor/Destructor

        /// <summary>
        /// Flags start at 0 and the list starts empty. The dictionaries stay null until a Build
        /// method fills them.
        /// </summary>
        protected NCFBitrateSetBase()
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
            
            m_refObjects = new List<INCFBitrate>();
        }

        #endregion
        #region Protected methods-varia

        
        [return: MarshalAs(UnmanagedType.U1)]
        protected bool IsInitialized()
        {
            // A read-write list is treated as initialized regardless of m_bInitialized.
            return ((m_bInitialized != 0) || (m_bIsReadWriteList != 0));            
        }

        protected void BuildObjectIndex()
        {
            // A fresh dictionary replaces m_refObjectIndex in one assignment after it is filled,
            // so readers see either the old index or the complete new one.
            Dictionary<ICOMdbLibObject, Int32> objectIndex = new Dictionary<ICOMdbLibObject, Int32>();
            IEnumerator<INCFBitrate> refEnum = m_refObjects.GetEnumerator();
            if (refEnum.MoveNext())
            {
                do
                {
                    // Duplicate references collapse into one key instead of throwing.
                    objectIndex[(ICOMdbLibObject) (refEnum.Current)] = (Int32)0;
                } while (refEnum.MoveNext());
            }
            m_refObjectIndex = objectIndex;
            // The full fence of Interlocked.Exchange orders the assignment above before the flag
            // becomes visible as 1.
            System.Threading.Interlocked.Exchange(ref m_bObjectIndexInitialized, 1);

        }

        protected void BuildUniqueKeyIndex()
        {
            Dictionary<UInt32, INCFBitrate> uniqueKeyIndex = new Dictionary<UInt32, INCFBitrate>();
            IEnumerator<INCFBitrate> refEnum = m_refObjects.GetEnumerator();
            if (refEnum.MoveNext())
            {
                do
                {
                    // If two bitrates share UniqueKey 12, the later one in the list replaces the
                    // earlier. An empty list yields an empty map with the flag still set.
                    uniqueKeyIndex[(UInt32)(refEnum.Current.UniqueKey)] = refEnum.Current;
                } while (refEnum.MoveNext());
            }

            m_refUniqueKeyIndex = uniqueKeyIndex;
            System.Threading.Interlocked.Exchange(ref m_bUniqueKeyIndexInitialized, 1);

        }
        #endregion
        #region IDisposable
        /// <summary>
        /// Empty virtual hook that subclasses can override; Dispose() calls it with true and then
        /// suppresses finalization.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
#endregion
#region VNCFBitrateSet
    /// <summary>
    /// Adds INCFBitrate-typed access. Both get_Item and the NCFBitrate indexer go through
    /// InternalGetObject rather than the base's null-returning ObjectAt path.
    /// </summary>
    internal class VNCFBitrateSet : NCFBitrateSetBase, INCFBitrateSet
    {
        public VNCFBitrateSet()
            : base()
        {
        }
		#region INCFBitrateSet

        /// <summary>
        /// SpecialName exposes this method as an accessor named get_Item, since IndexerName below
        /// renames the typed indexer.
        /// </summary>
        [SpecialName]
        public virtual INCFBitrate get_Item(UInt32 index)
        {
            return (InternalGetObject((Int32)index));
        }

        [IndexerName("NCFBitrate")]
        public virtual INCFBitrate this[UInt32 index]
        {
            get
            {
                return (InternalGetObject((Int32)index));
            }
        }
		#endregion

    }
#endregion
}
