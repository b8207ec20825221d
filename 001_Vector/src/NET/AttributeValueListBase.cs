/*
 * Holds attribute values in a list and builds dictionary indexes over it. These are an object set,
 * one keyed by unique key and one grouping values by the name of their attribute definition
 * (string index 1). Each Build method fills a new dictionary from the current list, assigns it and
 * then raises its flag with Interlocked.Exchange. A fill from a pool record marks initialization
 * in progress, fills the list, calls ResetIndexes and then ManualFillCompleted. Count, the
 * indexer, lookups and enumeration work on the same list.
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
	internal partial class AttributeValueListBase : ObjectListBase, IDisposable, IEnumerable
	{
		/// <summary>
		/// The backing list; the indexer and enumerators follow its order, and so do the groups of
		/// each index as they are built.
		/// </summary>
		protected List<IAttributeValue> m_refObjects;

		/// <summary>
		/// A set: values are always 0 and only membership matters.
		/// </summary>
		protected Dictionary<ICOMdbLibObject, int> m_refObjectIndex;

		protected Dictionary<string, List<IAttributeValue>> m_refStringIndex1;

		protected Dictionary<string, List<IAttributeValue>> m_refStringIndex2;

		protected Dictionary<string, List<IAttributeValue>> m_refStringIndex3;

		protected Dictionary<string, List<IAttributeValue>> m_refStringIndex4;

		protected Dictionary<uint, List<IAttributeValue>> m_refNumberIndex1;

		protected Dictionary<uint, List<IAttributeValue>> m_refNumberIndex2;

		protected Dictionary<uint, IAttributeValue> m_refUniqueKeyIndex;

		protected Dictionary<long, List<IAttributeValue>> m_refLargeNumberIndex1;

		/// <summary>
		/// Int flags so Interlocked.Exchange can set them; non-zero means true.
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

		protected IAttributeValueSet m_refContainerSortedByStringIndex1Ascending;

		protected IAttributeValueSet m_refContainerSortedByStringIndex1Descending;

		protected IAttributeValueSet m_refContainerSortedByStringIndex2Ascending;

		protected IAttributeValueSet m_refContainerSortedByStringIndex2Descending;

		protected IAttributeValueSet m_refContainerSortedByStringIndex3Ascending;

		protected IAttributeValueSet m_refContainerSortedByStringIndex3Descending;

		protected IAttributeValueSet m_refContainerSortedByStringIndex4Ascending;

		protected IAttributeValueSet m_refContainerSortedByStringIndex4Descending;

		protected IAttributeValueSet m_refContainerSortedByNumberIndex1Ascending;

		protected IAttributeValueSet m_refContainerSortedByNumberIndex1Descending;

		protected IAttributeValueSet m_refContainerSortedByNumberIndex2Ascending;

		protected IAttributeValueSet m_refContainerSortedByNumberIndex2Descending;

		protected IAttributeValueSet m_refContainerSortedByLargeNumberIndex1Ascending;

		protected IAttributeValueSet m_refContainerSortedByLargeNumberIndex1Descending;

		public virtual uint Count
		{
			get
			{
				return (uint)this.m_refObjects.Count;
			}
		}

		[IndexerName("ObjectAt")]
		public virtual ICOMdbLibObject this[uint index]
		{
			get
			{
				ICOMdbLibObject result;
				// Past the end gives null, not an exception: with Count 2, index 2 or higher
				// returns null.
				if (index >= (uint)this.m_refObjects.Count)
				{
					result = null;
				}
				else
				{
					result = this.m_refObjects[(int)index];
				}
				return result;
			}
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool ContainsObject(ICOMdbLibObject @object)
		{
			return this.InternalContainsObject(@object);
		}

		public virtual ICOMdbLibObject GetObjectByUniqueKey(uint uniqueKey)
		{
			return this.InternalGetObjectByUniqueKeyIndex(uniqueKey);
		}

		public virtual IEnumerator<IAttributeValue> GetEnumerator()
		{
			// Changing the list while this enumerator is in use makes it throw
			// InvalidOperationException.
			return this.m_refObjects.GetEnumerator();
		}

		public virtual IEnumerator GetEnumeratorBase()
		{
			return this.m_refObjects.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumeratorBase();
		}

		protected AttributeValueListBase()
		{
			this.m_bInitialized = 0;
			this.m_bIsManuallyFilled = 0;
			this.m_bIsReadWriteList = 0;
			this.m_bInitializationInProgress = 0;
			this.m_bObjectIndexInitialized = 0;
			this.m_bStringIndex1Initialized = 0;
			this.m_bStringIndex2Initialized = 0;
			this.m_bStringIndex3Initialized = 0;
			this.m_bStringIndex4Initialized = 0;
			this.m_bNumberIndex1Initialized = 0;
			this.m_bNumberIndex2Initialized = 0;
			this.m_bUniqueKeyIndexInitialized = 0;
			this.m_bLargeNumberIndex1Initialized = 0;
			this.m_refObjects = new List<IAttributeValue>();
		}

		[return: MarshalAs(UnmanagedType.U1)]
		protected bool IsInitialized()
		{
			// Read-write lists count as initialized without a completed fill.
			return this.m_bInitialized != 0 || this.m_bIsReadWriteList != 0;
		}

		protected void BuildObjectIndex()
		{
			Dictionary<ICOMdbLibObject, int> objectIndex = new Dictionary<ICOMdbLibObject, int>();
			IEnumerator<IAttributeValue> enumerator = this.m_refObjects.GetEnumerator();
			if (enumerator.MoveNext())
			{
				do
				{
					// A value listed twice leaves one key.
					objectIndex[(ICOMdbLibObject)enumerator.Current] = 0;
				}
				while (enumerator.MoveNext());
			}
			this.m_refObjectIndex = objectIndex;
			// The full fence of Exchange makes the finished dictionary visible to any thread that
			// sees the flag.
			Interlocked.Exchange(ref this.m_bObjectIndexInitialized, 1);
		}

		protected void BuildUniqueKeyIndex()
		{
			Dictionary<uint, IAttributeValue> uniqueKeyIndex = new Dictionary<uint, IAttributeValue>();
			IEnumerator<IAttributeValue> enumerator = this.m_refObjects.GetEnumerator();
			if (enumerator.MoveNext())
			{
				do
				{
					// With a repeated unique key, the last value in list order is kept.
					uniqueKeyIndex[enumerator.Current.UniqueKey] = enumerator.Current;
				}
				while (enumerator.MoveNext());
			}
			this.m_refUniqueKeyIndex = uniqueKeyIndex;
			Interlocked.Exchange(ref this.m_bUniqueKeyIndexInitialized, 1);
		}

		/// <summary>
		/// Hook for derived classes; empty here.
		/// </summary>
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected void BuildStringIndex1()
		{
			Dictionary<string, List<IAttributeValue>> stringIndex1 = new Dictionary<string, List<IAttributeValue>>();
			IEnumerator<IAttributeValue> enumerator = this.m_refObjects.GetEnumerator();
			if (enumerator.MoveNext())
			{
				do
				{
					// Each value needs a non-null AttributeDefinition with a non-null Name. Values
					// of the same definition name share one list, in list order.
					string name = enumerator.Current.AttributeDefinition.Name;
					if (!stringIndex1.ContainsKey(name))
					{
						stringIndex1[name] = new List<IAttributeValue>();
					}
					stringIndex1[name].Add(enumerator.Current);
				}
				while (enumerator.MoveNext());
			}
			this.m_refStringIndex1 = stringIndex1;
			Interlocked.Exchange(ref this.m_bStringIndex1Initialized, 1);
		}

		// Full fill: the NET objects of the handles in a record's PoolObjectRepList.
		internal unsafe void InitializeFromPoolObjectRepList(DataManagement.IBusinessObjectLookupNET* boLookup, InternalStorage.PoolObject* record, InternalStorage.PoolObjectRepList* list)
		{
			// Raised first so the list reads as in progress during the fill.
			m_bInitializationInProgress = 1;
			FillFromPoolObjectRepList(m_refObjects, boLookup, record, list);
			ResetIndexes();
			ManualFillCompleted();
		}

		protected void SortByStringIndex1([MarshalAs(UnmanagedType.U1)] bool ascending)
		{
			// Reorders the backing list in place; positions from the indexer change, while groups
			// in indexes built earlier keep their order.
			this.m_refObjects.Sort(new AttributeValueComparer(ascending));
		}

		private IAttributeValue InternalGetObjectByStringIndex_X(Dictionary<string, List<IAttributeValue>> stringIndexContainer, string keyString)
		{
			IAttributeValue result;
			// Gives the first value in the key's group, or null for an unknown key or an empty
			// group. For example, two values of definition "Speed" give the one that came first
			// when the index was built.
			if (!stringIndexContainer.ContainsKey(keyString))
			{
				result = null;
			}
			else
			{
				IEnumerator<IAttributeValue> enumerator = stringIndexContainer[keyString].GetEnumerator();
				result = (enumerator.MoveNext() ? enumerator.Current : null);
			}
			return result;
		}
	}
}
