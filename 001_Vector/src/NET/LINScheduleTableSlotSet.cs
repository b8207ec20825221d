/*
 * Keeps LIN schedule table slots in an ordered list and serves them to COMdbLib callers by count,
 * bounded position, enumeration, membership and unique key. Membership and key lookups go through
 * InternalContainsObject and InternalGetObjectByUniqueKeyIndex. BuildObjectIndex and
 * BuildUniqueKeyIndex derive dictionaries from the list and publish each one with an Interlocked
 * flag. VLINScheduleTableSlotSet, which LINScheduleTableBase fills through
 * InitializeFromPoolObjectRepList and then enumerates to total the cycle time, adds
 * ILINScheduleTableSlot-typed access.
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
#region VPoolObjectSet<VLINScheduleTableSlot, ILINScheduleTableSlot>
    internal partial class LINScheduleTableSlotSetBase : ObjectSetBase2, System.Collections.IEnumerable, IDisposable
    {
        #region Fields

        /// <summary>
        /// The single source of slots; enumeration follows this list's order.
        /// </summary>
        protected List<ILINScheduleTableSlot> m_refObjects;

        /// <summary>
        /// Used as a set: BuildObjectIndex writes 0 for every slot, so lookups care only whether a
        /// key exists.
        /// </summary>
        protected Dictionary<ICOMdbLibObject, Int32> m_refObjectIndex;

        /// <summary>
        /// Multi-valued maps in which each key may hold several slots in its list.
        /// </summary>
        protected Dictionary<String, List<ILINScheduleTableSlot>> m_refStringIndex1;

        protected Dictionary<String, List<ILINScheduleTableSlot>> m_refStringIndex2;

        protected Dictionary<String, List<ILINScheduleTableSlot>> m_refStringIndex3;

        protected Dictionary<String, List<ILINScheduleTableSlot>> m_refStringIndex4;

        protected Dictionary<UInt32, List<ILINScheduleTableSlot>> m_refNumberIndex1;

        protected Dictionary<UInt32, List<ILINScheduleTableSlot>> m_refNumberIndex2;

        /// <summary>
        /// Maps each key to one slot and is filled by BuildUniqueKeyIndex.
        /// </summary>
        protected Dictionary<UInt32, ILINScheduleTableSlot> m_refUniqueKeyIndex;

        protected Dictionary<Int64, List<ILINScheduleTableSlot>> m_refLargeNumberIndex1;

        /// <summary>
        /// Ints instead of bools so Interlocked.Exchange can update them. 0 means false.
        /// </summary>
        protected int m_bInitialized;
        protected int m_bIsManuallyFilled;
        protected int m_bIsReadWriteList;
        protected int m_bInitializationInProgress;

        /// <summary>
        /// Per-index readiness flags, raised only once the matching dictionary field is assigned.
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

        protected ILINScheduleTableSlotSet m_refContainerSortedByStringIndex1Ascending;
        protected ILINScheduleTableSlotSet m_refContainerSortedByStringIndex1Descending;
        protected ILINScheduleTableSlotSet m_refContainerSortedByStringIndex2Ascending;
        protected ILINScheduleTableSlotSet m_refContainerSortedByStringIndex2Descending;
        protected ILINScheduleTableSlotSet m_refContainerSortedByStringIndex3Ascending;
        protected ILINScheduleTableSlotSet m_refContainerSortedByStringIndex3Descending;
        protected ILINScheduleTableSlotSet m_refContainerSortedByStringIndex4Ascending;
        protected ILINScheduleTableSlotSet m_refContainerSortedByStringIndex4Descending;
        protected ILINScheduleTableSlotSet m_refContainerSortedByNumberIndex1Ascending;
        protected ILINScheduleTableSlotSet m_refContainerSortedByNumberIndex1Descending;
        protected ILINScheduleTableSlotSet m_refContainerSortedByNumberIndex2Ascending;
        protected ILINScheduleTableSlotSet m_refContainerSortedByNumberIndex2Descending;
        protected ILINScheduleTableSlotSet m_refContainerSortedByLargeNumberIndex1Ascending;
        protected ILINScheduleTableSlotSet m_refContainerSortedByLargeNumberIndex1Descending;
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
                // Returns null for an index at or past the end rather than throwing: with 2 slots,
                // indexes 0 and 1 return slots and index 2 returns null. The check also keeps the
                // Int32 cast in range.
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
        /// Both enumerators wrap the live list, so modifying m_refObjects during enumeration causes
        /// the List enumerator to throw.
        /// </summary>
        public virtual IEnumerator<ILINScheduleTableSlot> GetEnumerator()
        {
            return (m_refObjects.GetEnumerator());
        }

        public virtual IEnumerator GetEnumeratorBase()
        {
            return (m_refObjects.GetEnumerator());
        }

        /// <summary>
        /// Non-generic enumeration dispatches through the virtual GetEnumeratorBase, so overrides
        /// apply.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return (this.GetEnumeratorBase());
        }
		#endregion
        #region Constructor/Destructor

        /// <summary>
        /// All flags start at 0 and the list starts empty. The dictionary fields remain null until
        /// built.
        /// </summary>
        protected LINScheduleTableSlotSetBase()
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
            
            m_refObjects = new List<ILINScheduleTableSlot>();
        }

        #endregion
        #region Protected methods-varia

        
        [return: MarshalAs(UnmanagedType.U1)]
        protected bool IsInitialized()
        {
            // True when either flag is nonzero, so a read-write list counts as initialized.
            return ((m_bInitialized != 0) || (m_bIsReadWriteList != 0));            
        }

        protected void BuildObjectIndex()
        {
            // Built into a local and assigned in one step, so m_refObjectIndex never refers to a
            // partly filled dictionary.
            Dictionary<ICOMdbLibObject, Int32> objectIndex = new Dictionary<ICOMdbLibObject, Int32>();
            IEnumerator<ILINScheduleTableSlot> refEnum = m_refObjects.GetEnumerator();
            if (refEnum.MoveNext())
            {
                do
                {
                    // Assigning through the indexer tolerates a slot appearing twice and keeps one
                    // entry.
                    objectIndex[(ICOMdbLibObject) (refEnum.Current)] = (Int32)0;
                } while (refEnum.MoveNext());
            }
            m_refObjectIndex = objectIndex;
            // The flag is raised after publication. The fence from Interlocked.Exchange keeps the
            // assignment above ordered before it.
            System.Threading.Interlocked.Exchange(ref m_bObjectIndexInitialized, 1);

        }

        /// <summary>
        /// On an empty list, both Build methods still publish an empty dictionary and set their
        /// flag.
        /// </summary>
        protected void BuildUniqueKeyIndex()
        {
            Dictionary<UInt32, ILINScheduleTableSlot> uniqueKeyIndex = new Dictionary<UInt32, ILINScheduleTableSlot>();
            IEnumerator<ILINScheduleTableSlot> refEnum = m_refObjects.GetEnumerator();
            if (refEnum.MoveNext())
            {
                do
                {
                    // Duplicate UniqueKey values overwrite. With keys 4, 9, 4, the final map has 2
                    // entries and key 4 points at the third slot.
                    uniqueKeyIndex[(UInt32)(refEnum.Current.UniqueKey)] = refEnum.Current;
                } while (refEnum.MoveNext());
            }

            m_refUniqueKeyIndex = uniqueKeyIndex;
            System.Threading.Interlocked.Exchange(ref m_bUniqueKeyIndexInitialized, 1);

        }
        #endregion
        #region IDisposable
        /// <summary>
        /// No-op hook for subclasses; Dispose() calls it with true and then suppresses
        /// finalization.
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
#region VLINScheduleTableSlotSet
    /// <summary>
    /// Typed view of the slot list: get_Item and the LINScheduleTableSlot indexer return
    /// ILINScheduleTableSlot via InternalGetObject. The inherited ObjectAt indexer does its own
    /// bounds check instead.
    /// </summary>
    internal class VLINScheduleTableSlotSet : LINScheduleTableSlotSetBase, ILINScheduleTableSlotSet
    {
        public VLINScheduleTableSlotSet()
            : base()
        {
        }
		#region ILINScheduleTableSlotSet

        /// <summary>
        /// SpecialName gives an accessor-style method named get_Item next to the indexer below,
        /// which IndexerName renames.
        /// </summary>
        [SpecialName]
        public virtual ILINScheduleTableSlot get_Item(UInt32 index)
        {
            return (InternalGetObject((Int32)index));
        }

        [IndexerName("LINScheduleTableSlot")]
        public virtual ILINScheduleTableSlot this[UInt32 index]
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
