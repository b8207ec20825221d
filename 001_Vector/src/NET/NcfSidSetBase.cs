/*
 * Holds a list of NCF SID objects together with lookup indexes. Count, the indexer and enumeration
 * read the list directly. BuildObjectIndex and BuildUniqueKeyIndex each fill a fresh dictionary,
 * assign it and then raise their flag with Interlocked.Exchange, so the flag is set only after its
 * dictionary. The remaining index dictionaries and sorted containers each have a flag that starts
 * at 0. VNCFSIDSet adds typed access by index through InternalGetObject.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Threading;
using System.Runtime.InteropServices;

using DataManagement;

using InternalStorage;

using Vector.COMdbLib;

namespace NET
{
  //**************************************************************************
  /// <summary>
  /// A base class used to wrap database lists that store database objects in a plain list.
  /// </summary>
  //**************************************************************************
  internal partial class NcfSidSetBase : IndexedObjectCollection, System.Collections.IEnumerable, IDisposable
  {
    //--- Private / protecteds ------------------------------------------------

    protected List<INCFSID> m_refObjects;
    /// <summary>
    /// Works as a membership set: the stored value is always 0, and lookups use the keys.
    /// </summary>
    protected Dictionary<ICOMdbLibObject, int> m_refObjectIndex;
    protected Dictionary<string, List<INCFSID>> m_refStringIndex1;
    protected Dictionary<string, List<INCFSID>> m_refStringIndex2;
    protected Dictionary<string, List<INCFSID>> m_refStringIndex3;
    protected Dictionary<string, List<INCFSID>> m_refStringIndex4;
    protected Dictionary<uint, List<INCFSID>> m_refNumberIndex1;
    protected Dictionary<uint, List<INCFSID>> m_refNumberIndex2;
    /// <summary>
    /// Holds one object per key, unlike the list-valued string and number indexes.
    /// </summary>
    protected Dictionary<uint, INCFSID> m_refUniqueKeyIndex;
    protected Dictionary<long, List<INCFSID>> m_refLargeNumberIndex1;

    // Flags in use via Interlocked APIs - need to be int
    protected int m_bInitialized; // 0 = false, > 0 = true
    protected int m_bIsManuallyFilled;
    /// <summary>
    /// A nonzero value is enough for IsInitialized to report true, independent of m_bInitialized.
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
    protected INCFSIDSet m_refContainerSortedByStringIndex1Ascending;
    protected INCFSIDSet m_refContainerSortedByStringIndex1Descending;
    protected INCFSIDSet m_refContainerSortedByStringIndex2Ascending;
    protected INCFSIDSet m_refContainerSortedByStringIndex2Descending;
    protected INCFSIDSet m_refContainerSortedByStringIndex3Ascending;
    protected INCFSIDSet m_refContainerSortedByStringIndex3Descending;
    protected INCFSIDSet m_refContainerSortedByStringIndex4Ascending;
    protected INCFSIDSet m_refContainerSortedByStringIndex4Descending;
    protected INCFSIDSet m_refContainerSortedByNumberIndex1Ascending;
    protected INCFSIDSet m_refContainerSortedByNumberIndex1Descending;
    protected INCFSIDSet m_refContainerSortedByNumberIndex2Ascending;
    protected INCFSIDSet m_refContainerSortedByNumberIndex2Descending;
    protected INCFSIDSet m_refContainerSortedByLargeNumberIndex1Ascending;
    protected INCFSIDSet m_refContainerSortedByLargeNumberIndex1Descending;
    //------------------------------------------------------------------------

    public virtual uint Count { get { return (uint)(m_refObjects.Count); } }

    /// <summary>
    /// Returns null for an index at or past Count rather than throwing. Example: with 2 objects,
    /// indexes 0 and 1 return objects and 2 returns null.
    /// </summary>
    [System.Runtime.CompilerServices.IndexerName("ObjectAt")]
    public virtual ICOMdbLibObject this[uint index] {
      get
      {
        if (index >= m_refObjects.Count) return null;

        return m_refObjects[(int)index];
      }
    }

    /// <summary>
    /// Marshalled as a single-byte boolean for COM interop.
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
    /// Hands out the list's enumerator directly; modifying m_refObjects while it is in use makes
    /// the next MoveNext throw.
    /// </summary>
    public virtual IEnumerator<INCFSID> GetEnumerator()
    {
      return m_refObjects.GetEnumerator();
    }

    public virtual IEnumerator GetEnumeratorBase()
    {
      return m_refObjects.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
      return GetEnumeratorBase();
    }

    //------ Implementation protected part

    protected NcfSidSetBase()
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

      // Created up front so Count and enumeration work on an empty set, giving 0 and nothing.
      m_refObjects = new System.Collections.Generic.List<INCFSID>();
    }

    [return: MarshalAs(UnmanagedType.U1)]
    protected bool IsInitialized()
    {
      // Either flag being nonzero is enough; a read-write list does not need m_bInitialized.
      return ((m_bInitialized != 0) || (m_bIsReadWriteList != 0));
    }

    protected void BuildObjectIndex()
    {
      // Built in a local first and swapped in afterwards. Repeated objects in the list become a
      // single key.
      System.Collections.Generic.Dictionary<ICOMdbLibObject, int> objectIndex = new System.Collections.Generic.Dictionary<ICOMdbLibObject, int>();
      IEnumerator<INCFSID> it = m_refObjects.GetEnumerator();

      if (it.MoveNext())
      {
        do
        {
          objectIndex[it.Current] = 0;
        } while (it.MoveNext());
      }

      m_refObjectIndex = objectIndex;
      // Raised only after m_refObjectIndex is assigned, so a reader that sees 1 finds the
      // dictionary in place.
      Interlocked.Exchange(ref m_bObjectIndexInitialized, 1);
    }

    protected void BuildUniqueKeyIndex()
    {
      Dictionary<uint, INCFSID> uniqueKeyIndex = new Dictionary<uint, INCFSID>();
      System.Collections.Generic.IEnumerator<INCFSID> it = m_refObjects.GetEnumerator();

      if (it.MoveNext())
      {
        do
        {
          // Indexer assignment tolerates repeated UniqueKey values, and the last object in list
          // order keeps the key. Example: keys 3, 3 map key 3 to the second object.
          uniqueKeyIndex[it.Current.UniqueKey] = it.Current;
        } while (it.MoveNext());
      }

      m_refUniqueKeyIndex = uniqueKeyIndex;
      Interlocked.Exchange(ref m_bUniqueKeyIndexInitialized, 1);
    }

    /// <summary>
    /// Empty here. Dispose() calls it with true and then suppresses finalization.
    /// </summary>
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
    }

    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }
  }

  //**************************************************************************
  /// <summary>
  /// Wraps a database node vector type that stores non-cluster elements physically in a plain list 
  /// and does not support a real ordering at all.
  /// Only searching is supported to improve read performance.
  /// </summary>
  //**************************************************************************
  internal class VNCFSIDSet : NcfSidSetBase, INCFSIDSet
  {
    //------ Implementation protected part

    public VNCFSIDSet()
    {
    }

    /// <summary>
    /// Same lookup as the NCFSID indexer: the uint index is cast to int for InternalGetObject.
    /// </summary>
    public virtual INCFSID get_Item(uint index)
    {
      return InternalGetObject((int)index);
    }

    [System.Runtime.CompilerServices.IndexerName("NCFSID")]
    public virtual INCFSID this[uint index] { get { return InternalGetObject((int)index); } }
  }
}
