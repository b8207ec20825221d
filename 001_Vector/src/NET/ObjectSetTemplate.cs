/*
 * Gives each set base its element look-ups, its fill modes and, for some, sorted views, all
 * working on the element list m_refObjects plus dictionaries that are built only when a look-up
 * first needs them. Each look-up checks its m_b…Initialized flag, builds the matching index while
 * the flag is 0, then reads it; AddElement, RemoveElement and a full fill clear those flags and
 * drop cached sorted views, so the next look-up rebuilds from the current list. A set is filled
 * either in one step from a record's PoolObjectRepList, or by InitializeForManualFill, any number
 * of AddElement calls and ManualFillCompleted, or is marked as a read/write list. Sorted views are
 * separate sets made through that same manual fill and cached per direction until the source set
 * changes. ObjectSetTemplate<T> carries the same scheme as one generic base, where a concrete set
 * supplies only its index keys and an empty instance of itself.
 */
using System.Collections.Generic;
using Vector.COMdbLib;

namespace NET
{
    //**************************************************************************
    // Template parts of the set bases: the look-ups on the lazily built indexes and the fill API
    // (manual fill: InitializeForManualFill, AddElement..., ManualFillCompleted; read/write list:
    // InitializeAsReadWriteList, AddElement, RemoveElement), plus the sorted views of the sets that
    // have them. Adding or removing an element drops the indexes and sorted views built so far.
    //**************************************************************************

    #region Sets with look-ups by unique key only

    partial class AbsolutelyScheduledTimingCollectionBase
    {
        /// <summary>
        /// GetElementAt turns a position outside 0..Count-1 into null rather than an exception;
        /// with 3 elements, positions 3 and -1 both give null.
        /// </summary>
        internal IAbsolutelyScheduledTiming InternalGetObject(int index) { return GetElementAt(m_refObjects, index); }
        /// <summary>
        /// Replaces the root's linear scan: the object index is built on the first call after any
        /// change (flag 0) and reused until the next AddElement or RemoveElement clears the flag.
        /// </summary>
        internal override bool InternalContainsObject(ICOMdbLibObject @object) { if (m_bObjectIndexInitialized == 0) BuildObjectIndex(); return m_refObjectIndex.ContainsKey(@object); }
        /// <summary>
        /// The unique key index is built on first use; a key that no element carries yields null
        /// through GetUniqueKeyEntry.
        /// </summary>
        internal override ICOMdbLibObject InternalGetObjectByUniqueKeyIndex(uint uniqueKey) { if (m_bUniqueKeyIndexInitialized == 0) BuildUniqueKeyIndex(); return GetUniqueKeyEntry(m_refUniqueKeyIndex, uniqueKey); }
        /// <summary>
        /// The set counts as filled only after ManualFillCompleted clears the in-progress flag and
        /// sets m_bInitialized; until then both flags stay 1.
        /// </summary>
        internal void InitializeForManualFill() { m_bIsManuallyFilled = 1; m_bInitializationInProgress = 1; }
        /// <summary>
        /// The element is appended before the reset, and every add clears the flags again, so a
        /// look-up made between two AddElement calls still sees every element added so far; the
        /// reset only writes flags, so it costs nothing per element.
        /// </summary>
        internal void AddElement(IAbsolutelyScheduledTiming element) { m_refObjects.Add(element); ResetIndexes(); }
        public void ManualFillCompleted() { m_bInitializationInProgress = 0; m_bInitialized = 1; }
        internal void InitializeAsReadWriteList() { m_bIsReadWriteList = 1; }
        /// <summary>
        /// The indexes are reset first and even when the element is absent; the result is
        /// List.Remove's, true only if an equal element was found, and only the first such element
        /// is removed.
        /// </summary>
        internal bool RemoveElement(IAbsolutelyScheduledTiming element) { ResetIndexes(); return m_refObjects.Remove(element); }
        /// <summary>
        /// Only the two flags are cleared; the old dictionaries stay in their fields until the next
        /// look-up replaces them by building new ones.
        /// </summary>
        private void ResetIndexes() { m_bObjectIndexInitialized = 0; m_bUniqueKeyIndexInitialized = 0; }
    }

    partial class AssignedFrameCollectionBase
    {
        /// <summary>
        /// Same lazy index and fill rules as AbsolutelyScheduledTimingCollectionBase above, here
        /// for IXCPAssignedFrame elements.
        /// </summary>
        internal IXCPAssignedFrame InternalGetObject(int index) { return GetElementAt(m_refObjects, index); }
        internal override bool InternalContainsObject(ICOMdbLibObject @object) { if (m_bObjectIndexInitialized == 0) BuildObjectIndex(); return m_refObjectIndex.ContainsKey(@object); }
        internal override ICOMdbLibObject InternalGetObjectByUniqueKeyIndex(uint uniqueKey) { if (m_bUniqueKeyIndexInitialized == 0) BuildUniqueKeyIndex(); return GetUniqueKeyEntry(m_refUniqueKeyIndex, uniqueKey); }
        internal void InitializeForManualFill() { m_bIsManuallyFilled = 1; m_bInitializationInProgress = 1; }
        internal void AddElement(IXCPAssignedFrame element) { m_refObjects.Add(element); ResetIndexes(); }
        /// <summary>
        /// Ends a manual fill by clearing the in-progress flag and marking the set initialized; it
        /// builds no index, those stay lazy until the first look-up.
        /// </summary>
        public void ManualFillCompleted() { m_bInitializationInProgress = 0; m_bInitialized = 1; }
        internal void InitializeAsReadWriteList() { m_bIsReadWriteList = 1; }
        internal bool RemoveElement(IXCPAssignedFrame element) { ResetIndexes(); return m_refObjects.Remove(element); }
        private void ResetIndexes() { m_bObjectIndexInitialized = 0; m_bUniqueKeyIndexInitialized = 0; }
    }

    partial class ConditionContainerBase
    {
        /// <summary>
        /// Same lazy look-ups and fill rules as the sets above, for ICondition elements.
        /// </summary>
        internal ICondition InternalGetObject(int index) { return GetElementAt(m_refObjects, index); }
        internal override bool InternalContainsObject(ICOMdbLibObject @object) { if (m_bObjectIndexInitialized == 0) BuildObjectIndex(); return m_refObjectIndex.ContainsKey(@object); }
        internal override ICOMdbLibObject InternalGetObjectByUniqueKeyIndex(uint uniqueKey) { if (m_bUniqueKeyIndexInitialized == 0) BuildUniqueKeyIndex(); return GetUniqueKeyEntry(m_refUniqueKeyIndex, uniqueKey); }
        internal void InitializeForManualFill() { m_bIsManuallyFilled = 1; m_bInitializationInProgress = 1; }
        internal void AddElement(ICondition element) { m_refObjects.Add(element); ResetIndexes(); }
        public void ManualFillCompleted() { m_bInitializationInProgress = 0; m_bInitialized = 1; }
        internal void InitializeAsReadWriteList() { m_bIsReadWriteList = 1; }
        /// <summary>
        /// Removing changes neither m_bInitialized nor the fill flags, so a filled set stays
        /// initialized with one element fewer.
        /// </summary>
        internal bool RemoveElement(ICondition element) { ResetIndexes(); return m_refObjects.Remove(element); }
        private void ResetIndexes() { m_bObjectIndexInitialized = 0; m_bUniqueKeyIndexInitialized = 0; }
    }

    partial class ConfigurableFrameSetBase
    {
        /// <summary>
        /// Same lazy look-ups and fill rules as the sets above, for IConfigurableFrame elements.
        /// </summary>
        internal IConfigurableFrame InternalGetObject(int index) { return GetElementAt(m_refObjects, index); }
        internal override bool InternalContainsObject(ICOMdbLibObject @object) { if (m_bObjectIndexInitialized == 0) BuildObjectIndex(); return m_refObjectIndex.ContainsKey(@object); }
        internal override ICOMdbLibObject InternalGetObjectByUniqueKeyIndex(uint uniqueKey) { if (m_bUniqueKeyIndexInitialized == 0) BuildUniqueKeyIndex(); return GetUniqueKeyEntry(m_refUniqueKeyIndex, uniqueKey); }
        internal void InitializeForManualFill() { m_bIsManuallyFilled = 1; m_bInitializationInProgress = 1; }
        internal void AddElement(IConfigurableFrame element) { m_refObjects.Add(element); ResetIndexes(); }
        public void ManualFillCompleted() { m_bInitializationInProgress = 0; m_bInitialized = 1; }
        /// <summary>
        /// Only sets the read/write flag; adding and removing still go through AddElement and
        /// RemoveElement, each of which resets the indexes.
        /// </summary>
        internal void InitializeAsReadWriteList() { m_bIsReadWriteList = 1; }
        internal bool RemoveElement(IConfigurableFrame element) { ResetIndexes(); return m_refObjects.Remove(element); }
        private void ResetIndexes() { m_bObjectIndexInitialized = 0; m_bUniqueKeyIndexInitialized = 0; }
    }

