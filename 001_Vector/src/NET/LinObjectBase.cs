/*
 * Supplies the IDBNetwork data of a LIN bus from its LINBus pool record in two steps.
 * InitializeEnvironment copies the name, long name and comment into managed strings at once and
 * queues ResolveNetworkReferences for late initialization. When that callback runs, it looks up
 * the database object and builds the signal, frame-or-PDU, node, mapped-signal, signal-group and
 * attribute-value sets from the record's lists. Until then, Database and every set property return
 * null.
 */
namespace NET
{
    using System;
    using System.Runtime.InteropServices;
    using DataManagement;
    using InternalStorage;
    using InternalStorage.LIN;
    using Vector.COMdbLib;

    /// <summary>
    /// Common part of the LIN network objects (the IDBNetwork members of the LIN bus).
    /// </summary>
    internal class LinObjectBase : VCOMdbLibObjectImpl, IDisposable
    {
        private string m_Name;
        private string m_LongName;
        private string m_Comment;
        private IDatabase m_Database;
        private VSignalSet m_Signals;
        private VFrameOrPDUSet m_FrameOrPDUs;
        private VNodeSet m_Nodes;
        private VMappedSignalSet m_MappedSignals;
        private VSignalGroupSet m_SignalGroups;
        private VAttributeValueSet m_AttributeValues;
        private VAttributeAccess m_Attributes;


        public LinObjectBase()
        {
        }


        public virtual string Name
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            get
            {
                return m_Name;
            }
        }


        public virtual string LongName
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            get
            {
                return m_LongName;
            }
        }


        public virtual string Comment
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            get
            {
                return m_Comment;
            }
        }


        public virtual ISignalSet Signals => m_Signals;


        public virtual IFrameOrPDUSet FrameOrPDUs => m_FrameOrPDUs;


        public virtual INodeSet Nodes => m_Nodes;


        public virtual ISignalGroupSet SignalGroups => m_SignalGroups;


        public virtual IDatabase Database => m_Database;


        /// <summary>
        /// Combines the attribute values, the database and the environment, passing m_Attributes by
        /// reference; before late initialization m_AttributeValues and m_Database are still null.
        /// </summary>
        public virtual IAttributeAccess Attributes =>
            VAttributeAccess.Get(ref m_Attributes, COMdbLibObjectType.kObjNetwork, m_AttributeValues, m_Database, m_DatabaseEnvironmentNET);


        public virtual IMappedSignalSet MappedSignals => m_MappedSignals;


        public new unsafe void InitializeEnvironment(IBusinessObjectLookupNET* boLookup, IDatabaseEnvironmentNET databaseEnvironmentNET)
        {
            base.InitializeEnvironment(boLookup, databaseEnvironmentNET);
            // m_pPoolObject is read as a LINBus record, so the base must already hold a LINBus
            // pointer by the time this runs.
            LINBus* pLINBus = (LINBus*)m_pPoolObject;
            m_Name = GetStringFromCString(pLINBus->Name);
            m_LongName = GetStringFromCString(pLINBus->LongName);
            m_Comment = GetStringFromCString(pLINBus->Comment);
            // Reading the references is deferred to the late-init pass because they point at other
            // NET objects that may not exist yet at this point.
            AddLateInitObject(new LateInitForwarder(ResolveNetworkReferences));
        }


        // All NET objects exist: resolve the database and fill the sets.
        private unsafe void ResolveNetworkReferences(ILateInitInfos lateInitInfos)
        {
            LINBus* pLINBus = (LINBus*)m_pPoolObject;
            // GetPoolObject maps the record's database reference to its NET object, and the cast
            // requires that object to implement IDatabase.
            m_Database = (IDatabase)GetPoolObject(pLINBus->Database);
            m_Signals = new VSignalSet();
            FillSet(m_Signals, &pLINBus->Signals);
            m_FrameOrPDUs = new VFrameOrPDUSet();
            FillSet(m_FrameOrPDUs, &pLINBus->Frames);
            m_Nodes = new VNodeSet();
            FillSet(m_Nodes, &pLINBus->Nodes);
            m_MappedSignals = new VMappedSignalSet();
            FillSet(m_MappedSignals, &pLINBus->MappedSignals);
            m_SignalGroups = new VSignalGroupSet();
            FillSet(m_SignalGroups, &pLINBus->SignalGroups);
            m_AttributeValues = new VAttributeValueSet();
            // Attribute values go through the list fill with the bus record as owner, while the
            // other sets go through FillSet.
            m_AttributeValues.InitializeFromPoolObjectRepList(m_pBOLookup, m_pPoolObject, &pLINBus->AttributeValues);
        }


        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
        }


        /// <summary>
        /// Dispose(bool) releases nothing here, so calling this only suppresses finalization of the
        /// object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
