/*
 * Holds an ordered list of event-controlled timing objects and exposes it by count, by a
 * bounds-checked position lookup, by containment and unique-key queries, and by enumeration.
 * Construction allocates just the empty list; each lookup dictionary is null until its Build
 * method creates it from the list and then sets the matching flag. VEventControlledTimingSet adds
 * typed access by position on top of this base. Dispose forwards to a virtual hook that is empty
 * here.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using Vector.COMdbLib;

namespace NET
{
	internal partial class EventControlledTimingCollectionBase : EventTimingSetBase, System.Collections.IEnumerable, IDisposable
	{
		/// <summary>
		/// The ordered list that the Build methods read from; position in it is what the indexers
		/// use.
		/// </summary>
		protected List<IEventControlledTiming> m_refObjects;
		/// <summary>
		/// Acts as a set of members: every value stored by BuildObjectIndex is 0, so lookups depend
		/// only on whether the key exists.
		/// </summary>
		protected Dictionary<ICOMdbLibObject, int> m_refObjectIndex;
		/// <summary>
		/// Each string or number key can lead to several objects through its list;
		/// m_refUniqueKeyIndex, by contrast, holds exactly one object per key.
		/// </summary>
		protected Dictionary<string, List<IEventControlledTiming>> m_refStringIndex1;
		protected Dictionary<string, List<IEventControlledTiming>> m_refStringIndex2;
		protected Dictionary<string, List<IEventControlledTiming>> m_refStringIndex3;
		protected Dictionary<string, List<IEventControlledTiming>> m_refStringIndex4;
		protected Dictionary<uint, List<IEventControlledTiming>> m_refNumberIndex1;
		protected Dictionary<uint, List<IEventControlledTiming>> m_refNumberIndex2;
		protected Dictionary<uint, IEventControlledTiming> m_refUniqueKeyIndex;
		protected Dictionary<long, List<IEventControlledTiming>> m_refLargeNumberIndex1;
		/// <summary>
		/// Stored as int so each flag can go to Interlocked.Exchange by ref, which has no bool
		/// overload; any nonzero value counts as set.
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
		/// Sorted views, one per index in each direction; nothing in the constructor assigns them,
		/// so they begin null.
		/// </summary>
		protected IEventControlledTimingSet m_refContainerSortedByStringIndex1Ascending;
		protected IEventControlledTimingSet m_refContainerSortedByStringIndex1Descending;
		protected IEventControlledTimingSet m_refContainerSortedByStringIndex2Ascending;
		protected IEventControlledTimingSet m_refContainerSortedByStringIndex2Descending;
		protected IEventControlledTimingSet m_refContainerSortedByStringIndex3Ascending;
		protected IEventControlledTimingSet m_refContainerSortedByStringIndex3Descending;
		protected IEventControlledTimingSet m_refContainerSortedByStringIndex4Ascending;
		protected IEventControlledTimingSet m_refContainerSortedByStringIndex4Descending;
		protected IEventControlledTimingSet m_refContainerSortedByNumberIndex1Ascending;
		protected IEventControlledTimingSet m_refContainerSortedByNumberIndex1Descending;
		protected IEventControlledTimingSet m_refContainerSortedByNumberIndex2Ascending;
		protected IEventControlledTimingSet m_refContainerSortedByNumberIndex2Descending;
		protected IEventControlledTimingSet m_refContainerSortedByLargeNumberIndex1Ascending;
		protected IEventControlledTimingSet m_refContainerSortedByLargeNumberIndex1Descending;

		public virtual uint Count
		{
			get
			{
				return (uint)m_refObjects.Count;
			}
		}

		/// <summary>
		/// IndexerName publishes this indexer as ObjectAt instead of Item. Out-of-range positions
		/// give null instead of an exception: for a list of two, index 1 returns the second object
		/// and index 2 returns null. The comparison is done in long, so the later int cast only
		/// sees positions already below Count.
		/// </summary>
		[IndexerName("ObjectAt")]
		public virtual ICOMdbLibObject this[uint index]
		{
			get
			{
				if (index >= m_refObjects.Count)
				{
					return null;
				}
				return m_refObjects[(int)index];
			}
		}

		/// <summary>
		/// The U1 return marshalling presents the bool to interop callers as a single byte.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool ContainsObject(ICOMdbLibObject @object)
		{
			return InternalContainsObject(@object);
		}

		public virtual ICOMdbLibObject GetObjectByUniqueKey(uint uniqueKey)
		{
			return InternalGetObjectByUniqueKeyIndex(uniqueKey);
		}

		/// <summary>
		/// Returns the live list enumerator, so changing the list while a caller is iterating
		/// causes InvalidOperationException on the next MoveNext.
		/// </summary>
		public virtual IEnumerator<IEventControlledTiming> GetEnumerator()
		{
			return m_refObjects.GetEnumerator();
		}

		public virtual IEnumerator GetEnumeratorBase()
		{
			return ((IEnumerable<IEventControlledTiming>)m_refObjects).GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumeratorBase();
		}

		/// <summary>
		/// Apart from the new list, nothing is created, so every index and sorted-set field is null
		/// and every flag reports not built.
		/// </summary>
		protected EventControlledTimingCollectionBase()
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
			m_refObjects = new List<IEventControlledTiming>();
		}

		[return: MarshalAs(UnmanagedType.U1)]
		protected bool IsInitialized()
		{
			// Returns true when either flag is set; m_bIsReadWriteList alone is enough even if
			// m_bInitialized is 0.
			return (byte)((m_bInitialized != 0 || m_bIsReadWriteList != 0) ? 1u : 0u) != 0;
		}

		protected void BuildObjectIndex()
		{
			// Building into a local and assigning it only at the end keeps the field from ever
			// exposing a partly filled index; the Interlocked.Exchange that follows is a full
			// fence, so the store is ordered before the flag turns 1. Duplicate entries in the
			// list end up as one key because indexer assignment overwrites.
			Dictionary<ICOMdbLibObject, int> objectIndex = new Dictionary<ICOMdbLibObject, int>();
			IEnumerator<IEventControlledTiming> enumerator = m_refObjects.GetEnumerator();
			if (enumerator.MoveNext())
			{
				do
				{
					objectIndex[enumerator.Current] = 0;
				}
				while (enumerator.MoveNext());
			}
			m_refObjectIndex = objectIndex;
			Interlocked.Exchange(ref m_bObjectIndexInitialized, 1);
		}

		protected void BuildUniqueKeyIndex()
		{
			// Keys that repeat keep the last object seen in list order: for X keyed 3 followed by
			// Y keyed 3, the lookup for 3 returns Y. The finished dictionary is assigned before
			// the flag is raised, as with the object index.
			Dictionary<uint, IEventControlledTiming> uniqueKeyIndex = new Dictionary<uint, IEventControlledTiming>();
			IEnumerator<IEventControlledTiming> enumerator = m_refObjects.GetEnumerator();
			if (enumerator.MoveNext())
			{
				do
				{
					uniqueKeyIndex[enumerator.Current.UniqueKey] = enumerator.Current;
				}
				while (enumerator.MoveNext());
			}
			m_refUniqueKeyIndex = uniqueKeyIndex;
			Interlocked.Exchange(ref m_bUniqueKeyIndexInitialized, 1);
		}

		/// <summary>
		/// Virtual hook for subclasses; nothing is released here.
		/// </summary>
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
		}

		public void Dispose()
		{
			Dispose(disposing: true);
			// Skips finalization for this object because Dispose has already run.
			GC.SuppressFinalize(this);
		}
	}
	internal class VEventControlledTimingSet : EventControlledTimingCollectionBase, IEventControlledTimingSet
	{
		/// <summary>
		/// Both typed accessors pass the uint position to InternalGetObject after an unchecked int
		/// cast, so a value such as 4294967295 arrives as -1 in the default context; unlike
		/// ObjectAt, no range test happens here.
		/// </summary>
		[SpecialName]
		public virtual IEventControlledTiming get_Item(uint index)
		{
			return InternalGetObject((int)index);
		}

		[IndexerName("EventControlledTiming")]
		public virtual IEventControlledTiming this[uint index]
		{
			get
			{
				return InternalGetObject((int)index);
			}
		}

		public VEventControlledTimingSet()
		{
		}
	}
}
