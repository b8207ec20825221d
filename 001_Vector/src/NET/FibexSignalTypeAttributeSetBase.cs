/*
 * Two helpers live here. SignalOptionalValues answers optional signal properties straight from a
 * native signal record. Each getter tests one bit of the int flag word at byte offset 132, then
 * either copies the value out or returns the environment's not-available result.
 * FibexSignalTypeAttributeSetBase keeps attribute objects in one list, m_refObjects, and builds
 * lookup dictionaries from it on demand, each published with its own Initialized flag. The list is
 * filled once from a native pool list, or filled manually and closed with ManualFillCompleted;
 * either way, IsInitialized then reports true.
 */
namespace NET
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using DataManagement;
    using InternalStorage.Common;
    using Vector.COMdbLib;

    /// <summary>
    /// Holds the native signal record pointer and the environment that creates result objects. The
    /// parameterless constructor leaves both null, so InitializeDataLink must run before any
    /// getter, because the getters dereference m_pSignal without a check.
    /// </summary>
    internal class SignalOptionalValues
    {
        private unsafe Signal* m_pSignal;
        private IDatabaseEnvironmentNET m_DatabaseEnvironmentNET;


        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual unsafe IOptionalPropertyResult GetDefaultValue(ref long val)
        {
            Signal* pSignal = m_pSignal;
            
            // Bit 1 of the flag word marks the default value as present. Without it, the caller's
            // val is left unchanged and only the not-available result comes back.
            if((*(int*)((byte*)pSignal + 132) & 1) == 0)
            {
                return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_NotAvailable();
            }
            
            // The 64-bit value sits at byte offset 92. The three long fields read by these getters
            // lie 8 bytes apart, at 92, 100 and 108.
            val = *(long*)((byte*)pSignal + 92);
            
            return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_Available();
        }


        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual unsafe IOptionalPropertyResult GetNotValidValueUpperLimit(ref long val)
        {
            Signal* pSignal = m_pSignal;
            
            // Bit 2 gates the upper limit at byte offset 100, in the same pattern as
            // GetDefaultValue.
            if((*(int*)((byte*)pSignal + 132) & 2) == 0)
            {
                return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_NotAvailable();
            }
            
            val = *(long*)((byte*)pSignal + 100);
            
            return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_Available();
        }


        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual unsafe IOptionalPropertyResult GetNotValidValueLowerLimit(ref long val)
        {
            Signal* pSignal = m_pSignal;
            
            // Bit 4 gates the lower limit at byte offset 108.
            if((*(int*)((byte*)pSignal + 132) & 4) == 0)
            {
                return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_NotAvailable();
            }
            
            val = *(long*)((byte*)pSignal + 108);
            
            return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_Available();
        }


        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual unsafe IOptionalPropertyResult GetClamp15Off(
            ref SignalParam_CLAMP_15_OFF valueOut)
        {
            Signal* pSignal = m_pSignal;
            
            // Bit 8 gates this value, which is stored as a 32-bit int at byte offset 116.
            if((*(int*)((byte*)pSignal + 132) & 8) == 0)
            {
                return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_NotAvailable();
            }
            
            // The int is cast to the enum without a range check, so a stored number outside the
            // named members comes through as a bare enum value.
            valueOut = (SignalParam_CLAMP_15_OFF)(*(int*)((byte*)pSignal + 116));
            
            return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_Available();
        }


        public SignalOptionalValues()
        {
        }

        // The signal record whose +92..+132 are read and the environment of its database.
        internal unsafe void InitializeDataLink(Signal* pSignal, IDatabaseEnvironmentNET databaseEnvironmentNET)
        {
            m_pSignal = pSignal;
            m_DatabaseEnvironmentNET = databaseEnvironmentNET;
        }
    }
}

namespace NET
{
    using System;
    using System.Security;
    using System.Collections;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Threading;
    using Vector.COMdbLib;
    using InternalStorage.FlexRay;
    
