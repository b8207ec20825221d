/*
 * Two parallel collection bases keep ordered lists of XCP sub frame extensions and XCP protected
 * resources, and two set classes expose those lists through typed indexers. Each base stores its
 * items in m_refObjects; Count, the ObjectAt indexer and the enumerators read that list directly.
 * BuildObjectIndex and BuildUniqueKeyIndex scan the list, publish a lookup dictionary and then set
 * a flag with Interlocked.Exchange. Membership tests, unique-key lookup and the typed indexers
 * delegate to InternalContainsObject, InternalGetObjectByUniqueKeyIndex and InternalGetObject. The
 * protected-resource class repeats the sub frame class member for member.
 */
using System.Collections;
using System.Collections.Generic;

namespace NET
{
	#region NET Base Collection Classes

	internal partial class SubFrameExtensionCollection : SubFrameExtensionBase, System.Collections.IEnumerable, System.IDisposable
	{
		#region Parent Componenets
		/// <summary>
		/// The only container the constructor creates; the dictionaries and sorted containers below
		/// stay null until something assigns them.
		/// </summary>
		protected List<Vector.COMdbLib.IXCPSubFrameExtension> m_refObjects;
		/// <summary>
		/// Used as a membership set: BuildObjectIndex stores 0 for every key, so only whether a key
		/// is present matters.
		/// </summary>
		protected Dictionary<Vector.COMdbLib.ICOMdbLibObject, int> m_refObjectIndex;
		protected Dictionary<string, List<Vector.COMdbLib.IXCPSubFrameExtension>> m_refStringIndex1;
		protected Dictionary<string, List<Vector.COMdbLib.IXCPSubFrameExtension>> m_refStringIndex2;
		protected Dictionary<string, List<Vector.COMdbLib.IXCPSubFrameExtension>> m_refStringIndex3;
		protected Dictionary<string, List<Vector.COMdbLib.IXCPSubFrameExtension>> m_refStringIndex4;
		protected Dictionary<uint, List<Vector.COMdbLib.IXCPSubFrameExtension>> m_refNumberIndex1;
		protected Dictionary<uint, List<Vector.COMdbLib.IXCPSubFrameExtension>> m_refNumberIndex2;
		/// <summary>
		/// Holds one object per key, unlike the list-valued indexes above; when keys repeat, the
		/// later item replaces the earlier one.
		/// </summary>
		protected Dictionary<uint, Vector.COMdbLib.IXCPSubFrameExtension> m_refUniqueKeyIndex;
		protected Dictionary<long, List<Vector.COMdbLib.IXCPSubFrameExtension>> m_refLargeNumberIndex1;

		/// <summary>
		/// All the flags are ints because Interlocked.Exchange has an int overload but no bool
		/// overload; 0 means false.
		/// </summary>
		protected int m_bInitialized;
		protected int m_bIsManuallyFilled;
		/// <summary>
		/// IsInitialized treats a read-write list as initialized even when m_bInitialized is still
		/// 0.
		/// </summary>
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

		//-------------------------------------------------------------
		// Sorted Container
		//-------------------------------------------------------------
		protected Vector.COMdbLib.IXCPSubFrameExtensionSet m_refContainerSortedByStringIndex1Ascending;
		/// <summary>
		/// This field and the ascending one above it are never set by the constructor, so they
		/// start as null.
		/// </summary>
		protected Vector.COMdbLib.IXCPSubFrameExtensionSet m_refContainerSortedByStringIndex1Descending;
		protected Vector.COMdbLib.IXCPSubFrameExtensionSet m_refContainerSortedByStringIndex2Ascending;
		protected Vector.COMdbLib.IXCPSubFrameExtensionSet m_refContainerSortedByStringIndex2Descending;
		protected Vector.COMdbLib.IXCPSubFrameExtensionSet m_refContainerSortedByStringIndex3Ascending;
		protected Vector.COMdbLib.IXCPSubFrameExtensionSet m_refContainerSortedByStringIndex3Descending;
		protected Vector.COMdbLib.IXCPSubFrameExtensionSet m_refContainerSortedByStringIndex4Ascending;
		protected Vector.COMdbLib.IXCPSubFrameExtensionSet m_refContainerSortedByStringIndex4Descending;
		protected Vector.COMdbLib.IXCPSubFrameExtensionSet m_refContainerSortedByNumberIndex1Ascending;
		protected Vector.COMdbLib.IXCPSubFrameExtensionSet m_refContainerSortedByNumberIndex1Descending;
		protected Vector.COMdbLib.IXCPSubFrameExtensionSet m_refContainerSortedByNumberIndex2Ascending;
		protected Vector.COMdbLib.IXCPSubFrameExtensionSet m_refContainerSortedByNumberIndex2Descending;

