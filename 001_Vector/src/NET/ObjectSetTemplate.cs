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
        internal IAbsolutelyScheduledTiming InternalGetObject(int index) { return GetElementAt(m_refObjects, index); }
        internal override bool InternalContainsObject(ICOMdbLibObject @object) { if (m_bObjectIndexInitialized == 0) BuildObjectIndex(); return m_refObjectIndex.ContainsKey(@object); }
        internal override ICOMdbLibObject InternalGetObjectByUniqueKeyIndex(uint uniqueKey) { if (m_bUniqueKeyIndexInitialized == 0) BuildUniqueKeyIndex(); return GetUniqueKeyEntry(m_refUniqueKeyIndex, uniqueKey); }
        internal void InitializeForManualFill() { m_bIsManuallyFilled = 1; m_bInitializationInProgress = 1; }
        internal void AddElement(IAbsolutelyScheduledTiming element) { m_refObjects.Add(element); ResetIndexes(); }
        public void ManualFillCompleted() { m_bInitializationInProgress = 0; m_bInitialized = 1; }
        internal void InitializeAsReadWriteList() { m_bIsReadWriteList = 1; }
        internal bool RemoveElement(IAbsolutelyScheduledTiming element) { ResetIndexes(); return m_refObjects.Remove(element); }
        private void ResetIndexes() { m_bObjectIndexInitialized = 0; m_bUniqueKeyIndexInitialized = 0; }
    }

    partial class AssignedFrameCollectionBase
    {
        internal IXCPAssignedFrame InternalGetObject(int index) { return GetElementAt(m_refObjects, index); }
        internal override bool InternalContainsObject(ICOMdbLibObject @object) { if (m_bObjectIndexInitialized == 0) BuildObjectIndex(); return m_refObjectIndex.ContainsKey(@object); }
        internal override ICOMdbLibObject InternalGetObjectByUniqueKeyIndex(uint uniqueKey) { if (m_bUniqueKeyIndexInitialized == 0) BuildUniqueKeyIndex(); return GetUniqueKeyEntry(m_refUniqueKeyIndex, uniqueKey); }
        internal void InitializeForManualFill() { m_bIsManuallyFilled = 1; m_bInitializationInProgress = 1; }
        internal void AddElement(IXCPAssignedFrame element) { m_refObjects.Add(element); ResetIndexes(); }
        public void ManualFillCompleted() { m_bInitializationInProgress = 0; m_bInitialized = 1; }
        internal void InitializeAsReadWriteList() { m_bIsReadWriteList = 1; }
        internal bool RemoveElement(IXCPAssignedFrame element) { ResetIndexes(); return m_refObjects.Remove(element); }
        private void ResetIndexes() { m_bObjectIndexInitialized = 0; m_bUniqueKeyIndexInitialized = 0; }
    }

    partial class ConditionContainerBase
    {
        internal ICondition InternalGetObject(int index) { return GetElementAt(m_refObjects, index); }
        internal override bool InternalContainsObject(ICOMdbLibObject @object) { if (m_bObjectIndexInitialized == 0) BuildObjectIndex(); return m_refObjectIndex.ContainsKey(@object); }
        internal override ICOMdbLibObject InternalGetObjectByUniqueKeyIndex(uint uniqueKey) { if (m_bUniqueKeyIndexInitialized == 0) BuildUniqueKeyIndex(); return GetUniqueKeyEntry(m_refUniqueKeyIndex, uniqueKey); }
        internal void InitializeForManualFill() { m_bIsManuallyFilled = 1; m_bInitializationInProgress = 1; }
        internal void AddElement(ICondition element) { m_refObjects.Add(element); ResetIndexes(); }
        public void ManualFillCompleted() { m_bInitializationInProgress = 0; m_bInitialized = 1; }
        internal void InitializeAsReadWriteList() { m_bIsReadWriteList = 1; }
        internal bool RemoveElement(ICondition element) { ResetIndexes(); return m_refObjects.Remove(element); }
        private void ResetIndexes() { m_bObjectIndexInitialized = 0; m_bUniqueKeyIndexInitialized = 0; }
    }

    partial class ConfigurableFrameSetBase
    {
        internal IConfigurableFrame InternalGetObject(int index) { return GetElementAt(m_refObjects, index); }
        internal override bool InternalContainsObject(ICOMdbLibObject @object) { if (m_bObjectIndexInitialized == 0) BuildObjectIndex(); return m_refObjectIndex.ContainsKey(@object); }
        internal override ICOMdbLibObject InternalGetObjectByUniqueKeyIndex(uint uniqueKey) { if (m_bUniqueKeyIndexInitialized == 0) BuildUniqueKeyIndex(); return GetUniqueKeyEntry(m_refUniqueKeyIndex, uniqueKey); }
        internal void InitializeForManualFill() { m_bIsManuallyFilled = 1; m_bInitializationInProgress = 1; }
        internal void AddElement(IConfigurableFrame element) { m_refObjects.Add(element); ResetIndexes(); }
        public void ManualFillCompleted() { m_bInitializationInProgress = 0; m_bInitialized = 1; }
        internal void InitializeAsReadWriteList() { m_bIsReadWriteList = 1; }
        internal bool RemoveElement(IConfigurableFrame element) { ResetIndexes(); return m_refObjects.Remove(element); }
        private void ResetIndexes() { m_bObjectIndexInitialized = 0; m_bUniqueKeyIndexInitialized = 0; }
    }

    partial class CyclicTimingCollectionBase
    {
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
        internal IEventControlledTiming InternalGetObject(int index) { return GetElementAt(m_refObjects, index); }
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
        internal ILINScheduleTableSlot InternalGetObject(int index) { return GetElementAt(m_refObjects, index); }
        internal override bool InternalContainsObject(ICOMdbLibObject @object) { if (m_bObjectIndexInitialized == 0) BuildObjectIndex(); return m_refObjectIndex.ContainsKey(@object); }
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
        internal INCFBitrate InternalGetObject(int index) { return GetElementAt(m_refObjects, index); }
        internal override bool InternalContainsObject(ICOMdbLibObject @object) { if (m_bObjectIndexInitialized == 0) BuildObjectIndex(); return m_refObjectIndex.ContainsKey(@object); }
        internal override ICOMdbLibObject InternalGetObjectByUniqueKeyIndex(uint uniqueKey) { if (m_bUniqueKeyIndexInitialized == 0) BuildUniqueKeyIndex(); return GetUniqueKeyEntry(m_refUniqueKeyIndex, uniqueKey); }
        internal void InitializeForManualFill() { m_bIsManuallyFilled = 1; m_bInitializationInProgress = 1; }
        internal void AddElement(INCFBitrate element) { m_refObjects.Add(element); ResetIndexes(); }
        public void ManualFillCompleted() { m_bInitializationInProgress = 0; m_bInitialized = 1; }
        internal void InitializeAsReadWriteList() { m_bIsReadWriteList = 1; }
        internal bool RemoveElement(INCFBitrate element) { ResetIndexes(); return m_refObjects.Remove(element); }
        private void ResetIndexes() { m_bObjectIndexInitialized = 0; m_bUniqueKeyIndexInitialized = 0; }
    }

    partial class NcfNadSetBase
    {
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
        internal IDatabase InternalGetObject(int index) { return GetElementAt(m_refObjects, index); }
        internal override bool InternalContainsObject(ICOMdbLibObject @object) { if (m_bObjectIndexInitialized == 0) BuildObjectIndex(); return m_refObjectIndex.ContainsKey(@object); }
        internal override ICOMdbLibObject InternalGetObjectByUniqueKeyIndex(uint uniqueKey) { if (m_bUniqueKeyIndexInitialized == 0) BuildUniqueKeyIndex(); return GetUniqueKeyEntry(m_refUniqueKeyIndex, uniqueKey); }
        internal IDatabase InternalGetObjectByStringIndex1(string keyString) { if (m_bStringIndex1Initialized == 0) BuildStringIndex1(); return InternalGetObjectByStringIndex_X(m_refStringIndex1, keyString); }
        internal void InitializeForManualFill() { m_bIsManuallyFilled = 1; m_bInitializationInProgress = 1; }
        internal void AddElement(IDatabase element) { m_refObjects.Add(element); ResetIndexes(); }
        internal void InitializeAsReadWriteList() { m_bIsReadWriteList = 1; }
        internal bool RemoveElement(IDatabase element) { ResetIndexes(); return m_refObjects.Remove(element); }
        private void ResetIndexes() { m_bObjectIndexInitialized = 0; m_bUniqueKeyIndexInitialized = 0; m_bStringIndex1Initialized = 0; }
    }

    partial class DBNetworkSetBase
    {
        internal IDBNetwork InternalGetObject(int index) { return GetElementAt(m_refObjects, index); }
        internal override bool InternalContainsObject(ICOMdbLibObject @object) { if (m_bObjectIndexInitialized == 0) BuildObjectIndex(); return m_refObjectIndex.ContainsKey(@object); }
        internal override ICOMdbLibObject InternalGetObjectByUniqueKeyIndex(uint uniqueKey) { if (m_bUniqueKeyIndexInitialized == 0) BuildUniqueKeyIndex(); return GetUniqueKeyEntry(m_refUniqueKeyIndex, uniqueKey); }
        internal IDBNetwork InternalGetObjectByStringIndex1(string keyString) { if (m_bStringIndex1Initialized == 0) BuildStringIndex1(); return InternalGetObjectByStringIndex_X(m_refStringIndex1, keyString); }
        internal void InitializeForManualFill() { m_bIsManuallyFilled = 1; m_bInitializationInProgress = 1; }
        internal void AddElement(IDBNetwork element) { m_refObjects.Add(element); ResetIndexes(); }
        internal void InitializeAsReadWriteList() { m_bIsReadWriteList = 1; }
        internal bool RemoveElement(IDBNetwork element) { ResetIndexes(); return m_refObjects.Remove(element); }
        private void ResetIndexes() { m_bObjectIndexInitialized = 0; m_bUniqueKeyIndexInitialized = 0; m_bStringIndex1Initialized = 0; m_refContainerSortedByStringIndex1Ascending = null; m_refContainerSortedByStringIndex1Descending = null; }

        public virtual IDBNetworkSet GetDBNetworksSortedByName(bool ascending)
        {
            return GetSortedView(ref m_refContainerSortedByStringIndex1Ascending, ref m_refContainerSortedByStringIndex1Descending, ascending, CreateSortedByStringIndex1);
        }

        private IDBNetworkSet CreateSortedByStringIndex1(bool ascending)
        {
            VDBNetworkSet sortedSet = new VDBNetworkSet();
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
        internal IEnvVar InternalGetObject(int index) { return GetElementAt(m_refObjects, index); }
        internal override bool InternalContainsObject(ICOMdbLibObject @object) { if (m_bObjectIndexInitialized == 0) BuildObjectIndex(); return m_refObjectIndex.ContainsKey(@object); }
        internal override ICOMdbLibObject InternalGetObjectByUniqueKeyIndex(uint uniqueKey) { if (m_bUniqueKeyIndexInitialized == 0) BuildUniqueKeyIndex(); return GetUniqueKeyEntry(m_refUniqueKeyIndex, uniqueKey); }
        internal IEnvVar InternalGetObjectByStringIndex1(string keyString) { if (m_bStringIndex1Initialized == 0) BuildStringIndex1(); return InternalGetObjectByStringIndex_X(m_refStringIndex1, keyString); }
        internal void InitializeForManualFill() { m_bIsManuallyFilled = 1; m_bInitializationInProgress = 1; }
        internal void AddElement(IEnvVar element) { m_refObjects.Add(element); ResetIndexes(); }
        internal void InitializeAsReadWriteList() { m_bIsReadWriteList = 1; }
        internal bool RemoveElement(IEnvVar element) { ResetIndexes(); return m_refObjects.Remove(element); }
        private void ResetIndexes() { m_bObjectIndexInitialized = 0; m_bUniqueKeyIndexInitialized = 0; m_bStringIndex1Initialized = 0; m_refContainerSortedByStringIndex1Ascending = null; m_refContainerSortedByStringIndex1Descending = null; }

        // Fills the (new, empty) result set with all elements of a key.
        internal IEnvVarSet InternalGetObjectsByStringIndex1(string keyString, ref IEnvVarSet result)
        {
            if (m_bStringIndex1Initialized == 0)
                BuildStringIndex1();
            EnvVarContainer resultSet = (EnvVarContainer)result;
            resultSet.InitializeForManualFill();
            foreach (IEnvVar element in GetIndexEntries(m_refStringIndex1, keyString))
                resultSet.AddElement(element);
            resultSet.ManualFillCompleted();
            return result;
        }

        public virtual IEnvVarSet GetEnvVarsSortedByName(bool ascending)
        {
            return GetSortedView(ref m_refContainerSortedByStringIndex1Ascending, ref m_refContainerSortedByStringIndex1Descending, ascending, CreateSortedByStringIndex1);
        }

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
        internal IAttributeDefinition InternalGetObject(int index) { return GetElementAt(m_refObjects, index); }
        internal override bool InternalContainsObject(ICOMdbLibObject @object) { if (m_bObjectIndexInitialized == 0) BuildObjectIndex(); return m_refObjectIndex.ContainsKey(@object); }
        internal override ICOMdbLibObject InternalGetObjectByUniqueKeyIndex(uint uniqueKey) { if (m_bUniqueKeyIndexInitialized == 0) BuildUniqueKeyIndex(); return GetUniqueKeyEntry(m_refUniqueKeyIndex, uniqueKey); }
        internal IAttributeDefinition InternalGetObjectByStringIndex1(string keyString) { if (m_bStringIndex1Initialized == 0) BuildStringIndex1(); return InternalGetObjectByStringIndex_X(m_refStringIndex1, keyString); }
        internal void InitializeForManualFill() { m_bIsManuallyFilled = 1; m_bInitializationInProgress = 1; }
        internal void AddElement(IAttributeDefinition element) { m_refObjects.Add(element); ResetIndexes(); }
        internal void InitializeAsReadWriteList() { m_bIsReadWriteList = 1; }
        internal bool RemoveElement(IAttributeDefinition element) { ResetIndexes(); return m_refObjects.Remove(element); }
        private void ResetIndexes() { m_bObjectIndexInitialized = 0; m_bUniqueKeyIndexInitialized = 0; m_bStringIndex1Initialized = 0; m_bNumberIndex1Initialized = 0; m_refContainerSortedByStringIndex1Ascending = null; m_refContainerSortedByStringIndex1Descending = null; }

        // Fills the (new, empty) result set with all elements of a key.
        internal IAttributeDefinitionSet InternalGetObjectsByNumberIndex1(uint keyNumber, ref IAttributeDefinitionSet result)
        {
            if (m_bNumberIndex1Initialized == 0)
                BuildNumberIndex1();
            AttributeDefinitionListBase resultSet = (AttributeDefinitionListBase)result;
            resultSet.InitializeForManualFill();
            foreach (IAttributeDefinition element in GetIndexEntries(m_refNumberIndex1, keyNumber))
                resultSet.AddElement(element);
            resultSet.ManualFillCompleted();
            return result;
        }

        public virtual IAttributeDefinitionSet GetAttributeDefinitionsSortedByName(bool ascending)
        {
            return GetSortedView(ref m_refContainerSortedByStringIndex1Ascending, ref m_refContainerSortedByStringIndex1Descending, ascending, CreateSortedByStringIndex1);
        }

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
        internal IAttributeValue InternalGetObject(int index) { return GetElementAt(m_refObjects, index); }
        internal override bool InternalContainsObject(ICOMdbLibObject @object) { if (m_bObjectIndexInitialized == 0) BuildObjectIndex(); return m_refObjectIndex.ContainsKey(@object); }
        internal override ICOMdbLibObject InternalGetObjectByUniqueKeyIndex(uint uniqueKey) { if (m_bUniqueKeyIndexInitialized == 0) BuildUniqueKeyIndex(); return GetUniqueKeyEntry(m_refUniqueKeyIndex, uniqueKey); }
        internal IAttributeValue InternalGetObjectByStringIndex1(string keyString) { if (m_bStringIndex1Initialized == 0) BuildStringIndex1(); return InternalGetObjectByStringIndex_X(m_refStringIndex1, keyString); }
        internal void InitializeForManualFill() { m_bIsManuallyFilled = 1; m_bInitializationInProgress = 1; }
        internal void AddElement(IAttributeValue element) { m_refObjects.Add(element); ResetIndexes(); }
        public void ManualFillCompleted() { m_bInitializationInProgress = 0; m_bInitialized = 1; }
        internal void InitializeAsReadWriteList() { m_bIsReadWriteList = 1; }
        internal bool RemoveElement(IAttributeValue element) { ResetIndexes(); return m_refObjects.Remove(element); }
        private void ResetIndexes() { m_bObjectIndexInitialized = 0; m_bUniqueKeyIndexInitialized = 0; m_bStringIndex1Initialized = 0; m_refContainerSortedByStringIndex1Ascending = null; m_refContainerSortedByStringIndex1Descending = null; }

        public virtual IAttributeValueSet GetAttributeValuesSortedByName(bool ascending)
        {
            return GetSortedView(ref m_refContainerSortedByStringIndex1Ascending, ref m_refContainerSortedByStringIndex1Descending, ascending, CreateSortedByStringIndex1);
        }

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
        internal ITextualEncoding InternalGetObject(int index) { return GetElementAt(m_refObjects, index); }
        internal override bool InternalContainsObject(ICOMdbLibObject @object) { if (m_bObjectIndexInitialized == 0) BuildObjectIndex(); return m_refObjectIndex.ContainsKey(@object); }
        internal override ICOMdbLibObject InternalGetObjectByUniqueKeyIndex(uint uniqueKey) { if (m_bUniqueKeyIndexInitialized == 0) BuildUniqueKeyIndex(); return GetUniqueKeyEntry(m_refUniqueKeyIndex, uniqueKey); }
        internal ITextualEncoding InternalGetObjectByStringIndex1(string keyString) { if (m_bStringIndex1Initialized == 0) BuildStringIndex1(); return InternalGetObjectByStringIndex_X(m_refStringIndex1, keyString); }
        internal ITextualEncoding InternalGetObjectByLargeNumberIndex1(long keyNumber) { if (m_bLargeNumberIndex1Initialized == 0) BuildLargeNumberIndex1(); return InternalGetObjectByLargeNumberIndex_X(m_refLargeNumberIndex1, keyNumber); }
        internal void InitializeForManualFill() { m_bIsManuallyFilled = 1; m_bInitializationInProgress = 1; }
        internal void AddElement(ITextualEncoding element) { m_refObjects.Add(element); ResetIndexes(); }
        public void ManualFillCompleted() { m_bInitializationInProgress = 0; m_bInitialized = 1; }
        internal void InitializeAsReadWriteList() { m_bIsReadWriteList = 1; }
        internal bool RemoveElement(ITextualEncoding element) { ResetIndexes(); return m_refObjects.Remove(element); }
        private void ResetIndexes() { m_bObjectIndexInitialized = 0; m_bUniqueKeyIndexInitialized = 0; m_bStringIndex1Initialized = 0; m_bLargeNumberIndex1Initialized = 0; m_refContainerSortedByStringIndex1Ascending = null; m_refContainerSortedByStringIndex1Descending = null; m_refContainerSortedByLargeNumberIndex1Ascending = null; m_refContainerSortedByLargeNumberIndex1Descending = null; }

        public virtual ITextualEncodingSet GetTextualEncodingsSortedByText(bool ascending)
        {
            return GetSortedView(ref m_refContainerSortedByStringIndex1Ascending, ref m_refContainerSortedByStringIndex1Descending, ascending, CreateSortedByStringIndex1);
        }

        public virtual ITextualEncodingSet GetTextualEncodingsSortedByIndex(bool ascending)
        {
            return GetSortedView(ref m_refContainerSortedByLargeNumberIndex1Ascending, ref m_refContainerSortedByLargeNumberIndex1Descending, ascending, CreateSortedByLargeNumberIndex1);
        }

        private ITextualEncodingSet CreateSortedByStringIndex1(bool ascending)
        {
            VTextualEncodingSet sortedSet = CreateCopy();
            sortedSet.SortByStringIndex1(ascending);
            return sortedSet;
        }

        private ITextualEncodingSet CreateSortedByLargeNumberIndex1(bool ascending)
        {
            VTextualEncodingSet sortedSet = CreateCopy();
            sortedSet.SortByLargeNumberIndex1(ascending);
            return sortedSet;
        }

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
        internal IOriginalFlexRayFrameName InternalGetObject(int index) { return GetElementAt(m_refObjects, index); }
        internal override bool InternalContainsObject(ICOMdbLibObject @object) { if (m_bObjectIndexInitialized == 0) BuildObjectIndex(); return m_refObjectIndex.ContainsKey(@object); }
        internal override ICOMdbLibObject InternalGetObjectByUniqueKeyIndex(uint uniqueKey) { if (m_bUniqueKeyIndexInitialized == 0) BuildUniqueKeyIndex(); return GetUniqueKeyEntry(m_refUniqueKeyIndex, uniqueKey); }
        internal IOriginalFlexRayFrameName InternalGetObjectByNumberIndex1(uint keyNumber) { if (m_bNumberIndex1Initialized == 0) BuildNumberIndex1(); return InternalGetObjectByNumberIndex_X(m_refNumberIndex1, keyNumber); }
        internal void InitializeForManualFill() { m_bIsManuallyFilled = 1; m_bInitializationInProgress = 1; }
        internal void AddElement(IOriginalFlexRayFrameName element) { m_refObjects.Add(element); ResetIndexes(); }
        public void ManualFillCompleted() { m_bInitializationInProgress = 0; m_bInitialized = 1; }
        internal void InitializeAsReadWriteList() { m_bIsReadWriteList = 1; }
        internal bool RemoveElement(IOriginalFlexRayFrameName element) { ResetIndexes(); return m_refObjects.Remove(element); }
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
        internal IFIBEXSignalTypeAttribute InternalGetObject(int index) { return GetElementAt(m_refObjects, index); }
        internal override bool InternalContainsObject(ICOMdbLibObject @object) { if (m_bObjectIndexInitialized == 0) BuildObjectIndex(); return m_refObjectIndex.ContainsKey(@object); }
        internal override ICOMdbLibObject InternalGetObjectByUniqueKeyIndex(uint uniqueKey) { if (m_bUniqueKeyIndexInitialized == 0) BuildUniqueKeyIndex(); return GetUniqueKeyEntry(m_refUniqueKeyIndex, uniqueKey); }
        internal void InitializeForManualFill() { m_bIsManuallyFilled = 1; m_bInitializationInProgress = 1; }
        internal void AddElement(IFIBEXSignalTypeAttribute element) { m_refObjects.Add(element); ResetIndexes(); }
        internal void InitializeAsReadWriteList() { m_bIsReadWriteList = 1; }
        internal bool RemoveElement(IFIBEXSignalTypeAttribute element) { ResetIndexes(); return m_refObjects.Remove(element); }
        private void ResetIndexes() { m_bObjectIndexInitialized = 0; m_bUniqueKeyIndexInitialized = 0; m_bStringIndex1Initialized = 0; m_refContainerSortedByStringIndex1Ascending = null; m_refContainerSortedByStringIndex1Descending = null; }

        // Build string index 1 (keyed by name)
        protected void BuildStringIndex1()
        {
            m_refStringIndex1 = new Dictionary<string, List<IFIBEXSignalTypeAttribute>>();
            foreach (IFIBEXSignalTypeAttribute attribute in m_refObjects)
            {
                string key = attribute.Name;
                if (!m_refStringIndex1.ContainsKey(key))
                    m_refStringIndex1[key] = new List<IFIBEXSignalTypeAttribute>();
                m_refStringIndex1[key].Add(attribute);
            }
            Interlocked.Exchange(ref m_bStringIndex1Initialized, 1);
        }

        internal IFIBEXSignalTypeAttribute InternalGetObjectByStringIndex1(string keyString)
        {
            if (m_bStringIndex1Initialized == 0)
                BuildStringIndex1();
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

        public virtual IFIBEXSignalTypeAttributeSet GetFIBEXSignalTypeAttributesSortedByName(bool ascending)
        {
            return GetSortedView(ref m_refContainerSortedByStringIndex1Ascending, ref m_refContainerSortedByStringIndex1Descending, ascending, CreateSortedByStringIndex1);
        }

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
