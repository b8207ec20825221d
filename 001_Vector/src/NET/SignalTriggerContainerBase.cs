/*
 * Base storage for a set of signal triggers. A list keeps the members in order and backs Count,
 * the index getter and enumeration, and dictionaries built on request give lookup by object and by
 * unique key. Each builder fills a local dictionary, assigns it to its field and only then raises
 * its int flag with Interlocked.Exchange. ContainsObject and GetObjectByUniqueKey forward to
 * InternalContainsObject and InternalGetObjectByUniqueKeyIndex.
 */
namespace NET
{
  using System;
  using System.Collections;
  using System.Collections.Generic;
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;
  using System.Threading;
  using Vector.COMdbLib;

  internal partial class SignalTriggerContainerBase : SignalTriggerSetBase, System.Collections.IEnumerable, IDisposable
  {
    /// <summary>
    /// Ordered members; created empty in the constructor and read by every accessor and index
    /// builder here.
    /// </summary>
    protected List<ISignalTrigger> m_refObjects;
    /// <summary>
    /// Acts as a set: every key maps to 0, so only whether an object is present counts.
    /// </summary>
    protected Dictionary<ICOMdbLibObject, int> m_refObjectIndex;
    protected Dictionary<string, List<ISignalTrigger>> m_refStringIndex1;
    protected Dictionary<string, List<ISignalTrigger>> m_refStringIndex2;
    protected Dictionary<string, List<ISignalTrigger>> m_refStringIndex3;
    protected Dictionary<string, List<ISignalTrigger>> m_refStringIndex4;
    protected Dictionary<uint, List<ISignalTrigger>> m_refNumberIndex1;
    protected Dictionary<uint, List<ISignalTrigger>> m_refNumberIndex2;
    /// <summary>
    /// One signal trigger per unique key, filled by BuildUniqueKeyIndex.
    /// </summary>
    protected Dictionary<uint, ISignalTrigger> m_refUniqueKeyIndex;
    protected Dictionary<long, List<ISignalTrigger>> m_refLargeNumberIndex1;
    protected int m_bInitialized = 0;
    protected int m_bIsManuallyFilled = 0;
    protected int m_bIsReadWriteList = 0;
    protected int m_bInitializationInProgress = 0;
    /// <summary>
    /// Index flags are ints so the builders can raise them with Interlocked.Exchange; 0 means not
    /// built yet.
    /// </summary>
    protected int m_bObjectIndexInitialized = 0;
    protected int m_bStringIndex1Initialized = 0;
    protected int m_bStringIndex2Initialized = 0;
    protected int m_bStringIndex3Initialized = 0;
    protected int m_bStringIndex4Initialized = 0;
    protected int m_bNumberIndex1Initialized = 0;
    protected int m_bNumberIndex2Initialized = 0;
    protected int m_bUniqueKeyIndexInitialized = 0;
    protected int m_bLargeNumberIndex1Initialized = 0;
    protected ISignalTriggerSet m_refContainerSortedByStringIndex1Ascending;
    protected ISignalTriggerSet m_refContainerSortedByStringIndex1Descending;
    protected ISignalTriggerSet m_refContainerSortedByStringIndex2Ascending;
    protected ISignalTriggerSet m_refContainerSortedByStringIndex2Descending;
    protected ISignalTriggerSet m_refContainerSortedByStringIndex3Ascending;
    protected ISignalTriggerSet m_refContainerSortedByStringIndex3Descending;
    protected ISignalTriggerSet m_refContainerSortedByStringIndex4Ascending;
    protected ISignalTriggerSet m_refContainerSortedByStringIndex4Descending;
    protected ISignalTriggerSet m_refContainerSortedByNumberIndex1Ascending;
    protected ISignalTriggerSet m_refContainerSortedByNumberIndex1Descending;
    protected ISignalTriggerSet m_refContainerSortedByNumberIndex2Ascending;
    protected ISignalTriggerSet m_refContainerSortedByNumberIndex2Descending;
    protected ISignalTriggerSet m_refContainerSortedByLargeNumberIndex1Ascending;
    protected ISignalTriggerSet m_refContainerSortedByLargeNumberIndex1Descending;

    public virtual uint Count
    {
      get
      {
        // The list count is cast to uint to match the unsigned index of the indexer.
        return (uint) m_refObjects.Count;
      }
    }

    [IndexerName("ObjectAt")]
    public virtual ICOMdbLibObject this[uint index]
    {
      get
      {
        // An unsigned index needs only this upper-bound test: with 2 members, index 2 or higher
        // returns null rather than throwing.
        if (index >= m_refObjects.Count)
          return null;
        return m_refObjects[(int) index];
      }
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public virtual bool ContainsObject(ICOMdbLibObject @object)
    {
      return InternalContainsObject(@object);
    }

    public virtual ICOMdbLibObject GetObjectByUniqueKey(uint uniqueKey)
    {
      return InternalGetObjectByUniqueKeyIndex(uniqueKey);
    }

    public virtual IEnumerator<ISignalTrigger> GetEnumerator()
    {
      // Enumerates the live list; the List enumerator throws if the list changes while iterating.
      return m_refObjects.GetEnumerator();
    }

    public virtual IEnumerator GetEnumeratorBase()
    {
      return m_refObjects.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
      // Routes non-generic enumeration through the virtual GetEnumeratorBase so subclass overrides
      // apply.
      return GetEnumeratorBase();
    }

    protected SignalTriggerContainerBase()
    {
      m_refObjects = new List<ISignalTrigger>();
    }

    [return: MarshalAs(UnmanagedType.U1)]
    protected bool IsInitialized()
    {
      // Returns true when either flag is non-zero, so a read-write list counts as initialized even
      // with m_bInitialized still 0.
      if (m_bInitialized == 0 && m_bIsReadWriteList == 0)
        return false;
      return true;
    }

    protected void BuildObjectIndex()
    {
      // Built in a local so the field is only ever assigned a complete dictionary, with the flag
      // raised after that; repeated members end up as one key.
      Dictionary<ICOMdbLibObject, int> objectIndex = new Dictionary<ICOMdbLibObject, int>();
      foreach (ICOMdbLibObject mRefObject in m_refObjects)
        objectIndex[mRefObject] = 0;
      m_refObjectIndex = objectIndex;
      Interlocked.Exchange(ref m_bObjectIndexInitialized, 1);
    }

    protected void BuildUniqueKeyIndex()
    {
      Dictionary<uint, ISignalTrigger> uniqueKeyIndex = new Dictionary<uint, ISignalTrigger>();
      // A later member with the same UniqueKey replaces an earlier one: triggers X and Y both
      // keyed 4 leave 4 mapped to Y.
      foreach (ISignalTrigger mRefObject in m_refObjects)
        uniqueKeyIndex[mRefObject.UniqueKey] = mRefObject;
      m_refUniqueKeyIndex = uniqueKeyIndex;
      Interlocked.Exchange(ref m_bUniqueKeyIndexInitialized, 1);
    }

    /// <summary>
    /// Empty; nothing held here is released on disposal.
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
}
