using System;
using System.Collections;
using System.Collections.Generic;
using Vector.COMdbLib;

namespace NET
{
    //**************************************************************************
    /// <summary>
    /// Root of the generated set template (the …SetBase / …CollectionBase / …Container classes).
    /// A set base keeps its elements, its lazily built indexes and its flags in its own m_ fields;
    /// its template part (NET/ObjectSetTemplate.cs) implements the look-ups and the fill API on
    /// them with the helpers below.
    /// </summary>
    //**************************************************************************
    internal abstract class ObjectSetRoot
    {
        //--- Look-ups of a set base without template part ------------------
        // (they reach the elements through the set's own enumerator; a template part overrides them
        // with the set's object index and unique key index)

        internal virtual bool InternalContainsObject(ICOMdbLibObject @object)
        {
            // The cast needs the derived set to implement IEnumerable, otherwise it throws
            // InvalidCastException. The scan is linear and compares references, so each call on n
            // elements may take n steps.
            foreach (ICOMdbLibObject element in (IEnumerable)this)
            {
                if (element == @object)
                    return true;
            }
            return false;
        }

        internal virtual ICOMdbLibObject InternalGetObjectByUniqueKeyIndex(uint uniqueKey)
        {
            foreach (ICOMdbLibObject element in (IEnumerable)this)
            {
                // The first element in enumeration order with the key wins. A null element throws
                // NullReferenceException here.
                if (element.UniqueKey == uniqueKey)
                    return element;
            }
            return null;
        }

        //--- Helpers of the template parts ---------------------------------

        // Element at a position of the list, null outside of it.
        protected static T GetElementAt<T>(List<T> objects, int index) where T : class
        {
            // Out-of-range positions give null instead of throwing. A uint cast to int, such as
            // 4294967295 becoming -1, also gives null.
            if (index < 0 || index >= objects.Count)
                return null;
            return objects[index];
        }

        // Entry of the unique key index, null if there is none.
        protected static T GetUniqueKeyEntry<T>(Dictionary<uint, T> uniqueKeyIndex, uint uniqueKey) where T : class
        {
            T element;
            if (!uniqueKeyIndex.TryGetValue(uniqueKey, out element))
                return null;
            return element;
        }

        // Entries of a string/number index for a key (an empty list if there are none).
        protected static List<T> GetIndexEntries<TKey, T>(Dictionary<TKey, List<T>> index, TKey key)
        {
            List<T> entries;
            // The empty list is not stored in the index, so adding to it leaves the index
            // unchanged. A found list is the index's own list.
            if (!index.TryGetValue(key, out entries))
                return new List<T>();
            return entries;
        }

        // Full fill: the NET objects of the handles in a record's PoolObjectRepList, in list order (the sets that a
        // wrapper's property returns; ObjectSetTemplate<T>.InitializeFromPoolObjectRepList).
        protected static unsafe void FillFromPoolObjectRepList<T>(List<T> objects, DataManagement.IBusinessObjectLookupNET* boLookup, InternalStorage.PoolObject* record, InternalStorage.PoolObjectRepList* list) where T : class
        {
            // The count is read once, so exactly that many handles are added. The list is appended
            // to, not cleared, so elements already in objects stay in front.
            uint count = list->count;
            uint* entries = Module1.GetPoolObjectRepListEntries(record, list);
            // An object that is not a T throws InvalidCastException, and the elements added before
            // it stay in the list.
            for (uint i = 0; i < count; i++)
                objects.Add((T)Module1.GetPoolObjectByHandle((DataManagement.VBusinessObjectLookupNET*)boLookup, entries[i]));
        }

        // Sorted view of a set: created once per sort order by copying the set and sorting the copy.
        protected static TSet GetSortedView<TSet>(ref TSet ascendingView, ref TSet descendingView, bool ascending, Func<bool, TSet> createSortedCopy) where TSet : class
        {
            if (ascending)
            {
                // Each direction is built on its first request and then returned as the same
                // instance until its field is set back to null. A createSortedCopy that returns
                // null is called again on every request.
                if (ascendingView == null)
                    ascendingView = createSortedCopy(true);
                return ascendingView;
            }
            if (descendingView == null)
                descendingView = createSortedCopy(false);
            return descendingView;
        }
    }

    //--- The roots named in the set bases' base lists ----------------------

    internal abstract class DatabaseSetRoot : ObjectSetRoot { }
    internal abstract class DBNetworkSetRoot : ObjectSetRoot { }
    internal abstract class ContainerBase : ObjectSetRoot { }
    internal abstract class IndexedContainerBase : ObjectSetRoot { }
    internal abstract class DefinitionListBase : ObjectSetRoot { }
    internal abstract class ObjectListBase : ObjectSetRoot { }
    internal abstract class TextualEncodingSetBase : ObjectSetRoot { }
    internal abstract class FibexObjectBase : ObjectSetRoot { }
    internal abstract class EventTimingSetBase : ObjectSetRoot { }
    internal abstract class RequestTimingSetBase : ObjectSetRoot { }
    internal abstract class AbsolutelyScheduledTimingSetCore : ObjectSetRoot { }
    internal abstract class OriginalFlexRayFrameNameSetCore : ObjectSetRoot { }
    internal abstract class FrameSetBase : ObjectSetRoot { }
    internal abstract class BitrateSetBase : ObjectSetRoot { }
    internal abstract class IndexedNodeCollection : ObjectSetRoot { }
    internal abstract class IndexedObjectCollection : ObjectSetRoot { }
    internal abstract class ProtectedResourceBase : ObjectSetRoot { }
    internal abstract class SubFrameExtensionBase : ObjectSetRoot { }
    internal abstract class AbstractXCPAssignedFrameSetBase : ObjectSetRoot { }
    internal abstract class ObjectSetBase2 : ObjectSetRoot { }
    internal abstract class SignalTriggerSetBase : ObjectSetRoot { }
    internal abstract class ConditionSetBase : ObjectSetRoot { }

    // Root of CyclicTimingCollectionBase and of XCPLoggingConfigurationSetBase. The latter has no
    // template part: its typed element access goes through its public set interface.
    internal abstract class ObjectSetBase : ObjectSetRoot
    {
        internal IXCPLoggingConfiguration InternalGetObject(int index)
        {
            // A negative index wraps to a large uint, for example -1 becomes 4294967295. The set
            // must implement ICOMdbLibObjectSet, and an element of another type throws
            // InvalidCastException.
            return (IXCPLoggingConfiguration)((ICOMdbLibObjectSet)this)[(uint)index];
        }
    }
}
