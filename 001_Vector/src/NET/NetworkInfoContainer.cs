/*
 * Holds network-info objects in one list and serves count, position lookup, enumeration,
 * membership and unique-key lookup from it. Two lookup dictionaries are built by walking the list
 * into a new dictionary and assigning it, after which the matching flag is raised through
 * Interlocked.Exchange. IsInitialized treats a read-write list as ready whatever its fill state.
 * Dispose follows the usual pattern of a virtual Dispose(bool) followed by finalizer suppression.
 */
using System;
using System.Collections.Generic;

namespace NET
{
  partial class NetworkInfoContainer : ContainerBase, System.Collections.IEnumerable, System.IDisposable

  {
    /// <summary>
    /// The single backing list; Count, the indexer and the enumerators read it directly, and both
    /// Build methods derive their dictionaries from it.
    /// </summary>
    protected List<Vector.COMdbLib.INetworkInfo> m_refObjects;

    // Dictionary for indexing by reference to object.
    protected Dictionary<Vector.COMdbLib.ICOMdbLibObject, int> m_refObjectIndex;

    // Dictionaries for indexing by string values.
    protected Dictionary<string, List<Vector.COMdbLib.INetworkInfo>> m_refStringIndex1;
    protected Dictionary<string, List<Vector.COMdbLib.INetworkInfo>> m_refStringIndex2;
    protected Dictionary<string, List<Vector.COMdbLib.INetworkInfo>> m_refStringIndex3;
    protected Dictionary<string, List<Vector.COMdbLib.INetworkInfo>> m_refStringIndex4;

    // Dictionaries for indexing by unsigned integer number values.
    protected Dictionary<uint, List<Vector.COMdbLib.INetworkInfo>> m_refNumberIndex1;
    protected Dictionary<uint, List<Vector.COMdbLib.INetworkInfo>> m_refNumberIndex2;

    // Dictionary for indexing by unique key.
    protected Dictionary<uint, Vector.COMdbLib.INetworkInfo> m_refUniqueKeyIndex;

    // Dictionaries for indexing by large number values (unsigned 32bit).
    protected Dictionary<long, List<Vector.COMdbLib.INetworkInfo>> m_refLargeNumberIndex1;

    // Flags indicating initialization status.
    protected int m_bInitialized;
    protected int m_bIsManuallyFilled;  // used for object lists we want to fill manually
    protected int m_bIsReadWriteList;   // object list can be changed (objects can be added/removed)
    protected int m_bInitializationInProgress;
    /// <summary>
    /// Stored as an int holding 0 or 1 because Interlocked.Exchange, which the Build methods use,
    /// needs an int location.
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

    // Sorted containers (sorted after an index). Only these objects will be returned.
    protected Vector.COMdbLib.INetworkInfoSet m_refContainerSortedByStringIndex1Ascending;
    protected Vector.COMdbLib.INetworkInfoSet m_refContainerSortedByStringIndex1Descending;
    protected Vector.COMdbLib.INetworkInfoSet m_refContainerSortedByStringIndex2Ascending;
    protected Vector.COMdbLib.INetworkInfoSet m_refContainerSortedByStringIndex2Descending;
    protected Vector.COMdbLib.INetworkInfoSet m_refContainerSortedByStringIndex3Ascending;
    protected Vector.COMdbLib.INetworkInfoSet m_refContainerSortedByStringIndex3Descending;
    protected Vector.COMdbLib.INetworkInfoSet m_refContainerSortedByStringIndex4Ascending;
    protected Vector.COMdbLib.INetworkInfoSet m_refContainerSortedByStringIndex4Descending;
    protected Vector.COMdbLib.INetworkInfoSet m_refContainerSortedByNumberIndex1Ascending;
    protected Vector.COMdbLib.INetworkInfoSet m_refContainerSortedByNumberIndex1Descending;
    protected Vector.COMdbLib.INetworkInfoSet m_refContainerSortedByNumberIndex2Ascending;
    protected Vector.COMdbLib.INetworkInfoSet m_refContainerSortedByNumberIndex2Descending;
    protected Vector.COMdbLib.INetworkInfoSet m_refContainerSortedByLargeNumberIndex1Ascending;
    protected Vector.COMdbLib.INetworkInfoSet m_refContainerSortedByLargeNumberIndex1Descending;


    //--- Constructor ---------------------------------------------------

    // Create empty object list
    protected NetworkInfoContainer() 
    {
      // Only the list is allocated; every flag is 0, and the dictionaries and sorted sets remain
      // null until they are assigned.
      m_bInitialized          = 0;
      m_bIsManuallyFilled     = 0;
      m_bIsReadWriteList      = 0;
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

      m_refObjects = new System.Collections.Generic.List<Vector.COMdbLib.INetworkInfo>();
    }

  
    //--- Definition of abstract interface -------------------------------

