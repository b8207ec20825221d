/*
 * Gives five generated set classes one shared way to fill themselves from a pool record's object
 * list. Each InitializeFromPoolObjectRepList passes the set's m_refObjects, the business object
 * lookup, the owning record and the list to FillFromPoolObjectRepList. Only after that call
 * returns does it set m_bInitialized to 1.
 */
using DataManagement;
using InternalStorage;

namespace NET
{
    //**************************************************************************
    // Full fill of the generated set bases that the LIN wrappers return: the NET objects of a PoolObjectRepList of the
    // wrapper's record (ObjectSetRoot.FillFromPoolObjectRepList), in list order.
    //**************************************************************************

    partial class ConfigurableFrameSetBase
    {
        /// <summary>
        /// The flag is set after the fill returns, so a fill that throws leaves the set marked
        /// uninitialized; the four methods below behave the same way.
        /// </summary>
        internal unsafe void InitializeFromPoolObjectRepList(IBusinessObjectLookupNET* boLookup, PoolObject* record, PoolObjectRepList* list) { FillFromPoolObjectRepList(m_refObjects, boLookup, record, list); m_bInitialized = 1; }
    }

    partial class LINScheduleTableSlotSetBase
    {
        internal unsafe void InitializeFromPoolObjectRepList(IBusinessObjectLookupNET* boLookup, PoolObject* record, PoolObjectRepList* list) { FillFromPoolObjectRepList(m_refObjects, boLookup, record, list); m_bInitialized = 1; }
    }

    partial class NCFBitrateSetBase
    {
        internal unsafe void InitializeFromPoolObjectRepList(IBusinessObjectLookupNET* boLookup, PoolObject* record, PoolObjectRepList* list) { FillFromPoolObjectRepList(m_refObjects, boLookup, record, list); m_bInitialized = 1; }
    }

    partial class NcfSidSetBase
    {
        internal unsafe void InitializeFromPoolObjectRepList(IBusinessObjectLookupNET* boLookup, PoolObject* record, PoolObjectRepList* list) { FillFromPoolObjectRepList(m_refObjects, boLookup, record, list); m_bInitialized = 1; }
    }

    partial class NcfNadSetBase
    {
        internal unsafe void InitializeFromPoolObjectRepList(IBusinessObjectLookupNET* boLookup, PoolObject* record, PoolObjectRepList* list) { FillFromPoolObjectRepList(m_refObjects, boLookup, record, list); m_bInitialized = 1; }
    }
}