    partial class CyclicTimingCollectionBase
    {
        /// <summary>
        /// The new modifier hides ObjectSetBase.InternalGetObject, which reads through the public
        /// set indexer and casts to IXCPLoggingConfiguration; a call through a
        /// CyclicTimingCollectionBase reference reads m_refObjects here, while a call through an
        /// ObjectSetBase reference still reaches the base version.
        /// </summary>
        internal new ICyclicTiming InternalGetObject(int index) { return GetElementAt(m_refObjects, index); }
        internal override bool InternalContainsObject(ICOMdbLibObject @object) { if (m_bObjectIndexInitialized == 0) BuildObjectIndex(); return m_refObjectIndex.ContainsKey(@object); }
        internal override ICOMdbLibObject InternalGetObjectByUniqueKeyIndex(uint uniqueKey) { if (m_bUniqueKeyIndexInitialized == 0) BuildUniqueKeyIndex(); return GetUniqueKeyEntry(m_refUniqueKeyIndex, uniqueKey); }
        internal void InitializeForManualFill() { m_bIsManuallyFilled = 1; m_bInitializationInProgress = 1; }
        internal void AddElement(ICyclicTiming element) { m_refObjects.Add(element); ResetIndexes(); }
        public void ManualFillCompleted() { m_bInitializationInProgress = 0; m_bInitialized = 1; }
        internal void InitializeAsReadWriteList() { m_bIsReadWriteList = 1; }
        internal bool RemoveElement(ICyclicTiming element) { ResetIndexes(); return m_refObjects.Remove(element); }
        private void ResetIndexes() { m_bObjectIndexInitialized = 0; m_bUniqueKeyIndexInitialized = 0; }
    }

    partial class EventControlledTimingCollectionBase
    {
        /// <summary>
        /// Same lazy look-ups and fill rules as the sets above, for IEventControlledTiming
        /// elements.
        /// </summary>
        internal IEventControlledTiming InternalGetObject(int index) { return GetElementAt(m_refObjects, index); }
        /// <summary>
        /// After the first call on an unchanged set, ContainsObject costs one dictionary look-up
        /// instead of a pass over the elements.
        /// </summary>
        internal override bool InternalContainsObject(ICOMdbLibObject @object) { if (m_bObjectIndexInitialized == 0) BuildObjectIndex(); return m_refObjectIndex.ContainsKey(@object); }
        internal override ICOMdbLibObject InternalGetObjectByUniqueKeyIndex(uint uniqueKey) { if (m_bUniqueKeyIndexInitialized == 0) BuildUniqueKeyIndex(); return GetUniqueKeyEntry(m_refUniqueKeyIndex, uniqueKey); }
        internal void InitializeForManualFill() { m_bIsManuallyFilled = 1; m_bInitializationInProgress = 1; }
        internal void AddElement(IEventControlledTiming element) { m_refObjects.Add(element); ResetIndexes(); }
        public void ManualFillCompleted() { m_bInitializationInProgress = 0; m_bInitialized = 1; }
        internal void InitializeAsReadWriteList() { m_bIsReadWriteList = 1; }
        internal bool RemoveElement(IEventControlledTiming element) { ResetIndexes(); return m_refObjects.Remove(element); }
        private void ResetIndexes() { m_bObjectIndexInitialized = 0; m_bUniqueKeyIndexInitialized = 0; }
    }

    partial class LINScheduleTableSlotSetBase
    {
        /// <summary>
        /// Same lazy look-ups and fill rules as the sets above, for ILINScheduleTableSlot elements.
        /// </summary>
        internal ILINScheduleTableSlot InternalGetObject(int index) { return GetElementAt(m_refObjects, index); }
        internal override bool InternalContainsObject(ICOMdbLibObject @object) { if (m_bObjectIndexInitialized == 0) BuildObjectIndex(); return m_refObjectIndex.ContainsKey(@object); }
        /// <summary>
        /// Null here means that no element in the current list carries the key; the index is
        /// rebuilt whenever the list has changed since the last build.
        /// </summary>
        internal override ICOMdbLibObject InternalGetObjectByUniqueKeyIndex(uint uniqueKey) { if (m_bUniqueKeyIndexInitialized == 0) BuildUniqueKeyIndex(); return GetUniqueKeyEntry(m_refUniqueKeyIndex, uniqueKey); }
        internal void InitializeForManualFill() { m_bIsManuallyFilled = 1; m_bInitializationInProgress = 1; }
        internal void AddElement(ILINScheduleTableSlot element) { m_refObjects.Add(element); ResetIndexes(); }
        public void ManualFillCompleted() { m_bInitializationInProgress = 0; m_bInitialized = 1; }
        internal void InitializeAsReadWriteList() { m_bIsReadWriteList = 1; }
        internal bool RemoveElement(ILINScheduleTableSlot element) { ResetIndexes(); return m_refObjects.Remove(element); }
        private void ResetIndexes() { m_bObjectIndexInitialized = 0; m_bUniqueKeyIndexInitialized = 0; }
    }

    partial class NCFBitrateSetBase
    {
        /// <summary>
        /// Same lazy look-ups and fill rules as the sets above, for INCFBitrate elements.
        /// </summary>
        internal INCFBitrate InternalGetObject(int index) { return GetElementAt(m_refObjects, index); }
        internal override bool InternalContainsObject(ICOMdbLibObject @object) { if (m_bObjectIndexInitialized == 0) BuildObjectIndex(); return m_refObjectIndex.ContainsKey(@object); }
        internal override ICOMdbLibObject InternalGetObjectByUniqueKeyIndex(uint uniqueKey) { if (m_bUniqueKeyIndexInitialized == 0) BuildUniqueKeyIndex(); return GetUniqueKeyEntry(m_refUniqueKeyIndex, uniqueKey); }
        internal void InitializeForManualFill() { m_bIsManuallyFilled = 1; m_bInitializationInProgress = 1; }
        /// <summary>
        /// Adding during a fill and adding to a read/write list are the same call; both append and
        /// invalidate the indexes.
        /// </summary>
        internal void AddElement(INCFBitrate element) { m_refObjects.Add(element); ResetIndexes(); }
        public void ManualFillCompleted() { m_bInitializationInProgress = 0; m_bInitialized = 1; }
        internal void InitializeAsReadWriteList() { m_bIsReadWriteList = 1; }
        internal bool RemoveElement(INCFBitrate element) { ResetIndexes(); return m_refObjects.Remove(element); }
        private void ResetIndexes() { m_bObjectIndexInitialized = 0; m_bUniqueKeyIndexInitialized = 0; }
    }

    partial class NcfNadSetBase
    {
        /// <summary>
        /// Same lazy look-ups and fill rules as the sets above, for INCFNAD elements.
        /// </summary>
        internal INCFNAD InternalGetObject(int index) { return GetElementAt(m_refObjects, index); }
        internal override bool InternalContainsObject(ICOMdbLibObject @object) { if (m_bObjectIndexInitialized == 0) BuildObjectIndex(); return m_refObjectIndex.ContainsKey(@object); }
        internal override ICOMdbLibObject InternalGetObjectByUniqueKeyIndex(uint uniqueKey) { if (m_bUniqueKeyIndexInitialized == 0) BuildUniqueKeyIndex(); return GetUniqueKeyEntry(m_refUniqueKeyIndex, uniqueKey); }
        internal void InitializeForManualFill() { m_bIsManuallyFilled = 1; m_bInitializationInProgress = 1; }
        internal void AddElement(INCFNAD element) { m_refObjects.Add(element); ResetIndexes(); }
        public void ManualFillCompleted() { m_bInitializationInProgress = 0; m_bInitialized = 1; }
        internal void InitializeAsReadWriteList() { m_bIsReadWriteList = 1; }
        internal bool RemoveElement(INCFNAD element) { ResetIndexes(); return m_refObjects.Remove(element); }
        private void ResetIndexes() { m_bObjectIndexInitialized = 0; m_bUniqueKeyIndexInitialized = 0; }
    }

    partial class NcfSidSetBase
    {
        /// <summary>
        /// Same lazy look-ups and fill rules as the sets above, for INCFSID elements.
        /// </summary>
        internal INCFSID InternalGetObject(int index) { return GetElementAt(m_refObjects, index); }
        internal override bool InternalContainsObject(ICOMdbLibObject @object) { if (m_bObjectIndexInitialized == 0) BuildObjectIndex(); return m_refObjectIndex.ContainsKey(@object); }
        internal override ICOMdbLibObject InternalGetObjectByUniqueKeyIndex(uint uniqueKey) { if (m_bUniqueKeyIndexInitialized == 0) BuildUniqueKeyIndex(); return GetUniqueKeyEntry(m_refUniqueKeyIndex, uniqueKey); }
        internal void InitializeForManualFill() { m_bIsManuallyFilled = 1; m_bInitializationInProgress = 1; }
        internal void AddElement(INCFSID element) { m_refObjects.Add(element); ResetIndexes(); }
        public void ManualFillCompleted() { m_bInitializationInProgress = 0; m_bInitialized = 1; }
        internal void InitializeAsReadWriteList() { m_bIsReadWriteList = 1; }
        internal bool RemoveElement(INCFSID element) { ResetIndexes(); return m_refObjects.Remove(element); }
        private void ResetIndexes() { m_bObjectIndexInitialized = 0; m_bUniqueKeyIndexInitialized = 0; }
    }