    /// <summary>
    /// m_refObjects is the only store of attributes. Each index dictionary is a snapshot of that
    /// list, taken when its Build* method runs.
    /// </summary>
    internal class FibexSignalTypeAttributeSetBase : FibexObjectBase, System.Collections.IEnumerable, IDisposable
    {
        /// <summary>
        /// Allocated by the constructor. The index dictionaries stay null until their Build* method
        /// runs, so the matching Initialized flag tells whether an index may be read.
        /// </summary>
        protected List<IFIBEXSignalTypeAttribute> m_refObjects;
        protected Dictionary<ICOMdbLibObject, int> m_refObjectIndex;
        protected Dictionary<string, List<IFIBEXSignalTypeAttribute>> m_refStringIndex1;
        protected Dictionary<string, List<IFIBEXSignalTypeAttribute>> m_refStringIndex2;
        protected Dictionary<string, List<IFIBEXSignalTypeAttribute>> m_refStringIndex3;
        protected Dictionary<string, List<IFIBEXSignalTypeAttribute>> m_refStringIndex4;
        protected Dictionary<uint, List<IFIBEXSignalTypeAttribute>> m_refNumberIndex1;
        protected Dictionary<uint, List<IFIBEXSignalTypeAttribute>> m_refNumberIndex2;
        protected Dictionary<uint, IFIBEXSignalTypeAttribute> m_refUniqueKeyIndex;
        protected Dictionary<long, List<IFIBEXSignalTypeAttribute>> m_refLargeNumberIndex1;
        /// <summary>
        /// These flags are ints, not bools, because Interlocked.Exchange, which the Build* methods
        /// use to set them, has no bool overload. 0 means false and 1 means true.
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
        protected IFIBEXSignalTypeAttributeSet m_refContainerSortedByStringIndex1Ascending;
        protected IFIBEXSignalTypeAttributeSet m_refContainerSortedByStringIndex1Descending;
        protected IFIBEXSignalTypeAttributeSet m_refContainerSortedByStringIndex2Ascending;
        protected IFIBEXSignalTypeAttributeSet m_refContainerSortedByStringIndex2Descending;
        protected IFIBEXSignalTypeAttributeSet m_refContainerSortedByStringIndex3Ascending;
        protected IFIBEXSignalTypeAttributeSet m_refContainerSortedByStringIndex3Descending;
        protected IFIBEXSignalTypeAttributeSet m_refContainerSortedByStringIndex4Ascending;
        protected IFIBEXSignalTypeAttributeSet m_refContainerSortedByStringIndex4Descending;
        protected IFIBEXSignalTypeAttributeSet m_refContainerSortedByNumberIndex1Ascending;
        protected IFIBEXSignalTypeAttributeSet m_refContainerSortedByNumberIndex1Descending;
        protected IFIBEXSignalTypeAttributeSet m_refContainerSortedByNumberIndex2Ascending;
        protected IFIBEXSignalTypeAttributeSet m_refContainerSortedByNumberIndex2Descending;
        protected IFIBEXSignalTypeAttributeSet m_refContainerSortedByLargeNumberIndex1Ascending;
        protected IFIBEXSignalTypeAttributeSet m_refContainerSortedByLargeNumberIndex1Descending;


        /// <summary>
        /// Count is returned as uint to match the uint indexer below.
        /// </summary>
        public virtual uint Count => (uint)m_refObjects.Count;


        /// <summary>
        /// An index at or past Count yields null instead of an exception. With 3 objects, index 3
        /// returns null and index 2 returns the last one. A uint index cannot be negative, so the
        /// upper test is the only one needed.
        /// </summary>
        [IndexerName("ObjectAt")]
        public virtual ICOMdbLibObject this[uint index] => (index >= m_refObjects.Count)
                ? null
                : (ICOMdbLibObject)((IFIBEXSignalTypeAttribute)m_refObjects[(int)index]);


        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool ContainsObject([In] [MarshalAs(UnmanagedType.Interface)] ICOMdbLibObject @object
        )
        {
            return this.InternalContainsObject(@object);
        }


        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual ICOMdbLibObject GetObjectByUniqueKey(
            [In] [MarshalAs(UnmanagedType.I4)] uint uniqueKey
        )
        {
            return this.InternalGetObjectByUniqueKeyIndex(uniqueKey);
        }


        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual IEnumerator<IFIBEXSignalTypeAttribute> GetEnumerator()
        {
            // The cast boxes the List enumerator struct, so the caller gets a reference-type
            // enumerator over m_refObjects in list order.
            return (IEnumerator<IFIBEXSignalTypeAttribute>)m_refObjects.GetEnumerator();
        }


        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual IEnumerator GetEnumeratorBase()
        {
            return m_refObjects.GetEnumerator();
        }


        /// <summary>
        /// The non-generic IEnumerable path goes through GetEnumeratorBase, so an override there
        /// changes both non-generic entry points.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumeratorBase();
        }


