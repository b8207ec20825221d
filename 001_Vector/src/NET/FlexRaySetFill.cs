/*
 * Adds one InitializeFromPoolObjectRepList method to each of ten set or collection classes, all
 * with the same body. Each method forwards the lookup, the owning pool record and the list to
 * FillFromPoolObjectRepList, together with the class's own m_refObjects store, and then marks the
 * instance initialised. Wrappers such as the FlexRay PDU call it from their deferred setup in
 * place of FillSet.
 */
using DataManagement;
using InternalStorage;

namespace NET
{
    //**************************************************************************
    // Full fill of the generated set bases that the FlexRay, XCP and FIBEX+ wrappers return: the NET objects of a
    // PoolObjectRepList of the wrapper's record (ObjectSetRoot.FillFromPoolObjectRepList), in list order.
    //**************************************************************************

    partial class CyclicTimingCollectionBase
    {
        /// <summary>
        /// m_bInitialized is set only after the fill returns, so if FillFromPoolObjectRepList
        /// throws, the set stays marked uninitialised.
        /// </summary>
        internal unsafe void InitializeFromPoolObjectRepList(IBusinessObjectLookupNET* boLookup, PoolObject* record, PoolObjectRepList* list) { FillFromPoolObjectRepList(m_refObjects, boLookup, record, list); m_bInitialized = 1; }
    }

    partial class EventControlledTimingCollectionBase
    {
        /// <summary>
        /// Same two steps as the cyclic timing version. The record argument is the object whose
        /// field holds the list, not an element of it.
        /// </summary>
        internal unsafe void InitializeFromPoolObjectRepList(IBusinessObjectLookupNET* boLookup, PoolObject* record, PoolObjectRepList* list) { FillFromPoolObjectRepList(m_refObjects, boLookup, record, list); m_bInitialized = 1; }
    }

    partial class RequestControlledTimingCollectionBase
    {
        /// <summary>
        /// Request-controlled timings take the identical path; the PDU wrapper calls this right
        /// after the event-controlled version.
        /// </summary>
        internal unsafe void InitializeFromPoolObjectRepList(IBusinessObjectLookupNET* boLookup, PoolObject* record, PoolObjectRepList* list) { FillFromPoolObjectRepList(m_refObjects, boLookup, record, list); m_bInitialized = 1; }
    }

    partial class AbsolutelyScheduledTimingCollectionBase
    {
        /// <summary>
        /// Same body for absolutely scheduled timings: fill m_refObjects from the list, then set
        /// the flag.
        /// </summary>
        internal unsafe void InitializeFromPoolObjectRepList(IBusinessObjectLookupNET* boLookup, PoolObject* record, PoolObjectRepList* list) { FillFromPoolObjectRepList(m_refObjects, boLookup, record, list); m_bInitialized = 1; }
    }

    partial class OriginalFlexRayFrameNameCollectionBase
    {
        internal unsafe void InitializeFromPoolObjectRepList(IBusinessObjectLookupNET* boLookup, PoolObject* record, PoolObjectRepList* list) { FillFromPoolObjectRepList(m_refObjects, boLookup, record, list); m_bInitialized = 1; }
    }

    partial class ConditionContainerBase
    {
        /// <summary>
        /// Condition and signal trigger containers use the same fill-then-flag sequence as the
        /// timing collections.
        /// </summary>
        internal unsafe void InitializeFromPoolObjectRepList(IBusinessObjectLookupNET* boLookup, PoolObject* record, PoolObjectRepList* list) { FillFromPoolObjectRepList(m_refObjects, boLookup, record, list); m_bInitialized = 1; }
    }

    partial class SignalTriggerContainerBase
    {
        internal unsafe void InitializeFromPoolObjectRepList(IBusinessObjectLookupNET* boLookup, PoolObject* record, PoolObjectRepList* list) { FillFromPoolObjectRepList(m_refObjects, boLookup, record, list); m_bInitialized = 1; }
    }

    partial class AssignedFrameCollectionBase
    {
        internal unsafe void InitializeFromPoolObjectRepList(IBusinessObjectLookupNET* boLookup, PoolObject* record, PoolObjectRepList* list) { FillFromPoolObjectRepList(m_refObjects, boLookup, record, list); m_bInitialized = 1; }
    }

    partial class ProtectedResourceCollection
    {
        /// <summary>
        /// The protected resource and sub-frame extension collections repeat the same body
        /// unchanged.
        /// </summary>
        internal unsafe void InitializeFromPoolObjectRepList(IBusinessObjectLookupNET* boLookup, PoolObject* record, PoolObjectRepList* list) { FillFromPoolObjectRepList(m_refObjects, boLookup, record, list); m_bInitialized = 1; }
    }

    partial class SubFrameExtensionCollection
    {
        /// <summary>
        /// Last of the ten. Any further set filled this way needs a matching method with the same
        /// two steps in the same order.
        /// </summary>
        internal unsafe void InitializeFromPoolObjectRepList(IBusinessObjectLookupNET* boLookup, PoolObject* record, PoolObjectRepList* list) { FillFromPoolObjectRepList(m_refObjects, boLookup, record, list); m_bInitialized = 1; }
    }
}