    partial class NetworkInfoContainer
    {
        /// <summary>
        /// Same lazy look-ups and fill rules as the sets above, for INetworkInfo elements.
        /// </summary>
        internal INetworkInfo InternalGetObject(int index) { return GetElementAt(m_refObjects, index); }
        internal override bool InternalContainsObject(ICOMdbLibObject @object) { if (m_bObjectIndexInitialized == 0) BuildObjectIndex(); return m_refObjectIndex.ContainsKey(@object); }
        internal override ICOMdbLibObject InternalGetObjectByUniqueKeyIndex(uint uniqueKey) { if (m_bUniqueKeyIndexInitialized == 0) BuildUniqueKeyIndex(); return GetUniqueKeyEntry(m_refUniqueKeyIndex, uniqueKey); }
        internal void InitializeForManualFill() { m_bIsManuallyFilled = 1; m_bInitializationInProgress = 1; }
        internal void AddElement(INetworkInfo element) { m_refObjects.Add(element); ResetIndexes(); }
        public void ManualFillCompleted() { m_bInitializationInProgress = 0; m_bInitialized = 1; }
        internal void InitializeAsReadWriteList() { m_bIsReadWriteList = 1; }
        internal bool RemoveElement(INetworkInfo element) { ResetIndexes(); return m_refObjects.Remove(element); }
        private void ResetIndexes() { m_bObjectIndexInitialized = 0; m_bUniqueKeyIndexInitialized = 0; }
    }

    partial class ProtectedResourceCollection
    {
        /// <summary>
        /// Same lazy look-ups and fill rules as the sets above, for IXCPProtectedResource elements.
        /// </summary>
        internal IXCPProtectedResource InternalGetObject(int index) { return GetElementAt(m_refObjects, index); }
        internal override bool InternalContainsObject(ICOMdbLibObject @object) { if (m_bObjectIndexInitialized == 0) BuildObjectIndex(); return m_refObjectIndex.ContainsKey(@object); }
        internal override ICOMdbLibObject InternalGetObjectByUniqueKeyIndex(uint uniqueKey) { if (m_bUniqueKeyIndexInitialized == 0) BuildUniqueKeyIndex(); return GetUniqueKeyEntry(m_refUniqueKeyIndex, uniqueKey); }
        internal void InitializeForManualFill() { m_bIsManuallyFilled = 1; m_bInitializationInProgress = 1; }
        internal void AddElement(IXCPProtectedResource element) { m_refObjects.Add(element); ResetIndexes(); }
        public void ManualFillCompleted() { m_bInitializationInProgress = 0; m_bInitialized = 1; }
        internal void InitializeAsReadWriteList() { m_bIsReadWriteList = 1; }
        internal bool RemoveElement(IXCPProtectedResource element) { ResetIndexes(); return m_refObjects.Remove(element); }
        private void ResetIndexes() { m_bObjectIndexInitialized = 0; m_bUniqueKeyIndexInitialized = 0; }
    }

    partial class RequestControlledTimingCollectionBase
    {
        /// <summary>
        /// Same lazy look-ups and fill rules as the sets above, for IRequestControlledTiming
        /// elements.
        /// </summary>
        internal IRequestControlledTiming InternalGetObject(int index) { return GetElementAt(m_refObjects, index); }
        internal override bool InternalContainsObject(ICOMdbLibObject @object) { if (m_bObjectIndexInitialized == 0) BuildObjectIndex(); return m_refObjectIndex.ContainsKey(@object); }
        internal override ICOMdbLibObject InternalGetObjectByUniqueKeyIndex(uint uniqueKey) { if (m_bUniqueKeyIndexInitialized == 0) BuildUniqueKeyIndex(); return GetUniqueKeyEntry(m_refUniqueKeyIndex, uniqueKey); }
        internal void InitializeForManualFill() { m_bIsManuallyFilled = 1; m_bInitializationInProgress = 1; }
        internal void AddElement(IRequestControlledTiming element) { m_refObjects.Add(element); ResetIndexes(); }
        public void ManualFillCompleted() { m_bInitializationInProgress = 0; m_bInitialized = 1; }
        internal void InitializeAsReadWriteList() { m_bIsReadWriteList = 1; }
        internal bool RemoveElement(IRequestControlledTiming element) { ResetIndexes(); return m_refObjects.Remove(element); }
        private void ResetIndexes() { m_bObjectIndexInitialized = 0; m_bUniqueKeyIndexInitialized = 0; }
    }

    partial class SignalTriggerContainerBase
    {
        /// <summary>
        /// Same lazy look-ups and fill rules as the sets above, for ISignalTrigger elements.
        /// </summary>
        internal ISignalTrigger InternalGetObject(int index) { return GetElementAt(m_refObjects, index); }
        internal override bool InternalContainsObject(ICOMdbLibObject @object) { if (m_bObjectIndexInitialized == 0) BuildObjectIndex(); return m_refObjectIndex.ContainsKey(@object); }
        internal override ICOMdbLibObject InternalGetObjectByUniqueKeyIndex(uint uniqueKey) { if (m_bUniqueKeyIndexInitialized == 0) BuildUniqueKeyIndex(); return GetUniqueKeyEntry(m_refUniqueKeyIndex, uniqueKey); }
        internal void InitializeForManualFill() { m_bIsManuallyFilled = 1; m_bInitializationInProgress = 1; }
        internal void AddElement(ISignalTrigger element) { m_refObjects.Add(element); ResetIndexes(); }
        public void ManualFillCompleted() { m_bInitializationInProgress = 0; m_bInitialized = 1; }
        internal void InitializeAsReadWriteList() { m_bIsReadWriteList = 1; }
        internal bool RemoveElement(ISignalTrigger element) { ResetIndexes(); return m_refObjects.Remove(element); }
        private void ResetIndexes() { m_bObjectIndexInitialized = 0; m_bUniqueKeyIndexInitialized = 0; }
    }

    partial class SubFrameExtensionCollection
    {
        /// <summary>
        /// Same lazy look-ups and fill rules as the sets above, for IXCPSubFrameExtension elements.
        /// </summary>
        internal IXCPSubFrameExtension InternalGetObject(int index) { return GetElementAt(m_refObjects, index); }
        internal override bool InternalContainsObject(ICOMdbLibObject @object) { if (m_bObjectIndexInitialized == 0) BuildObjectIndex(); return m_refObjectIndex.ContainsKey(@object); }
        internal override ICOMdbLibObject InternalGetObjectByUniqueKeyIndex(uint uniqueKey) { if (m_bUniqueKeyIndexInitialized == 0) BuildUniqueKeyIndex(); return GetUniqueKeyEntry(m_refUniqueKeyIndex, uniqueKey); }
        internal void InitializeForManualFill() { m_bIsManuallyFilled = 1; m_bInitializationInProgress = 1; }
        internal void AddElement(IXCPSubFrameExtension element) { m_refObjects.Add(element); ResetIndexes(); }
        public void ManualFillCompleted() { m_bInitializationInProgress = 0; m_bInitialized = 1; }
        internal void InitializeAsReadWriteList() { m_bIsReadWriteList = 1; }
        internal bool RemoveElement(IXCPSubFrameExtension element) { ResetIndexes(); return m_refObjects.Remove(element); }
        private void ResetIndexes() { m_bObjectIndexInitialized = 0; m_bUniqueKeyIndexInitialized = 0; }
    }

    #endregion

    #region Sets with look-ups by string / number index and sorted views