        // Full fill: the NET objects of a PoolObjectRepList of a record.
        internal unsafe void InitializeFromPoolObjectRepList(DataManagement.IBusinessObjectLookupNET* boLookup, InternalStorage.PoolObject* record, InternalStorage.PoolObjectRepList* list)
        {
            // The set is marked initialized only after the fill returns. A fill that throws
            // therefore leaves IsInitialized false, unless the list is read-write.
            FillFromPoolObjectRepList(m_refObjects, boLookup, record, list);
            m_bInitialized = 1;
        }

        /// <summary>
        /// Every flag starts at 0 and only the object list is allocated, so no index exists until
        /// it is built.
        /// </summary>
        protected FibexSignalTypeAttributeSetBase()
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
            m_refObjects = new List<IFIBEXSignalTypeAttribute>();
        }


        [return: MarshalAs(UnmanagedType.U1)]
        protected bool IsInitialized()
        {
            // True when the set has been filled or is a read-write list. A read-write list counts
            // as initialized even while it is empty.
            return m_bInitialized == 0 && m_bIsReadWriteList == 0 ? false : true;
        }


        protected void BuildObjectIndex()
        {
            // The dictionary is built in a local and assigned only once it is complete, and the
            // flag is set after that assignment, so a set flag never points at a half-built index.
            Dictionary<ICOMdbLibObject, int> objectIndex = new Dictionary<ICOMdbLibObject, int>();
            IEnumerator<IFIBEXSignalTypeAttribute> objectEnumerator =
                (IEnumerator<IFIBEXSignalTypeAttribute>)m_refObjects.GetEnumerator();
            
            // The MoveNext guard before the do-while means an empty list produces an empty index,
            // which is still marked as built.
            if(objectEnumerator.MoveNext())
            {
                do
                {
                    // Only key membership matters here: every value is 0, and an object that
                    // appears twice in the list collapses to one key.
                    objectIndex[(ICOMdbLibObject)objectEnumerator.Current] = 0;
                }
                while(objectEnumerator.MoveNext());
            }

            m_refObjectIndex = objectIndex;
            Interlocked.Exchange(ref m_bObjectIndexInitialized, 1);
        }


        protected void BuildUniqueKeyIndex()
        {
            Dictionary<uint, IFIBEXSignalTypeAttribute> uniqueKeyIndex = new Dictionary<uint, IFIBEXSignalTypeAttribute>();
            IEnumerator<IFIBEXSignalTypeAttribute> objectEnumerator =
                (IEnumerator<IFIBEXSignalTypeAttribute>)m_refObjects.GetEnumerator();
            
            if(objectEnumerator.MoveNext())
            {
                do
                {
                    // A repeated UniqueKey keeps the later object. With keys 7, 9, 7 in list
                    // order, the index maps 7 to the third object.
                    uniqueKeyIndex[objectEnumerator.Current.UniqueKey] = objectEnumerator.Current;
                }
                while(objectEnumerator.MoveNext());
            }

            m_refUniqueKeyIndex = uniqueKeyIndex;
            Interlocked.Exchange(ref m_bUniqueKeyIndexInitialized, 1);
        }


        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
        }


        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }


        protected void SortByStringIndex1([In] [MarshalAs(UnmanagedType.U1)] bool ascending)
        {
            // Reorders m_refObjects in place, so positions seen through the indexer and the
            // enumerators change. The ascending flag is handed to SortOrderComparer to pick the
            // direction.
            m_refObjects.Sort(new SortOrderComparer(ascending));
        }


        /// <summary>
        /// Returns the first object listed under keyString, or null when the key is missing or its
        /// list is empty. A null keyString makes Dictionary.ContainsKey throw
        /// ArgumentNullException.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IFIBEXSignalTypeAttribute InternalGetObjectByStringIndex_X(
            Dictionary<string, List<IFIBEXSignalTypeAttribute>> stringIndexContainer,
            string keyString)
        {
            if(!stringIndexContainer.ContainsKey(keyString))
            {
                return null;
            }

            IEnumerator<IFIBEXSignalTypeAttribute> objectEnumerator =
                (IEnumerator<IFIBEXSignalTypeAttribute>)stringIndexContainer[keyString].GetEnumerator();

            if(!objectEnumerator.MoveNext())
            {
                return null;
            }

            return objectEnumerator.Current;
        }


        /// <summary>
        /// Ends a manual fill by clearing the in-progress flag and marking the set initialized.
        /// These are plain writes, unlike the Interlocked writes in the Build* methods.
        /// </summary>
        public void ManualFillCompleted()
        {
            m_bInitializationInProgress = 0;
            m_bInitialized = 1;
        }
    }
}