		protected Vector.COMdbLib.IXCPSubFrameExtensionSet m_refContainerSortedByLargeNumberIndex1Ascending;
		protected Vector.COMdbLib.IXCPSubFrameExtensionSet m_refContainerSortedByLargeNumberIndex1Descending;

		#endregion

		#region XxxSet Implementation

		/// <summary>
		/// The cast to uint cannot wrap, because List&lt;T&gt;.Count is never negative.
		/// </summary>
		public virtual uint Count
		{
			get
			{
				return (uint)m_refObjects.Count;
			}
		}

		/// <summary>
		/// IndexerName makes this indexer's metadata name ObjectAt instead of Item. Out-of-range
		/// indexes return null instead of throwing: with Count 3, both index 3 and uint.MaxValue
		/// fail the uint comparison before the int cast is reached.
		/// </summary>
		[System.Runtime.CompilerServices.IndexerName("ObjectAt")]
		public virtual Vector.COMdbLib.ICOMdbLibObject this[uint index]
		{
			get
			{
				if (index >= (uint)m_refObjects.Count)
					return null;
				return m_refObjects[(int)index];
			}
		}

		/// <summary>
		/// Does not consult m_refObjectIndex directly; the membership check is done by
		/// InternalContainsObject.
		/// </summary>
		public virtual bool ContainsObject(Vector.COMdbLib.ICOMdbLibObject @object)
		{
			return InternalContainsObject(@object);
		}

		public virtual Vector.COMdbLib.ICOMdbLibObject GetObjectByUniqueKey(uint uniqueKey)
		{
			return InternalGetObjectByUniqueKeyIndex(uniqueKey);
		}

		/// <summary>
		/// Returns List&lt;T&gt;'s own enumerator, which throws InvalidOperationException if
		/// m_refObjects is changed during enumeration.
		/// </summary>
		public virtual IEnumerator<Vector.COMdbLib.IXCPSubFrameExtension> GetEnumerator()
		{
			return m_refObjects.GetEnumerator();
		}
		public virtual IEnumerator GetEnumeratorBase()
		{
			return m_refObjects.GetEnumerator();
		}
		/// <summary>
		/// The explicit non-generic implementation goes through the virtual GetEnumeratorBase, so
		/// an override of that method also applies to foreach over IEnumerable.
		/// </summary>
		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumeratorBase();
		}