    partial class DatabaseSetBase
    {
        /// <summary>
        /// Besides the object and unique key indexes, this set has string index 1, built and reset
        /// together with the other two.
        /// </summary>
        internal IDatabase InternalGetObject(int index) { return GetElementAt(m_refObjects, index); }
        internal override bool InternalContainsObject(ICOMdbLibObject @object) { if (m_bObjectIndexInitialized == 0) BuildObjectIndex(); return m_refObjectIndex.ContainsKey(@object); }
        internal override ICOMdbLibObject InternalGetObjectByUniqueKeyIndex(uint uniqueKey) { if (m_bUniqueKeyIndexInitialized == 0) BuildUniqueKeyIndex(); return GetUniqueKeyEntry(m_refUniqueKeyIndex, uniqueKey); }
        /// <summary>
        /// String index 1 is built on first use and then read through
        /// InternalGetObjectByStringIndex_X with the key string.
        /// </summary>
        internal IDatabase InternalGetObjectByStringIndex1(string keyString) { if (m_bStringIndex1Initialized == 0) BuildStringIndex1(); return InternalGetObjectByStringIndex_X(m_refStringIndex1, keyString); }
        internal void InitializeForManualFill() { m_bIsManuallyFilled = 1; m_bInitializationInProgress = 1; }
        internal void AddElement(IDatabase element) { m_refObjects.Add(element); ResetIndexes(); }
        internal void InitializeAsReadWriteList() { m_bIsReadWriteList = 1; }
        internal bool RemoveElement(IDatabase element) { ResetIndexes(); return m_refObjects.Remove(element); }
        /// <summary>
        /// Clears all three index flags, so object, unique key and string look-ups each rebuild on
        /// their next call.
        /// </summary>
        private void ResetIndexes() { m_bObjectIndexInitialized = 0; m_bUniqueKeyIndexInitialized = 0; m_bStringIndex1Initialized = 0; }
    }

    partial class DBNetworkSetBase
    {
        /// <summary>
        /// Same look-ups as DatabaseSetBase, for IDBNetwork elements, plus cached sorted views by
        /// string index 1.
        /// </summary>
        internal IDBNetwork InternalGetObject(int index) { return GetElementAt(m_refObjects, index); }
        internal override bool InternalContainsObject(ICOMdbLibObject @object) { if (m_bObjectIndexInitialized == 0) BuildObjectIndex(); return m_refObjectIndex.ContainsKey(@object); }
        internal override ICOMdbLibObject InternalGetObjectByUniqueKeyIndex(uint uniqueKey) { if (m_bUniqueKeyIndexInitialized == 0) BuildUniqueKeyIndex(); return GetUniqueKeyEntry(m_refUniqueKeyIndex, uniqueKey); }
        internal IDBNetwork InternalGetObjectByStringIndex1(string keyString) { if (m_bStringIndex1Initialized == 0) BuildStringIndex1(); return InternalGetObjectByStringIndex_X(m_refStringIndex1, keyString); }
        internal void InitializeForManualFill() { m_bIsManuallyFilled = 1; m_bInitializationInProgress = 1; }
        internal void AddElement(IDBNetwork element) { m_refObjects.Add(element); ResetIndexes(); }
        internal void InitializeAsReadWriteList() { m_bIsReadWriteList = 1; }
        internal bool RemoveElement(IDBNetwork element) { ResetIndexes(); return m_refObjects.Remove(element); }
        /// <summary>
        /// Besides the flags, the cached ascending and descending views are set to null, so a later
        /// GetDBNetworksSortedByName builds them from the changed list instead of returning a stale
        /// copy.
        /// </summary>
        private void ResetIndexes() { m_bObjectIndexInitialized = 0; m_bUniqueKeyIndexInitialized = 0; m_bStringIndex1Initialized = 0; m_refContainerSortedByStringIndex1Ascending = null; m_refContainerSortedByStringIndex1Descending = null; }

        /// <summary>
        /// Each direction is built once and the same set object is returned on later calls until
        /// the source changes; asking for ascending and then descending builds two independent
        /// copies.
        /// </summary>
        public virtual IDBNetworkSet GetDBNetworksSortedByName(bool ascending)
        {
            return GetSortedView(ref m_refContainerSortedByStringIndex1Ascending, ref m_refContainerSortedByStringIndex1Descending, ascending, CreateSortedByStringIndex1);
        }

        /// <summary>
        /// Builds a separate VDBNetworkSet with the same element objects, so sorting it leaves the
        /// source set's order untouched.
        /// </summary>
        private IDBNetworkSet CreateSortedByStringIndex1(bool ascending)
        {
            VDBNetworkSet sortedSet = new VDBNetworkSet();
            // Elements are added inside a manual fill, and the sort runs before
            // ManualFillCompleted, so the view is marked filled only once it is in its final
            // order.
            sortedSet.InitializeForManualFill();
            foreach (IDBNetwork element in m_refObjects)
                sortedSet.AddElement(element);
            sortedSet.SortByStringIndex1(ascending);
            sortedSet.ManualFillCompleted();
            return sortedSet;
        }
    }

    partial class EnvVarContainer
    {
        /// <summary>
        /// Same look-ups as DBNetworkSetBase, for IEnvVar elements, plus a look-up that returns
        /// every element of one key.
        /// </summary>
        internal IEnvVar InternalGetObject(int index) { return GetElementAt(m_refObjects, index); }
        internal override bool InternalContainsObject(ICOMdbLibObject @object) { if (m_bObjectIndexInitialized == 0) BuildObjectIndex(); return m_refObjectIndex.ContainsKey(@object); }
        internal override ICOMdbLibObject InternalGetObjectByUniqueKeyIndex(uint uniqueKey) { if (m_bUniqueKeyIndexInitialized == 0) BuildUniqueKeyIndex(); return GetUniqueKeyEntry(m_refUniqueKeyIndex, uniqueKey); }
        internal IEnvVar InternalGetObjectByStringIndex1(string keyString) { if (m_bStringIndex1Initialized == 0) BuildStringIndex1(); return InternalGetObjectByStringIndex_X(m_refStringIndex1, keyString); }
        internal void InitializeForManualFill() { m_bIsManuallyFilled = 1; m_bInitializationInProgress = 1; }
        internal void AddElement(IEnvVar element) { m_refObjects.Add(element); ResetIndexes(); }
        internal void InitializeAsReadWriteList() { m_bIsReadWriteList = 1; }
        internal bool RemoveElement(IEnvVar element) { ResetIndexes(); return m_refObjects.Remove(element); }
        /// <summary>
        /// Drops the cached name views along with the three index flags, so no view outlives a
        /// change to the set.
        /// </summary>
        private void ResetIndexes() { m_bObjectIndexInitialized = 0; m_bUniqueKeyIndexInitialized = 0; m_bStringIndex1Initialized = 0; m_refContainerSortedByStringIndex1Ascending = null; m_refContainerSortedByStringIndex1Descending = null; }

        // Fills the (new, empty) result set with all elements of a key.
        internal IEnvVarSet InternalGetObjectsByStringIndex1(string keyString, ref IEnvVarSet result)
        {
            if (m_bStringIndex1Initialized == 0)
                BuildStringIndex1();
            EnvVarContainer resultSet = (EnvVarContainer)result;
            // The result goes through its own manual fill, so its indexes start empty and its
            // flags end as initialized even when the key matched nothing.
            resultSet.InitializeForManualFill();
            // GetIndexEntries gives an empty list for an unknown key, so the loop simply adds
            // nothing; matching elements are added in the order the index holds them.
            foreach (IEnvVar element in GetIndexEntries(m_refStringIndex1, keyString))
                resultSet.AddElement(element);
            resultSet.ManualFillCompleted();
            return result;
        }

        /// <summary>
        /// Cached per direction like the network views; the cache is cleared by any AddElement or
        /// RemoveElement on this set.
        /// </summary>
        public virtual IEnvVarSet GetEnvVarsSortedByName(bool ascending)
        {
            return GetSortedView(ref m_refContainerSortedByStringIndex1Ascending, ref m_refContainerSortedByStringIndex1Descending, ascending, CreateSortedByStringIndex1);
        }

        /// <summary>
        /// Copies all elements into a new VEnvVarSet and sorts the copy before completing its fill;
        /// the source list keeps its order.
        /// </summary>
        private IEnvVarSet CreateSortedByStringIndex1(bool ascending)
        {
            VEnvVarSet sortedSet = new VEnvVarSet();
            sortedSet.InitializeForManualFill();
            foreach (IEnvVar element in m_refObjects)
                sortedSet.AddElement(element);
            sortedSet.SortByStringIndex1(ascending);
            sortedSet.ManualFillCompleted();
            return sortedSet;
        }
    }

    partial class AttributeDefinitionListBase
    {
        /// <summary>
        /// Same look-ups as the sets above, for IAttributeDefinition elements, with string index 1
        /// and number index 1.
        /// </summary>
        internal IAttributeDefinition InternalGetObject(int index) { return GetElementAt(m_refObjects, index); }
        internal override bool InternalContainsObject(ICOMdbLibObject @object) { if (m_bObjectIndexInitialized == 0) BuildObjectIndex(); return m_refObjectIndex.ContainsKey(@object); }
        internal override ICOMdbLibObject InternalGetObjectByUniqueKeyIndex(uint uniqueKey) { if (m_bUniqueKeyIndexInitialized == 0) BuildUniqueKeyIndex(); return GetUniqueKeyEntry(m_refUniqueKeyIndex, uniqueKey); }
        internal IAttributeDefinition InternalGetObjectByStringIndex1(string keyString) { if (m_bStringIndex1Initialized == 0) BuildStringIndex1(); return InternalGetObjectByStringIndex_X(m_refStringIndex1, keyString); }
        internal void InitializeForManualFill() { m_bIsManuallyFilled = 1; m_bInitializationInProgress = 1; }
        internal void AddElement(IAttributeDefinition element) { m_refObjects.Add(element); ResetIndexes(); }
        internal void InitializeAsReadWriteList() { m_bIsReadWriteList = 1; }
        internal bool RemoveElement(IAttributeDefinition element) { ResetIndexes(); return m_refObjects.Remove(element); }
        /// <summary>
        /// Clears four index flags but only the string views, since this set caches no view sorted
        /// by number.
        /// </summary>
        private void ResetIndexes() { m_bObjectIndexInitialized = 0; m_bUniqueKeyIndexInitialized = 0; m_bStringIndex1Initialized = 0; m_bNumberIndex1Initialized = 0; m_refContainerSortedByStringIndex1Ascending = null; m_refContainerSortedByStringIndex1Descending = null; }

