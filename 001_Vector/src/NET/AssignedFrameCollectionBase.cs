/*
 * Holds XCP assigned frames in a list and serves them by position, by enumeration, and through
 * object and unique-key lookups. BuildObjectIndex and BuildUniqueKeyIndex each fill a fresh
 * dictionary from the list, assign it to its field, and then set the matching int flag through
 * Interlocked.Exchange. The status and index flags are ints rather than bools so they can be
 * passed to Interlocked. Dispose does nothing beyond suppressing finalization.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Collections;
using System.Collections.Generic;
using System.Threading;

namespace NET
{
    #region IXCPAssignedFrameSetBase

    /// <summary>
    /// Base class for templatized class IXCPAssignedFrameSetBase
    /// </summary>
	internal partial class AssignedFrameCollectionBase : AbstractXCPAssignedFrameSetBase, System.Collections.IEnumerable, System.IDisposable
	{
		#region Member Variables

		// Internal Lists
		protected List<Vector.COMdbLib.IXCPAssignedFrame> m_refObjects;
		/// <summary>
		/// Used as a set. BuildObjectIndex stores 0 for every entry, so only the presence of a key
		/// matters.
		/// </summary>
		protected Dictionary<Vector.COMdbLib.ICOMdbLibObject, int> m_refObjectIndex;
		/// <summary>
		/// Each key maps to a list, so several frames that share one string key are all kept.
		/// </summary>
		protected Dictionary<string, List<Vector.COMdbLib.IXCPAssignedFrame>> m_refStringIndex1;
		protected Dictionary<string, List<Vector.COMdbLib.IXCPAssignedFrame>> m_refStringIndex2;
		protected Dictionary<string, List<Vector.COMdbLib.IXCPAssignedFrame>> m_refStringIndex3;
		protected Dictionary<string, List<Vector.COMdbLib.IXCPAssignedFrame>> m_refStringIndex4;
		protected Dictionary<UInt32, List<Vector.COMdbLib.IXCPAssignedFrame>> m_refNumberIndex1;
		protected Dictionary<UInt32, List<Vector.COMdbLib.IXCPAssignedFrame>> m_refNumberIndex2;
		/// <summary>
		/// One frame per key. When BuildUniqueKeyIndex meets a duplicate UniqueKey, the later frame
		/// replaces the earlier one.
		/// </summary>
		protected Dictionary<UInt32, Vector.COMdbLib.IXCPAssignedFrame> m_refUniqueKeyIndex;
		protected Dictionary<Int64, List<Vector.COMdbLib.IXCPAssignedFrame>> m_refLargeNumberIndex1;

		// status flags
		protected int m_bInitialized;
		protected int m_bIsManuallyFilled;
		/// <summary>
		/// A nonzero value makes IsInitialized report true even while m_bInitialized is 0.
		/// </summary>
		protected int m_bIsReadWriteList;

		// initialization locks
		protected int m_bInitializationInProgress;
		/// <summary>
		/// Each index flag stays 0 until its Build method has assigned the dictionary, then becomes
		/// 1.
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

		// Cached containers
		protected Vector.COMdbLib.IXCPAssignedFrameSet m_refContainerSortedByStringIndex1Ascending;
		/// <summary>
		/// There is one ascending and one descending field per sortable index: four string, two
		/// number and one large-number index. The constructor assigns none of them, so all start
		/// null.
		/// </summary>
		protected Vector.COMdbLib.IXCPAssignedFrameSet m_refContainerSortedByStringIndex1Descending;
		protected Vector.COMdbLib.IXCPAssignedFrameSet m_refContainerSortedByStringIndex2Ascending;
		protected Vector.COMdbLib.IXCPAssignedFrameSet m_refContainerSortedByStringIndex2Descending;
		protected Vector.COMdbLib.IXCPAssignedFrameSet m_refContainerSortedByStringIndex3Ascending;
		protected Vector.COMdbLib.IXCPAssignedFrameSet m_refContainerSortedByStringIndex3Descending;
		protected Vector.COMdbLib.IXCPAssignedFrameSet m_refContainerSortedByStringIndex4Ascending;
		protected Vector.COMdbLib.IXCPAssignedFrameSet m_refContainerSortedByStringIndex4Descending;
		protected Vector.COMdbLib.IXCPAssignedFrameSet m_refContainerSortedByNumberIndex1Ascending;
		protected Vector.COMdbLib.IXCPAssignedFrameSet m_refContainerSortedByNumberIndex1Descending;
		protected Vector.COMdbLib.IXCPAssignedFrameSet m_refContainerSortedByNumberIndex2Ascending;
		protected Vector.COMdbLib.IXCPAssignedFrameSet m_refContainerSortedByNumberIndex2Descending;
		protected Vector.COMdbLib.IXCPAssignedFrameSet m_refContainerSortedByLargeNumberIndex1Ascending;
		protected Vector.COMdbLib.IXCPAssignedFrameSet m_refContainerSortedByLargeNumberIndex1Descending;
    
		#endregion

		#region generated Code

		#region Properties
		/// <summary>The number of objects in the cluster.</summary>
		public virtual UInt32 Count
		{
			get
			{
				// List.Count is never negative, so the cast to UInt32 keeps its value.
				return (UInt32)m_refObjects.Count;
			}
		}
		
		#endregion // Properties

		#region Methods
		/// <summary>Returns an XCPAssignedFrame with the given index. The index is zero based.</summary>
		[IndexerName("ObjectAt")]
		public virtual Vector.COMdbLib.ICOMdbLibObject this[ UInt32 index ]
		{
			get
			{
				// An index past the end yields null instead of throwing. With three frames,
				// indices 0 to 2 return frames and index 3 returns null.
				if ( index >= (UInt32)( m_refObjects.Count ) )
				{
					// return null object
					return null;
				}
				// The check above guarantees index < Count, so the cast back to Int32 cannot
				// overflow.
				return m_refObjects[(Int32)index];
			}
		}

        //-------------------------------------
        /// <summary>
        /// Indicates whether the set of XCPAssignedFrame contains the XCPAssignedFrame passed as the input parameter.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool ContainsObject( Vector.COMdbLib.ICOMdbLibObject @object ) //Standard Method
        {
            return InternalContainsObject (@object);
        }

        //-------------------------------------
        /// <summary>
        /// Read Only: Returns an XCPAssignedFrame object with the indicated unique key.
        /// If no XCPAssignedFrame exists with the desired unique key, nil is returned.
        /// </summary>
        public virtual Vector.COMdbLib.ICOMdbLibObject GetObjectByUniqueKey(UInt32 uniqueKey)
        {
            return InternalGetObjectByUniqueKeyIndex(uniqueKey);
        }
        #endregion // Methods

        #region IEnumerable<IXCPAssignedFrame> Members
        /// <summary>
        /// Enumerates m_refObjects directly. If the list changes during a foreach, List's
        /// enumerator throws InvalidOperationException.
        /// </summary>
        public virtual IEnumerator<Vector.COMdbLib.IXCPAssignedFrame> GetEnumerator()
        {
            return m_refObjects.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        public virtual IEnumerator GetEnumeratorBase()
        {
            return m_refObjects.GetEnumerator();
        }

        /// <summary>
        /// Non-generic enumeration goes through the virtual GetEnumeratorBase, so an override of
        /// that method also changes this path.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumeratorBase();
        }

        #endregion


		#endregion // generated Code

		#region Constructors/Destructors

        //-------------------------------------
        /// <summary>
        /// Default Constructor
        /// </summary>
        protected AssignedFrameCollectionBase() //Standard Method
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

			// Only the list is allocated here. The index dictionaries stay null until their Build
			// methods run.
			m_refObjects = new List<Vector.COMdbLib.IXCPAssignedFrame>();

			
		}

		#endregion // Constructors/Destructors

		#region Internal Methods/Accessors

        /// <summary>
        /// IsInitialized
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        protected bool IsInitialized()
        {
            // A read-write list counts as initialized without m_bInitialized being set.
            return (m_bInitialized != 0) || (m_bIsReadWriteList != 0);
        }

        /// <summary>
        /// BuildObjectIndex
        /// </summary>
        protected void BuildObjectIndex() //Standard Method
        {
            // build index
            Dictionary<Vector.COMdbLib.ICOMdbLibObject,Int32> objectIndex = new Dictionary<Vector.COMdbLib.ICOMdbLibObject,Int32>();
            foreach (Vector.COMdbLib.IXCPAssignedFrame current in m_refObjects)
            {
                // Assigning through the indexer does not throw on a frame that is already present,
                // unlike Add, so duplicates collapse to one key.
                objectIndex[current] = 0;
            }

            // mark initialized
            m_refObjectIndex = objectIndex;
            // The dictionary is assigned before the flag is raised, and Interlocked.Exchange is a
            // full fence. A reader that sees the flag at 1 therefore also sees the finished
            // dictionary.
            Interlocked.Exchange(ref m_bObjectIndexInitialized,1);
        }

        /// <summary>
        /// BuildUniqueKeyIndex
        /// </summary>
        protected void BuildUniqueKeyIndex() //StandardMethod
        {
            // build index
            Dictionary<UInt32, Vector.COMdbLib.IXCPAssignedFrame> uniqueKeyIndex = new Dictionary<UInt32, Vector.COMdbLib.IXCPAssignedFrame>();
            foreach (Vector.COMdbLib.IXCPAssignedFrame current in m_refObjects)
            {
                // Using the indexer instead of Add means a repeated UniqueKey overwrites rather
                // than throws, so the last frame in list order wins.
                uniqueKeyIndex[current.UniqueKey] = current;

            }
            m_refUniqueKeyIndex = uniqueKeyIndex;
            Interlocked.Exchange( ref m_bUniqueKeyIndexInitialized,1);
        }

		#endregion // Internal Methods/Accessors

      #region IDisposable Members
        #region Auto Generated Code

        /// <summary>
        /// Dispose
        /// </summary>
        protected virtual void Dispose( [MarshalAs(UnmanagedType.U1)] bool bDisposing )
        {
            // get out if we were finalized
            if (!bDisposing)
            {
                // Nothing is released on either path; the finalizer path just returns early.
                return;
            }
        }


        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            // call generated dispose
            Dispose(true);

            // SuppressFinalize
            GC.SuppressFinalize(this);
        }
        #endregion
        #endregion
	}
    #endregion IXCPAssignedFrameSetBase
}