		/// <summary>
		/// Protected, so only derived set classes can create instances; every flag starts at 0 and
		/// the list starts empty.
		/// </summary>
		protected SubFrameExtensionCollection()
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
			m_refObjects = new List<Vector.COMdbLib.IXCPSubFrameExtension>();
		}

		/// <summary>
		/// Returns true when either the filled flag or the read-write flag is nonzero.
		/// </summary>
		protected bool IsInitialized()
		{
			return m_bInitialized != 0 || m_bIsReadWriteList != 0;
		}

		/// <summary>
		/// Builds a new dictionary in a local and then swaps it in. An empty list therefore yields
		/// an empty index with its flag set to 1, and an object listed twice occupies one key.
		/// </summary>
		protected void BuildObjectIndex()
		{
			Dictionary<Vector.COMdbLib.ICOMdbLibObject, int> objectIndex = new Dictionary<Vector.COMdbLib.ICOMdbLibObject, int>();
			IEnumerator<Vector.COMdbLib.IXCPSubFrameExtension> refIterator = m_refObjects.GetEnumerator();
			if (refIterator.MoveNext() == true)
			{
				do
				{
					objectIndex[refIterator.Current] = 0;
				}
				while(refIterator.MoveNext() == true);
			}
			m_refObjectIndex = objectIndex;
			// The flag is raised only after the field assignment, and Interlocked.Exchange acts as
			// a full fence, so a reader that sees the flag as 1 also sees the new dictionary.
			System.Threading.Interlocked.Exchange(ref m_bObjectIndexInitialized, 1);
		}

		protected void BuildUniqueKeyIndex()
		{
			Dictionary<uint, Vector.COMdbLib.IXCPSubFrameExtension> uniqueKeyIndex = new Dictionary<uint, Vector.COMdbLib.IXCPSubFrameExtension>();
			IEnumerator<Vector.COMdbLib.IXCPSubFrameExtension> refIterator = m_refObjects.GetEnumerator();
			if (refIterator.MoveNext() == true)
			{
				do
				{
					// Uses the indexer rather than Add, so duplicate keys overwrite instead of
					// throwing. For example, keys 7, 9 and 7 give two entries, and key 7 maps to
					// the third item. A null item would throw NullReferenceException when
					// UniqueKey is read.
					uniqueKeyIndex[refIterator.Current.UniqueKey] = refIterator.Current;
				}
				while(refIterator.MoveNext() == true);
			}
			m_refUniqueKeyIndex = uniqueKeyIndex;
			// Set after m_refUniqueKeyIndex is assigned, in the same order and for the same reason
			// as in BuildObjectIndex.
			System.Threading.Interlocked.Exchange(ref m_bUniqueKeyIndexInitialized, 1);
		}

		/// <summary>
		/// Nothing is released here; derived classes may override this method.
		/// </summary>
		protected virtual void Dispose(bool isDisposing)
		{
		}

		#endregion

		public void Dispose()
		{
			Dispose(true);
			System.GC.SuppressFinalize(this);
		}
	}

	internal partial class ProtectedResourceCollection : ProtectedResourceBase, System.Collections.IEnumerable, System.IDisposable
	{
		#region Parent Componenets
		/// <summary>
		/// Backing list for protected resources; it plays the same role as the list in the sub
		/// frame collection.
		/// </summary>
		protected List<Vector.COMdbLib.IXCPProtectedResource> m_refObjects;
		protected Dictionary<Vector.COMdbLib.ICOMdbLibObject, int> m_refObjectIndex;
		protected Dictionary<string, List<Vector.COMdbLib.IXCPProtectedResource>> m_refStringIndex1;
		protected Dictionary<string, List<Vector.COMdbLib.IXCPProtectedResource>> m_refStringIndex2;
		protected Dictionary<string, List<Vector.COMdbLib.IXCPProtectedResource>> m_refStringIndex3;
		protected Dictionary<string, List<Vector.COMdbLib.IXCPProtectedResource>> m_refStringIndex4;
		protected Dictionary<uint, List<Vector.COMdbLib.IXCPProtectedResource>> m_refNumberIndex1;
		protected Dictionary<uint, List<Vector.COMdbLib.IXCPProtectedResource>> m_refNumberIndex2;
		/// <summary>
		/// Holds one resource per unique key; on duplicate keys, the later item wins.
		/// </summary>
		protected Dictionary<uint, Vector.COMdbLib.IXCPProtectedResource> m_refUniqueKeyIndex;
		protected Dictionary<long, List<Vector.COMdbLib.IXCPProtectedResource>> m_refLargeNumberIndex1;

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

		//-------------------------------------------------------------
		// Sorted Container
		//-------------------------------------------------------------
		protected Vector.COMdbLib.IXCPProtectedResourceSet m_refContainerSortedByStringIndex1Ascending;
		protected Vector.COMdbLib.IXCPProtectedResourceSet m_refContainerSortedByStringIndex1Descending;
		protected Vector.COMdbLib.IXCPProtectedResourceSet m_refContainerSortedByStringIndex2Ascending;
		protected Vector.COMdbLib.IXCPProtectedResourceSet m_refContainerSortedByStringIndex2Descending;
		protected Vector.COMdbLib.IXCPProtectedResourceSet m_refContainerSortedByStringIndex3Ascending;
		protected Vector.COMdbLib.IXCPProtectedResourceSet m_refContainerSortedByStringIndex3Descending;
		protected Vector.COMdbLib.IXCPProtectedResourceSet m_refContainerSortedByStringIndex4Ascending;
		protected Vector.COMdbLib.IXCPProtectedResourceSet m_refContainerSortedByStringIndex4Descending;
		protected Vector.COMdbLib.IXCPProtectedResourceSet m_refContainerSortedByNumberIndex1Ascending;
		protected Vector.COMdbLib.IXCPProtectedResourceSet m_refContainerSortedByNumberIndex1Descending;
		protected Vector.COMdbLib.IXCPProtectedResourceSet m_refContainerSortedByNumberIndex2Ascending;
		protected Vector.COMdbLib.IXCPProtectedResourceSet m_refContainerSortedByNumberIndex2Descending;

		protected Vector.COMdbLib.IXCPProtectedResourceSet m_refContainerSortedByLargeNumberIndex1Ascending;
		protected Vector.COMdbLib.IXCPProtectedResourceSet m_refContainerSortedByLargeNumberIndex1Descending;

		#endregion

		#region XxxSet Implementation

		public virtual uint Count
		{
			get
			{
				return (uint)m_refObjects.Count;
			}
		}

		[System.Runtime.CompilerServices.IndexerName("ObjectAt")]
		public virtual Vector.COMdbLib.ICOMdbLibObject this[uint index]
		{
			get
			{
				// Returns null instead of throwing for any index at or beyond Count, including
				// values above int.MaxValue.
				if (index >= (uint)m_refObjects.Count)
					return null;
				return m_refObjects[(int)index];
			}
		}

		public virtual bool ContainsObject(Vector.COMdbLib.ICOMdbLibObject @object)
		{
			return InternalContainsObject(@object);
		}

		public virtual Vector.COMdbLib.ICOMdbLibObject GetObjectByUniqueKey(uint uniqueKey)
		{
			return InternalGetObjectByUniqueKeyIndex(uniqueKey);
		}

		public virtual IEnumerator<Vector.COMdbLib.IXCPProtectedResource> GetEnumerator()
		{
			return m_refObjects.GetEnumerator();
		}
		public virtual IEnumerator GetEnumeratorBase()
		{
			return m_refObjects.GetEnumerator();
		}
		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumeratorBase();
		}

		protected ProtectedResourceCollection()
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
			m_refObjects = new List<Vector.COMdbLib.IXCPProtectedResource>();
		}

		protected bool IsInitialized()
		{
			return m_bInitialized != 0 || m_bIsReadWriteList != 0;
		}

		protected void BuildObjectIndex()
		{
			// Every value is 0 and the keys form a membership set; the flag is raised only after
			// the dictionary is published.
			Dictionary<Vector.COMdbLib.ICOMdbLibObject, int> objectIndex = new Dictionary<Vector.COMdbLib.ICOMdbLibObject, int>();
			IEnumerator<Vector.COMdbLib.IXCPProtectedResource> refIterator = m_refObjects.GetEnumerator();
			if (refIterator.MoveNext() == true)
			{
				do
				{
					objectIndex[refIterator.Current] = 0;
				}
				while(refIterator.MoveNext() == true);
			}
			m_refObjectIndex = objectIndex;
			System.Threading.Interlocked.Exchange(ref m_bObjectIndexInitialized, 1);
		}

		protected void BuildUniqueKeyIndex()
		{
			Dictionary<uint, Vector.COMdbLib.IXCPProtectedResource> uniqueKeyIndex = new Dictionary<uint, Vector.COMdbLib.IXCPProtectedResource>();
			IEnumerator<Vector.COMdbLib.IXCPProtectedResource> refIterator = m_refObjects.GetEnumerator();
			if (refIterator.MoveNext() == true)
			{
				do
				{
					// Duplicate UniqueKey values overwrite earlier entries rather than throwing.
					uniqueKeyIndex[refIterator.Current.UniqueKey] = refIterator.Current;
				}
				while(refIterator.MoveNext() == true);
			}
			m_refUniqueKeyIndex = uniqueKeyIndex;
			System.Threading.Interlocked.Exchange(ref m_bUniqueKeyIndexInitialized, 1);
		}

		protected virtual void Dispose(bool isDisposing)
		{
		}

		#endregion

		public void Dispose()
		{
			Dispose(true);
			System.GC.SuppressFinalize(this);
		}
	}

	#endregion

	#region NET Derived Collection Classes

	/// <summary>
	/// The typed indexer uses new to hide the ObjectAt indexer of the base, under the metadata name
	/// XCPSubFrameExtension. get_Item and the indexer both forward to InternalGetObject.
	/// </summary>
	internal class VXCPSubFrameExtensionSet : SubFrameExtensionCollection, Vector.COMdbLib.IXCPSubFrameExtensionSet
	{
		public VXCPSubFrameExtensionSet()
		{
		}

		public virtual Vector.COMdbLib.IXCPSubFrameExtension get_Item(uint index)
		{
			// The uint-to-int cast is unchecked by default, so an index such as 0x80000000 reaches
			// InternalGetObject as int.MinValue.
			return InternalGetObject((int)index);
		}

		[System.Runtime.CompilerServices.IndexerName("XCPSubFrameExtension")]
		public new virtual Vector.COMdbLib.IXCPSubFrameExtension this[uint index]
		{
			get
			{
				return InternalGetObject((int)index);
			}
		}
	}

	/// <summary>
	/// Mirrors VXCPSubFrameExtensionSet for protected resources; its typed indexer is named
	/// XCPProtectedResource.
	/// </summary>
	internal class VXCPProtectedResourceSet : ProtectedResourceCollection, Vector.COMdbLib.IXCPProtectedResourceSet
	{
		public VXCPProtectedResourceSet()
		{
		}

		public virtual Vector.COMdbLib.IXCPProtectedResource get_Item(uint index)
		{
			// Same unchecked uint-to-int cast as the sub frame set: indexes above int.MaxValue
			// arrive negative.
			return InternalGetObject((int)index);
		}

		[System.Runtime.CompilerServices.IndexerName("XCPProtectedResource")]
		public new virtual Vector.COMdbLib.IXCPProtectedResource this[uint index]
		{
			get
			{
				// Forwards to the same InternalGetObject call as get_Item, so both access paths
				// return the same result for a given index.
				return InternalGetObject((int)index);
			}
		}
	}
	#endregion
}