        // Fills the (new, empty) result set with all elements of a key.
        internal IAttributeDefinitionSet InternalGetObjectsByNumberIndex1(uint keyNumber, ref IAttributeDefinitionSet result)
        {
            // Number index 1 is built on first use and reused until the set changes.
            if (m_bNumberIndex1Initialized == 0)
                BuildNumberIndex1();
            AttributeDefinitionListBase resultSet = (AttributeDefinitionListBase)result;
            resultSet.InitializeForManualFill();
            // An unknown key yields an empty list, leaving the result filled and initialized but
            // without elements.
            foreach (IAttributeDefinition element in GetIndexEntries(m_refNumberIndex1, keyNumber))
                resultSet.AddElement(element);
            resultSet.ManualFillCompleted();
            return result;
        }

        /// <summary>
        /// Cached per direction; a change to this list drops both cached views.
        /// </summary>
        public virtual IAttributeDefinitionSet GetAttributeDefinitionsSortedByName(bool ascending)
        {
            return GetSortedView(ref m_refContainerSortedByStringIndex1Ascending, ref m_refContainerSortedByStringIndex1Descending, ascending, CreateSortedByStringIndex1);
        }

        /// <summary>
        /// Copies all elements into a new VAttributeDefinitionSet and sorts the copy before
        /// completing its fill.
        /// </summary>
        private IAttributeDefinitionSet CreateSortedByStringIndex1(bool ascending)
        {
            VAttributeDefinitionSet sortedSet = new VAttributeDefinitionSet();
            sortedSet.InitializeForManualFill();
            foreach (IAttributeDefinition element in m_refObjects)
                sortedSet.AddElement(element);
            sortedSet.SortByStringIndex1(ascending);
            sortedSet.ManualFillCompleted();
            return sortedSet;
        }
    }

    partial class AttributeValueListBase
    {
        /// <summary>
        /// Same look-ups as the sets above, for IAttributeValue elements, with string index 1 and
        /// cached string views.
        /// </summary>
        internal IAttributeValue InternalGetObject(int index) { return GetElementAt(m_refObjects, index); }
        internal override bool InternalContainsObject(ICOMdbLibObject @object) { if (m_bObjectIndexInitialized == 0) BuildObjectIndex(); return m_refObjectIndex.ContainsKey(@object); }
        internal override ICOMdbLibObject InternalGetObjectByUniqueKeyIndex(uint uniqueKey) { if (m_bUniqueKeyIndexInitialized == 0) BuildUniqueKeyIndex(); return GetUniqueKeyEntry(m_refUniqueKeyIndex, uniqueKey); }
        internal IAttributeValue InternalGetObjectByStringIndex1(string keyString) { if (m_bStringIndex1Initialized == 0) BuildStringIndex1(); return InternalGetObjectByStringIndex_X(m_refStringIndex1, keyString); }
        internal void InitializeForManualFill() { m_bIsManuallyFilled = 1; m_bInitializationInProgress = 1; }
        internal void AddElement(IAttributeValue element) { m_refObjects.Add(element); ResetIndexes(); }
        public void ManualFillCompleted() { m_bInitializationInProgress = 0; m_bInitialized = 1; }
        internal void InitializeAsReadWriteList() { m_bIsReadWriteList = 1; }
        internal bool RemoveElement(IAttributeValue element) { ResetIndexes(); return m_refObjects.Remove(element); }
        /// <summary>
        /// Drops the cached string views together with the index flags, so views always reflect the
        /// current elements.
        /// </summary>
        private void ResetIndexes() { m_bObjectIndexInitialized = 0; m_bUniqueKeyIndexInitialized = 0; m_bStringIndex1Initialized = 0; m_refContainerSortedByStringIndex1Ascending = null; m_refContainerSortedByStringIndex1Descending = null; }

        /// <summary>
        /// Returns the cached view for the direction, building it through
        /// CreateSortedByStringIndex1 on the first call after a change.
        /// </summary>
        public virtual IAttributeValueSet GetAttributeValuesSortedByName(bool ascending)
        {
            return GetSortedView(ref m_refContainerSortedByStringIndex1Ascending, ref m_refContainerSortedByStringIndex1Descending, ascending, CreateSortedByStringIndex1);
        }

        /// <summary>
        /// Copies into a new VAttributeValueSet and sorts the copy, so the source keeps its element
        /// order.
        /// </summary>
        private IAttributeValueSet CreateSortedByStringIndex1(bool ascending)
        {
            VAttributeValueSet sortedSet = new VAttributeValueSet();
            sortedSet.InitializeForManualFill();
            foreach (IAttributeValue element in m_refObjects)
                sortedSet.AddElement(element);
            sortedSet.SortByStringIndex1(ascending);
            sortedSet.ManualFillCompleted();
            return sortedSet;
        }
    }

    partial class IndexedTextualEncodingSet
    {
        /// <summary>
        /// Same look-ups as the sets above, for ITextualEncoding elements, with a string index, a
        /// large number index and two cached sort orders.
        /// </summary>
        internal ITextualEncoding InternalGetObject(int index) { return GetElementAt(m_refObjects, index); }
        internal override bool InternalContainsObject(ICOMdbLibObject @object) { if (m_bObjectIndexInitialized == 0) BuildObjectIndex(); return m_refObjectIndex.ContainsKey(@object); }
        internal override ICOMdbLibObject InternalGetObjectByUniqueKeyIndex(uint uniqueKey) { if (m_bUniqueKeyIndexInitialized == 0) BuildUniqueKeyIndex(); return GetUniqueKeyEntry(m_refUniqueKeyIndex, uniqueKey); }
        internal ITextualEncoding InternalGetObjectByStringIndex1(string keyString) { if (m_bStringIndex1Initialized == 0) BuildStringIndex1(); return InternalGetObjectByStringIndex_X(m_refStringIndex1, keyString); }
        /// <summary>
        /// The large number index takes a long key; it is built on first use and read through
        /// InternalGetObjectByLargeNumberIndex_X.
        /// </summary>
        internal ITextualEncoding InternalGetObjectByLargeNumberIndex1(long keyNumber) { if (m_bLargeNumberIndex1Initialized == 0) BuildLargeNumberIndex1(); return InternalGetObjectByLargeNumberIndex_X(m_refLargeNumberIndex1, keyNumber); }
        internal void InitializeForManualFill() { m_bIsManuallyFilled = 1; m_bInitializationInProgress = 1; }
        internal void AddElement(ITextualEncoding element) { m_refObjects.Add(element); ResetIndexes(); }
        public void ManualFillCompleted() { m_bInitializationInProgress = 0; m_bInitialized = 1; }
        internal void InitializeAsReadWriteList() { m_bIsReadWriteList = 1; }
        internal bool RemoveElement(ITextualEncoding element) { ResetIndexes(); return m_refObjects.Remove(element); }
        /// <summary>
        /// Clears four index flags and all four cached views, two directions for each of the two
        /// sort orders.
        /// </summary>
        private void ResetIndexes() { m_bObjectIndexInitialized = 0; m_bUniqueKeyIndexInitialized = 0; m_bStringIndex1Initialized = 0; m_bLargeNumberIndex1Initialized = 0; m_refContainerSortedByStringIndex1Ascending = null; m_refContainerSortedByStringIndex1Descending = null; m_refContainerSortedByLargeNumberIndex1Ascending = null; m_refContainerSortedByLargeNumberIndex1Descending = null; }

        /// <summary>
        /// Cached per direction in the string-index view fields, apart from the large-number views.
        /// </summary>
        public virtual ITextualEncodingSet GetTextualEncodingsSortedByText(bool ascending)
        {
            return GetSortedView(ref m_refContainerSortedByStringIndex1Ascending, ref m_refContainerSortedByStringIndex1Descending, ascending, CreateSortedByStringIndex1);
        }

        /// <summary>
        /// Uses the large-number view fields, so text views and index views never share a cached
        /// set.
        /// </summary>
        public virtual ITextualEncodingSet GetTextualEncodingsSortedByIndex(bool ascending)
        {
            return GetSortedView(ref m_refContainerSortedByLargeNumberIndex1Ascending, ref m_refContainerSortedByLargeNumberIndex1Descending, ascending, CreateSortedByLargeNumberIndex1);
        }

