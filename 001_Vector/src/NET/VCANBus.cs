/*
 * Supplies the ICANBus view of a CAN network from its CANBus pool record. The caller first passes
 * the record to InitializeDataLink and then calls InitializeEnvironment, which copies the name,
 * long name and comment into managed strings and queues the nested mediator. The late-init pass
 * then runs InternalDoLateInitialization, which resolves the database and builds every set from
 * the record's lists. The record's frame list feeds both FrameOrPDUs and CANFrames, and its node
 * list feeds both Nodes and CANNodes. Until late initialization runs, Database and all set
 * properties return null.
 */
using System;
using System.Runtime.InteropServices;
using Vector.COMdbLib;
using InternalStorage;
using DataManagement;

namespace NET
{
    /*
    ********************************
    VCANBus class
    ********************************
    */
    // A CAN network (ICANBus) on its CANBus record (factory 16).
    internal class VCANBus : VCOMdbLibObjectImpl, ICANBus, IDisposable
    {
        #region Fields

        /// <summary>
        /// Typed view of the record; it stays null from construction until InitializeDataLink.
        /// </summary>
        private unsafe InternalStorage.CAN.CANBus* m_pCANBus;

        private string m_Name;
        private string m_LongName;
        private string m_Comment;

        private IDatabase m_Database;
        private VSignalSet m_Signals;
        private VFrameOrPDUSet m_FrameOrPDUs;
        private VNodeSet m_Nodes;
        private VMappedSignalSet m_MappedSignals;
        private VCANFrameSet m_CANFrames;
        private VCANNodeSet m_CANNodes;
        private VSignalGroupSet m_SignalGroups;
        private VAttributeValueSet m_AttributeValues;
        private VAttributeAccess m_Attributes;

        private LateInitMediator m_LateInitMediator;

        #endregion
        #region Constructor

        public unsafe VCANBus()
        {
            m_pCANBus = null;
            // The mediator is created once here and handed to the late-init queue in
            // InitializeEnvironment.
            m_LateInitMediator = new LateInitMediator(this);
        }

        #endregion
        #region IDBNetwork

        public virtual string Name
        {
            get { return m_Name; }
        }

        public virtual string LongName
        {
            get { return m_LongName; }
        }

        public virtual string Comment
        {
            get { return m_Comment; }
        }

        public virtual ISignalSet Signals
        {
            get { return m_Signals; }
        }

        public virtual IFrameOrPDUSet FrameOrPDUs
        {
            get { return m_FrameOrPDUs; }
        }

        public virtual INodeSet Nodes
        {
            get { return m_Nodes; }
        }

        public virtual ISignalGroupSet SignalGroups
        {
            get { return m_SignalGroups; }
        }

        public virtual IDatabase Database
        {
            get { return m_Database; }
        }

        public virtual IAttributeAccess Attributes
        {
            // Built from the attribute values, the database and the environment, with m_Attributes
            // passed by reference to Get; before late initialization the values and the database
            // are still null.
            get { return VAttributeAccess.Get(ref m_Attributes, COMdbLibObjectType.kObjNetwork, m_AttributeValues, m_Database, m_DatabaseEnvironmentNET); }
        }

        public virtual IMappedSignalSet MappedSignals
        {
            get { return m_MappedSignals; }
        }

        #endregion
        #region ICANBus

        public virtual ICANFrameSet CANFrames
        {
            get { return m_CANFrames; }
        }

        public virtual ICANNodeSet CANNodes
        {
            get { return m_CANNodes; }
        }

        #endregion
        #region Initialization

        public unsafe void InitializeDataLink(InternalStorage.CAN.CANBus* dataStruct)
        {
            // The base keeps the same record as a plain PoolObject pointer.
            base.InitializeDataLink((PoolObject*)dataStruct);
            m_pCANBus = dataStruct;
        }

        public new unsafe void InitializeEnvironment(IBusinessObjectLookupNET* boLookup, IDatabaseEnvironmentNET databaseEnvironmentNET)
        {
            base.InitializeEnvironment(boLookup, databaseEnvironmentNET);
            // Reads through m_pCANBus, which the constructor sets to null, so InitializeDataLink
            // must come before this call.
            m_Name = GetStringFromCString(m_pCANBus->Name);
            m_LongName = GetStringFromCString(m_pCANBus->LongName);
            m_Comment = GetStringFromCString(m_pCANBus->Comment);
            AddLateInitObject(m_LateInitMediator);
        }

        // All NET objects exist: resolve the references and fill the sets.
        public unsafe void InternalDoLateInitialization(ILateInitInfos lateInitInfos)
        {
            // GetPoolObject maps the record's database reference to its NET object, and the cast
            // requires that object to implement IDatabase.
            m_Database = (IDatabase)GetPoolObject(m_pCANBus->Database);
            m_Signals = new VSignalSet();
            FillSet(m_Signals, &m_pCANBus->Signals);
            m_FrameOrPDUs = new VFrameOrPDUSet();
            FillSet(m_FrameOrPDUs, &m_pCANBus->Frames);
            m_Nodes = new VNodeSet();
            FillSet(m_Nodes, &m_pCANBus->Nodes);
            m_MappedSignals = new VMappedSignalSet();
            FillSet(m_MappedSignals, &m_pCANBus->MappedSignals);
            m_CANFrames = new VCANFrameSet();
            // The same Frames list as FrameOrPDUs above, filled again into a set typed for CAN
            // frames.
            FillSet(m_CANFrames, &m_pCANBus->Frames);
            m_CANNodes = new VCANNodeSet();
            // Likewise the Nodes list a second time, this time as CAN nodes.
            FillSet(m_CANNodes, &m_pCANBus->Nodes);
            m_SignalGroups = new VSignalGroupSet();
            FillSet(m_SignalGroups, &m_pCANBus->SignalGroups);
            m_AttributeValues = new VAttributeValueSet();
            // Attribute values are filled through the list fill with the bus record as owner,
            // rather than through FillSet.
            m_AttributeValues.InitializeFromPoolObjectRepList(m_pBOLookup, m_pPoolObject, &m_pCANBus->AttributeValues);
        }

        #endregion
        #region IDisposable

        /// <summary>
        /// Nothing is released here, so the public Dispose only adds suppression of finalization.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
        #region Inner classes

        /// <summary>
        /// Lets the late-init queue hold an IBusinessObjectLateInitNET that forwards to this bus,
        /// without the bus implementing that interface itself.
        /// </summary>
        private class LateInitMediator : IBusinessObjectLateInitNET
        {
            VCANBus m_ObjImpl;
            public virtual void DoLateInitialization(ILateInitInfos lateInitInfos)
            {
                m_ObjImpl.InternalDoLateInitialization(lateInitInfos);
            }

            public LateInitMediator(VCANBus objImpl)
            {
                m_ObjImpl = objImpl;
            }
        }

        #endregion
    }
}