    public virtual uint Count
    {
        get
        {
          // The cast loses nothing because List.Count is never negative.
          return (uint) m_refObjects.Count; 
        }
    }

    [System.Runtime.CompilerServices.IndexerName("ObjectAt")]
    public virtual Vector.COMdbLib.ICOMdbLibObject this[uint index]
    {
        get
        {
          // An index at or past Count yields null, so on an empty list every index returns null.
          if (index >= m_refObjects.Count) return null;
          return (m_refObjects[(int) index]);
        }
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public virtual bool ContainsObject(Vector.COMdbLib.ICOMdbLibObject @object)
    {
      return InternalContainsObject(@object);
    }

    public virtual Vector.COMdbLib.ICOMdbLibObject GetObjectByUniqueKey(uint uniqueKey)
    {
      return InternalGetObjectByUniqueKeyIndex(uniqueKey);
    }

    //--- .NET specific code for implementing collection interfaces ----------

    public virtual System.Collections.Generic.IEnumerator<Vector.COMdbLib.INetworkInfo> GetEnumerator()

    {
      // Enumerates the live list, so changing the list while enumerating makes the enumerator
      // throw InvalidOperationException.
      return (System.Collections.Generic.IEnumerator<Vector.COMdbLib.INetworkInfo>)m_refObjects.GetEnumerator();
    }

    public virtual System.Collections.IEnumerator GetEnumeratorBase()
    {
      return (System.Collections.IEnumerator)m_refObjects.GetEnumerator();
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
         // Routes the non-generic interface through GetEnumeratorBase, which gives the same
         // elements in the same order as the generic enumerator.
         return this.GetEnumeratorBase();
    }


      //--- Internal implementation ----------------------------------------
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    protected bool IsInitialized()
    {
      // True when the container is initialized or when the list is read-write; a read-write list
      // needs no completed fill to count as ready.
      return ((m_bInitialized != 0) || (m_bIsReadWriteList != 0));
    }

    protected void BuildObjectIndex()
    {
      // 1. Create empty map
      Dictionary<Vector.COMdbLib.ICOMdbLibObject,int> objectIndex = new Dictionary<Vector.COMdbLib.ICOMdbLibObject,int>();

      // 2. Iterate over objects
      System.Collections.Generic.IEnumerator<Vector.COMdbLib.INetworkInfo> enumerator = (System.Collections.Generic.IEnumerator<Vector.COMdbLib.INetworkInfo>)m_refObjects.GetEnumerator();
      // For an empty list MoveNext fails at once and the dictionary stays empty. Each value is 0
      // and only the presence of a key matters; an object that appears twice takes one entry
      // because the indexer overwrites.
      if (enumerator.MoveNext())
        do
        {
          {
            // 2.a Insert into map with dummy value
            objectIndex[(Vector.COMdbLib.ICOMdbLibObject)enumerator.Current] = 0;
          }
        }
        while (enumerator.MoveNext());

      // 3. Mark index as initialized
      m_refObjectIndex = objectIndex;
      // The dictionary is assigned before the flag, and Interlocked.Exchange is a full fence, so a
      // reader that sees the flag at 1 also sees the completed dictionary.
      System.Threading.Interlocked.Exchange(ref m_bObjectIndexInitialized, 1);
    }

    // Build unique key index
    protected void BuildUniqueKeyIndex()
    {
      // 1. Create empty map
      Dictionary<uint, Vector.COMdbLib.INetworkInfo> uniqueKeyIndex = new Dictionary<uint, Vector.COMdbLib.INetworkInfo>();

      // 2. Iterate over objects
      System.Collections.Generic.IEnumerator<Vector.COMdbLib.INetworkInfo> enumerator = (System.Collections.Generic.IEnumerator<Vector.COMdbLib.INetworkInfo>)m_refObjects.GetEnumerator();
      // A UniqueKey seen twice ends up mapped to the later object in list order, because the
      // indexer replaces the entry where Add would throw.
      if (enumerator.MoveNext())
        do
        {
          {
            // 2.a Insert into map
            uniqueKeyIndex[enumerator.Current.UniqueKey] = enumerator.Current;
          }
        }
        while (enumerator.MoveNext());

      // 3. Mark index as initialized
      m_refUniqueKeyIndex = uniqueKeyIndex;
      System.Threading.Interlocked.Exchange(ref m_bUniqueKeyIndexInitialized, 1);
    }


    //--- Destructor ---------------------------------------
    private void ReleaseResources()
    {
    }

    protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
            this.ReleaseResources();
    }

    public void Dispose()
    {
        // Dispose(true) goes through the virtual overload so a derived override runs;
        // SuppressFinalize follows so the object skips finalization.
        this.Dispose(true);
        System.GC.SuppressFinalize(this);
    }
  }
}