        /// <summary>
        /// Unlike the other sets, the copy's fill is already completed by CreateCopy before the
        /// sort runs.
        /// </summary>
        private ITextualEncodingSet CreateSortedByStringIndex1(bool ascending)
        {
            VTextualEncodingSet sortedSet = CreateCopy();
            sortedSet.SortByStringIndex1(ascending);
            return sortedSet;
        }

        /// <summary>
        /// Shares CreateCopy with the text order and differs only in the sort applied to the copy.
        /// </summary>
        private ITextualEncodingSet CreateSortedByLargeNumberIndex1(bool ascending)
        {
            VTextualEncodingSet sortedSet = CreateCopy();
            sortedSet.SortByLargeNumberIndex1(ascending);
            return sortedSet;
        }

        /// <summary>
        /// Builds a complete, initialized VTextualEncodingSet with the same element objects in the
        /// source's order; both sorted-copy methods start from it.
        /// </summary>
        private VTextualEncodingSet CreateCopy()
        {
            VTextualEncodingSet copy = new VTextualEncodingSet();
            copy.InitializeForManualFill();
            foreach (ITextualEncoding element in m_refObjects)
                copy.AddElement(element);
            copy.ManualFillCompleted();
            return copy;
        }
    }

    partial class OriginalFlexRayFrameNameCollectionBase
    {
        /// <summary>
        /// Same look-ups as the sets above, for IOriginalFlexRayFrameName elements, with number
        /// index 1 in place of a string index.
        /// </summary>
        internal IOriginalFlexRayFrameName InternalGetObject(int index) { return GetElementAt(m_refObjects, index); }
        internal override bool InternalContainsObject(ICOMdbLibObject @object) { if (m_bObjectIndexInitialized == 0) BuildObjectIndex(); return m_refObjectIndex.ContainsKey(@object); }
        internal override ICOMdbLibObject InternalGetObjectByUniqueKeyIndex(uint uniqueKey) { if (m_bUniqueKeyIndexInitialized == 0) BuildUniqueKeyIndex(); return GetUniqueKeyEntry(m_refUniqueKeyIndex, uniqueKey); }
        /// <summary>
        /// Number index 1 is built on first use and read through InternalGetObjectByNumberIndex_X
        /// with the uint key.
        /// </summary>
        internal IOriginalFlexRayFrameName InternalGetObjectByNumberIndex1(uint keyNumber) { if (m_bNumberIndex1Initialized == 0) BuildNumberIndex1(); return InternalGetObjectByNumberIndex_X(m_refNumberIndex1, keyNumber); }
        internal void InitializeForManualFill() { m_bIsManuallyFilled = 1; m_bInitializationInProgress = 1; }
        internal void AddElement(IOriginalFlexRayFrameName element) { m_refObjects.Add(element); ResetIndexes(); }
        public void ManualFillCompleted() { m_bInitializationInProgress = 0; m_bInitialized = 1; }
        internal void InitializeAsReadWriteList() { m_bIsReadWriteList = 1; }
        internal bool RemoveElement(IOriginalFlexRayFrameName element) { ResetIndexes(); return m_refObjects.Remove(element); }
        /// <summary>
        /// Clears the three index flags; this set caches no sorted views, so there is nothing else
        /// to drop.
        /// </summary>
        private void ResetIndexes() { m_bObjectIndexInitialized = 0; m_bUniqueKeyIndexInitialized = 0; m_bNumberIndex1Initialized = 0; }
    }

    #endregion
}

namespace NET
{
    using System.Threading;

    // FibexSignalTypeAttributeSetBase has no template part of its own: the concrete set carries it
    // (on the base's fields) and serves the base's look-ups by overriding them.
    partial class VFIBEXSignalTypeAttributeSet
    {
        /// <summary>
        /// The same lazy look-ups and fill rules, declared on the concrete set and working on the
        /// fields it inherits.
        /// </summary>
        internal IFIBEXSignalTypeAttribute InternalGetObject(int index) { return GetElementAt(m_refObjects, index); }
        internal override bool InternalContainsObject(ICOMdbLibObject @object) { if (m_bObjectIndexInitialized == 0) BuildObjectIndex(); return m_refObjectIndex.ContainsKey(@object); }
        internal override ICOMdbLibObject InternalGetObjectByUniqueKeyIndex(uint uniqueKey) { if (m_bUniqueKeyIndexInitialized == 0) BuildUniqueKeyIndex(); return GetUniqueKeyEntry(m_refUniqueKeyIndex, uniqueKey); }
        internal void InitializeForManualFill() { m_bIsManuallyFilled = 1; m_bInitializationInProgress = 1; }
        internal void AddElement(IFIBEXSignalTypeAttribute element) { m_refObjects.Add(element); ResetIndexes(); }
        internal void InitializeAsReadWriteList() { m_bIsReadWriteList = 1; }
        internal bool RemoveElement(IFIBEXSignalTypeAttribute element) { ResetIndexes(); return m_refObjects.Remove(element); }
        /// <summary>
        /// Clears the index flags and both cached name views, so the next look-up or sorted view is
        /// built from the current list.
        /// </summary>
        private void ResetIndexes() { m_bObjectIndexInitialized = 0; m_bUniqueKeyIndexInitialized = 0; m_bStringIndex1Initialized = 0; m_refContainerSortedByStringIndex1Ascending = null; m_refContainerSortedByStringIndex1Descending = null; }

        // Build string index 1 (keyed by name)
        protected void BuildStringIndex1()
        {
            // Groups the elements by Name in list order, so each key's list keeps the elements in
            // the order of m_refObjects.
            Dictionary<string, List<IFIBEXSignalTypeAttribute>> stringIndex1 = new Dictionary<string, List<IFIBEXSignalTypeAttribute>>();
            foreach (IFIBEXSignalTypeAttribute attribute in m_refObjects)
            {
                string key = attribute.Name;
                if (!stringIndex1.ContainsKey(key))
                    stringIndex1[key] = new List<IFIBEXSignalTypeAttribute>();
                stringIndex1[key].Add(attribute);
            }
            // The new dictionary is stored before the flag is raised; the Interlocked.Exchange
            // that follows acts as a full memory barrier, so code that reads the flag as 1 also
            // sees this dictionary.
            m_refStringIndex1 = stringIndex1;
            Interlocked.Exchange(ref m_bStringIndex1Initialized, 1);
        }

        /// <summary>
        /// Returns the first element in list order with that name, or null for an unknown name.
        /// </summary>
        internal IFIBEXSignalTypeAttribute InternalGetObjectByStringIndex1(string keyString)
        {
            if (m_bStringIndex1Initialized == 0)
                BuildStringIndex1();
            // GetIndexEntries gives an empty list for an unknown key, which the count check turns
            // into null.
            List<IFIBEXSignalTypeAttribute> entries = GetIndexEntries(m_refStringIndex1, keyString);
            if (entries.Count == 0)
                return null;
            return entries[0];
        }

        // Fills the (new, empty) result set with all elements of a key.
        internal IFIBEXSignalTypeAttributeSet InternalGetObjectsByStringIndex1(string keyString, ref IFIBEXSignalTypeAttributeSet result)
        {
            if (m_bStringIndex1Initialized == 0)
                BuildStringIndex1();
            VFIBEXSignalTypeAttributeSet resultSet = (VFIBEXSignalTypeAttributeSet)result;
            resultSet.InitializeForManualFill();
            foreach (IFIBEXSignalTypeAttribute element in GetIndexEntries(m_refStringIndex1, keyString))
                resultSet.AddElement(element);
            resultSet.ManualFillCompleted();
            return result;
        }

        /// <summary>
        /// Cached per direction; any AddElement or RemoveElement on this set drops both cached
        /// views.
        /// </summary>
        public virtual IFIBEXSignalTypeAttributeSet GetFIBEXSignalTypeAttributesSortedByName(bool ascending)
        {
            return GetSortedView(ref m_refContainerSortedByStringIndex1Ascending, ref m_refContainerSortedByStringIndex1Descending, ascending, CreateSortedByStringIndex1);
        }

        /// <summary>
        /// Copies into a new VFIBEXSignalTypeAttributeSet and sorts the copy before completing its
        /// fill, leaving this set's order untouched.
        /// </summary>
        private IFIBEXSignalTypeAttributeSet CreateSortedByStringIndex1(bool ascending)
        {
            VFIBEXSignalTypeAttributeSet sortedSet = new VFIBEXSignalTypeAttributeSet();
            sortedSet.InitializeForManualFill();
            foreach (IFIBEXSignalTypeAttribute element in m_refObjects)
                sortedSet.AddElement(element);
            sortedSet.SortByStringIndex1(ascending);
            sortedSet.ManualFillCompleted();
            return sortedSet;
        }
    }
}

namespace NET
{
    using System;
    using System.Collections;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Threading;

    //**************************************************************************
    // The template as one generic base, for the sets that have no generated set base (ICANFrameSet, INodeSet, ISignalSet
    // ...): the same fields, indexes, flags and fill API. A concrete set names the keys of its indexes (GetStringKey1/2,
    // GetNumberKey1; the by-key look-ups and the sorted views use them) and creates its empty copies (CreateEmptySet).
    // Fill modes: full fill from a record's PoolObjectRepList (InitializeFromPoolObjectRepList), manual fill
    // (InitializeForManualFill, AddElement..., ManualFillCompleted) and read/write list (InitializeAsReadWriteList).
    //**************************************************************************
    internal abstract class ObjectSetTemplate<T> : ObjectSetRoot, IEnumerable, IDisposable where T : class, ICOMdbLibObject
    {
        /// <summary>
        /// The elements in set order; every index and sorted view is derived from this list.
        /// </summary>
        protected List<T> m_refObjects;
        /// <summary>
        /// Maps each element to a position; only ContainsKey is read from it.
        /// </summary>
        protected Dictionary<ICOMdbLibObject, int> m_refObjectIndex;
        protected Dictionary<uint, T> m_refUniqueKeyIndex;
        /// <summary>
        /// Name-like keys map to every element carrying that key, in list order, so a key may hold
        /// several elements.
        /// </summary>
        protected Dictionary<string, List<T>> m_refStringIndex1;
        protected Dictionary<string, List<T>> m_refStringIndex2;
        protected Dictionary<uint, List<T>> m_refNumberIndex1;
        /// <summary>
        /// The int flags are 0 or 1; the index flags are raised with Interlocked.Exchange, which
        /// takes a ref int.
        /// </summary>
        protected int m_bInitialized;
        protected int m_bIsManuallyFilled;
        protected int m_bIsReadWriteList;
        protected int m_bInitializationInProgress;
        protected int m_bObjectIndexInitialized;
        protected int m_bUniqueKeyIndexInitialized;
        protected int m_bStringIndex1Initialized;
        protected int m_bStringIndex2Initialized;
        protected int m_bNumberIndex1Initialized;
        /// <summary>
        /// Cached sorted views, one field per index and direction; null means not built yet or
        /// dropped by the last change.
        /// </summary>
        protected ObjectSetTemplate<T> m_refContainerSortedByStringIndex1Ascending;
        protected ObjectSetTemplate<T> m_refContainerSortedByStringIndex1Descending;
        protected ObjectSetTemplate<T> m_refContainerSortedByStringIndex2Ascending;
        protected ObjectSetTemplate<T> m_refContainerSortedByStringIndex2Descending;
        protected ObjectSetTemplate<T> m_refContainerSortedByNumberIndex1Ascending;
        protected ObjectSetTemplate<T> m_refContainerSortedByNumberIndex1Descending;

        /// <summary>
        /// Only the element list is created here; the index dictionaries stay null until their
        /// first look-up builds them, which is why every look-up checks its flag first.
        /// </summary>
        protected ObjectSetTemplate()
        {
            m_bInitialized = 0;
            m_bIsManuallyFilled = 0;
            m_bIsReadWriteList = 0;
            m_bInitializationInProgress = 0;
            m_bObjectIndexInitialized = 0;
            m_bUniqueKeyIndexInitialized = 0;
            m_bStringIndex1Initialized = 0;
            m_bStringIndex2Initialized = 0;
            m_bNumberIndex1Initialized = 0;
            m_refObjects = new List<T>();
        }

        //--- ICOMdbLibObjectSet, IEnumerable<T> ------------------------------

        public virtual uint Count
        {
            // The list count is cast to uint for the set interface; a new set reports 0.
            get { return (uint)m_refObjects.Count; }
        }

        /// <summary>
        /// IndexerName makes the indexer visible to other languages under the name ObjectAt instead
        /// of the default Item.
        /// </summary>
        [IndexerName("ObjectAt")]
        public virtual ICOMdbLibObject this[uint index]
        {
            // The uint index is cast to int in the default unchecked context, so values above
            // int.MaxValue become negative and give null; for example 0xFFFFFFFF becomes -1.
            get { return InternalGetObject((int)index); }
        }

        public virtual bool ContainsObject(ICOMdbLibObject @object)
        {
            // Routes to the overridable look-up, which here is the lazily built object index
            // rather than the root's scan.
            return InternalContainsObject(@object);
        }

        public virtual ICOMdbLibObject GetObjectByUniqueKey(uint uniqueKey)
        {
            return InternalGetObjectByUniqueKeyIndex(uniqueKey);
        }

        /// <summary>
        /// Enumerates m_refObjects directly, so adding or removing elements during enumeration
        /// makes the List enumerator throw on its next step.
        /// </summary>
        public virtual IEnumerator<T> GetEnumerator()
        {
            return m_refObjects.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return m_refObjects.GetEnumerator();
        }

        //--- Keys of the indexes (null: no key) and the empty copy --------

        protected virtual string GetStringKey1(T element) { return null; }
        /// <summary>
        /// Returning null means the element has no key; BuildIndex then leaves it out of the string
        /// index.
        /// </summary>
        protected virtual string GetStringKey2(T element) { return null; }
        /// <summary>
        /// For the number index a default of 0 still counts as a key, because BuildIndex's null
        /// check never matches a uint.
        /// </summary>
        protected virtual uint GetNumberKey1(T element) { return 0; }
        /// <summary>
        /// Sorted views and by-key result sets are built on this empty instance, so they have the
        /// concrete set's type and key functions.
        /// </summary>
        protected abstract ObjectSetTemplate<T> CreateEmptySet();

        // Orders of the sorted views (by the keys unless a set orders otherwise).
        protected virtual int CompareByStringIndex1(T x, T y) { return string.Compare(GetStringKey1(x), GetStringKey1(y)); }
        /// <summary>
        /// Uses string.Compare with current culture rules; a null key sorts before any string.
        /// </summary>
        protected virtual int CompareByStringIndex2(T x, T y) { return string.Compare(GetStringKey2(x), GetStringKey2(y)); }
        /// <summary>
        /// Plain numeric order of the uint keys, for example 2 before 10.
        /// </summary>
        protected virtual int CompareByNumberIndex1(T x, T y) { return GetNumberKey1(x).CompareTo(GetNumberKey1(y)); }

        //--- Look-ups ----------------------------------------------------------

        internal T InternalGetObject(int index) { return GetElementAt(m_refObjects, index); }
        /// <summary>
        /// Rebuilds the object index on the first call after a change, then answers with one
        /// dictionary look-up.
        /// </summary>
        internal override bool InternalContainsObject(ICOMdbLibObject @object) { if (m_bObjectIndexInitialized == 0) BuildObjectIndex(); return m_refObjectIndex.ContainsKey(@object); }
        internal override ICOMdbLibObject InternalGetObjectByUniqueKeyIndex(uint uniqueKey) { if (m_bUniqueKeyIndexInitialized == 0) BuildUniqueKeyIndex(); return GetUniqueKeyEntry(m_refUniqueKeyIndex, uniqueKey); }
        /// <summary>
        /// Returns the first element in list order with the key, or null if none has it.
        /// </summary>
        internal T InternalGetObjectByStringIndex1(string keyString) { if (m_bStringIndex1Initialized == 0) BuildStringIndex1(); return GetFirstEntry(m_refStringIndex1, keyString); }
        internal T InternalGetObjectByStringIndex2(string keyString) { if (m_bStringIndex2Initialized == 0) BuildStringIndex2(); return GetFirstEntry(m_refStringIndex2, keyString); }
        /// <summary>
        /// With the default GetNumberKey1, every element carries key 0, so a look-up of 0 returns
        /// the first element and any other key returns null.
        /// </summary>
        internal T InternalGetObjectByNumberIndex1(uint keyNumber) { if (m_bNumberIndex1Initialized == 0) BuildNumberIndex1(); return GetFirstEntry(m_refNumberIndex1, keyNumber); }

        // A new set with all elements of a key.
        internal ObjectSetTemplate<T> InternalGetObjectsByStringIndex1(string keyString)
        {
            // The index is built first so that the look-up reads entries for the current list.
            if (m_bStringIndex1Initialized == 0)
                BuildStringIndex1();
            // An unknown key yields an empty list, so the result is an empty but initialized set.
            return CreateFilledCopy(GetIndexEntries(m_refStringIndex1, keyString));
        }

        // A new set with the elements that match.
        internal ObjectSetTemplate<T> InternalGetObjectsWhere(Func<T, bool> match)
        {
            // Where keeps list order, so the new set holds the matching elements in the order they
            // appear here.
            return CreateFilledCopy(m_refObjects.Where(match));
        }

        //--- Fill API ------------------------------------------------------------

        internal unsafe void InitializeFromPoolObjectRepList(DataManagement.IBusinessObjectLookupNET* boLookup, InternalStorage.PoolObject* record, InternalStorage.PoolObjectRepList* list)
        {
            // Marks the fill in progress while the handles are turned into elements.
            m_bInitializationInProgress = 1;
            // FillFromPoolObjectRepList appends to m_refObjects without clearing it and adds
            // straight to the list, so no per-element index reset happens during the loop.
            FillFromPoolObjectRepList(m_refObjects, boLookup, record, list);
            // One reset after the loop invalidates any index or view built before the fill, since
            // the list bypassed AddElement.
            ResetIndexes();
            m_bInitializationInProgress = 0;
            // A full fill leaves m_bIsManuallyFilled at 0, which keeps it apart from a manual fill
            // in the flags.
            m_bInitialized = 1;
        }
        internal void InitializeForManualFill() { m_bIsManuallyFilled = 1; m_bInitializationInProgress = 1; }
        /// <summary>
        /// Appends, then drops all indexes and cached views; adding n elements resets n times,
        /// which only writes flags and nulls fields.
        /// </summary>
        internal void AddElement(T element) { m_refObjects.Add(element); ResetIndexes(); }
        public void ManualFillCompleted() { m_bInitializationInProgress = 0; m_bInitialized = 1; }
        internal void InitializeAsReadWriteList() { m_bIsReadWriteList = 1; }
        /// <summary>
        /// Drops indexes and views before removing, even if the element is not present; returns
        /// true only if an equal element was found and removed.
        /// </summary>
        internal bool RemoveElement(T element) { ResetIndexes(); return m_refObjects.Remove(element); }

        /// <summary>
        /// True after either fill completes or once the set is a read/write list; an empty
        /// read/write list therefore counts as initialized.
        /// </summary>
        protected bool IsInitialized()
        {
            return m_bInitialized != 0 || m_bIsReadWriteList != 0;
        }

        //--- Sorted views --------------------------------------------------------

        protected ObjectSetTemplate<T> GetSortedByStringIndex1(bool ascending)
        {
            // Returns the cached view for the direction or creates it once with the set's own
            // string-key order.
            return GetSortedView(ref m_refContainerSortedByStringIndex1Ascending, ref m_refContainerSortedByStringIndex1Descending, ascending, asc => CreateSortedCopy(asc, CompareByStringIndex1));
        }

        protected ObjectSetTemplate<T> GetSortedByStringIndex2(bool ascending)
        {
            // Same caching as string index 1, in the string-index-2 view fields.
            return GetSortedView(ref m_refContainerSortedByStringIndex2Ascending, ref m_refContainerSortedByStringIndex2Descending, ascending, asc => CreateSortedCopy(asc, CompareByStringIndex2));
        }

        protected ObjectSetTemplate<T> GetSortedByNumberIndex1(bool ascending)
        {
            // Same caching in the number-index view fields, ordered by CompareByNumberIndex1.
            return GetSortedView(ref m_refContainerSortedByNumberIndex1Ascending, ref m_refContainerSortedByNumberIndex1Descending, ascending, asc => CreateSortedCopy(asc, CompareByNumberIndex1));
        }

        // A copy sorted by the comparison (elements with equal keys keep their order).
        private ObjectSetTemplate<T> CreateSortedCopy(bool ascending, Comparison<T> comparison)
        {
            // Works on a snapshot of the list, so the source set itself is never reordered.
            List<T> sorted = new List<T>(m_refObjects);
            // Positions are sorted instead of elements, so a tie can fall back to the original
            // position.
            List<int> order = Enumerable.Range(0, sorted.Count).ToList();
            order.Sort((i, j) =>
            {
                // Descending swaps the arguments to the comparison but not the tie-break.
                int result = ascending ? comparison(sorted[i], sorted[j]) : comparison(sorted[j], sorted[i]);
                // List.Sort alone does not keep equal elements in order; the position tie-break
                // does. Keys b, a, b at positions 0, 1, 2 give 1, 0, 2 ascending and 0, 2, 1
                // descending.
                return result != 0 ? result : i.CompareTo(j);
            });
            // The positions are mapped back to elements and the copy is filled in that order.
            return CreateFilledCopy(order.Select(i => sorted[i]));
        }

        private ObjectSetTemplate<T> CreateFilledCopy(IEnumerable<T> elements)
        {
            // The copy is a new concrete set with its own empty indexes, built lazily like this
            // one's.
            ObjectSetTemplate<T> copy = CreateEmptySet();
            copy.InitializeForManualFill();
            foreach (T element in elements)
                copy.AddElement(element);
            // The copy is marked filled only after every element is in, so its indexes cover all
            // of them.
            copy.ManualFillCompleted();
            return copy;
        }

        //--- Indexes -------------------------------------------------------------

        private void ResetIndexes()
        {
            // Clears every index flag and every cached view, so each look-up and view after a
            // change is built from the current list.
            m_bObjectIndexInitialized = 0;
            m_bUniqueKeyIndexInitialized = 0;
            m_bStringIndex1Initialized = 0;
            m_bStringIndex2Initialized = 0;
            m_bNumberIndex1Initialized = 0;
            m_refContainerSortedByStringIndex1Ascending = null;
            m_refContainerSortedByStringIndex1Descending = null;
            m_refContainerSortedByStringIndex2Ascending = null;
            m_refContainerSortedByStringIndex2Descending = null;
            m_refContainerSortedByNumberIndex1Ascending = null;
            m_refContainerSortedByNumberIndex1Descending = null;
        }

        /// <summary>
        /// Builds a new dictionary and swaps it into the field afterwards, so the field never holds
        /// a half-built index.
        /// </summary>
        protected void BuildObjectIndex()
        {
            Dictionary<ICOMdbLibObject, int> objectIndex = new Dictionary<ICOMdbLibObject, int>();
            for (int i = 0; i < m_refObjects.Count; i++)
                objectIndex[m_refObjects[i]] = i;
            m_refObjectIndex = objectIndex;
            // Raising the flag with Interlocked.Exchange after storing the dictionary acts as a
            // full memory barrier, so a reader that sees 1 also sees the new index.
            Interlocked.Exchange(ref m_bObjectIndexInitialized, 1);
        }

        protected void BuildUniqueKeyIndex()
        {
            Dictionary<uint, T> uniqueKeyIndex = new Dictionary<uint, T>();
            // The first element in list order wins a duplicate unique key; later elements with
            // that key are not reachable through this index.
            foreach (T element in m_refObjects)
                if (!uniqueKeyIndex.ContainsKey(element.UniqueKey))
                    uniqueKeyIndex[element.UniqueKey] = element;
            m_refUniqueKeyIndex = uniqueKeyIndex;
            Interlocked.Exchange(ref m_bUniqueKeyIndexInitialized, 1);
        }

        /// <summary>
        /// Keys come from GetStringKey1, so elements whose key is null are left out of this index.
        /// </summary>
        protected void BuildStringIndex1()
        {
            m_refStringIndex1 = BuildIndex(GetStringKey1);
            Interlocked.Exchange(ref m_bStringIndex1Initialized, 1);
        }

        protected void BuildStringIndex2()
        {
            m_refStringIndex2 = BuildIndex(GetStringKey2);
            Interlocked.Exchange(ref m_bStringIndex2Initialized, 1);
        }

        protected void BuildNumberIndex1()
        {
            // Keyed by GetNumberKey1; since a uint is never null, every element is indexed,
            // including those whose key is 0.
            m_refNumberIndex1 = BuildIndex(GetNumberKey1);
            Interlocked.Exchange(ref m_bNumberIndex1Initialized, 1);
        }

        /// <summary>
        /// Groups elements by key in list order, creating each key's list on its first occurrence.
        /// </summary>
        private Dictionary<TKey, List<T>> BuildIndex<TKey>(Func<T, TKey> getKey)
        {
            Dictionary<TKey, List<T>> index = new Dictionary<TKey, List<T>>();
            foreach (T element in m_refObjects)
            {
                TKey key = getKey(element);
                // Only reference-type keys can be null here; for uint keys the check never skips
                // an element.
                if (key == null)
                    continue;
                List<T> entries;
                if (!index.TryGetValue(key, out entries))
                {
                    entries = new List<T>();
                    index[key] = entries;
                }
                entries.Add(element);
            }
            return index;
        }

        /// <summary>
        /// Null both for an unknown key and for a key whose list is empty; otherwise the earliest
        /// element in list order.
        /// </summary>
        private static T GetFirstEntry<TKey>(Dictionary<TKey, List<T>> index, TKey key)
        {
            List<T> entries;
            if (!index.TryGetValue(key, out entries) || entries.Count == 0)
                return null;
            return entries[0];
        }

        //--- IDisposable ---------------------------------------------------------

        protected virtual void Dispose(bool disposing)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            // No finalizer is declared here; SuppressFinalize stops the runtime from running one
            // that a derived set might declare.
            GC.SuppressFinalize(this);
        }
    }
}
