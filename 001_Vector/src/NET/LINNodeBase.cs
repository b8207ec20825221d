/*
 * Holds the parts shared by the LIN master and slave node wrappers, working over a LIN node record
 * in pool storage. Unlike the FlexRay wrappers, it keeps no typed pointer and casts the base
 * class's m_pPoolObject to LINNode each time, so the base data link must already be set when
 * InitializeEnvironment runs. That method reads the names and queues ResolveNodeReferences, which
 * resolves the LIN bus and builds the signal, frame, environment variable and attribute value
 * sets. Attribute access is built on demand from those values, and CreateFrameOrPDUSet gives
 * derived classes the sent or received frame set.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Vector.COMdbLib;
using DataManagement;
using InternalStorage;
using InternalStorage.LIN;

namespace NET
{
    /// <summary>
    /// Common part of the LIN master and slave node objects (the INode members).
    /// </summary>
    internal abstract class LINNodeBase : VCOMdbLibObjectImpl, IDisposable
    {
        #region Constructors and Destructors

        public LINNodeBase()
        {
            m_Name = null;
        }

        #endregion

        #region Fields and Properties

        /// <summary>
        /// Protected, unlike the other fields, so derived classes can read and set the name.
        /// </summary>
        protected string m_Name;
        private string m_LongName;
        private string m_Comment;
        private IDBNetwork m_DBNetwork;
        private VNodeTxFrameOrPDUSet m_NodeTxFrameOrPDUs;
        private VSignalSet m_TxSignals;
        private VSignalSet m_RxSignals;
        private VNodeRxSignalSet m_NodeRxSignals;
        private VEnvVarSet m_EnvVars;
        private VEnvVarNodeSet m_EnvVarNodes;
        /// <summary>
        /// Filled from the record in ResolveNodeReferences; the Attributes getter passes it to
        /// VAttributeAccess.Get.
        /// </summary>
        private VAttributeValueSet m_AttributeValues;
        /// <summary>
        /// Passed by reference to VAttributeAccess.Get in the Attributes getter rather than
        /// assigned during setup.
        /// </summary>
        private VAttributeAccess m_Attributes;

        #endregion

        #region INode properties

        public virtual string Name
        {
            get
            {
                return m_Name;
            }
        }

        public virtual string LongName
        {
            get
            {
                return m_LongName;
            }
        }

        public virtual string Comment
        {
            get
            {
                return m_Comment;
            }
        }

        public virtual IDBNetwork DBNetwork
        {
            get
            {
                return m_DBNetwork;
            }
        }

        public abstract IFrameOrPDUSet TxFrameOrPDUs
        {
            get;
        }

        public abstract IFrameOrPDUSet RxFrameOrPDUs
        {
            get;
        }

        public virtual INodeTxFrameOrPDUSet NodeTxFrameOrPDUs
        {
            get
            {
                return m_NodeTxFrameOrPDUs;
            }
        }

        public virtual ISignalSet TxSignals
        {
            get
            {
                return m_TxSignals;
            }
        }

        public virtual ISignalSet RxSignals
        {
            get
            {
                return m_RxSignals;
            }
        }

        public virtual INodeRxSignalSet NodeRxSignals
        {
            get
            {
                return m_NodeRxSignals;
            }
        }

        public virtual IEnvVarSet EnvVars
        {
            get
            {
                return m_EnvVars;
            }
        }

        public virtual IEnvVarNodeSet EnvVarNodes
        {
            get
            {
                return m_EnvVarNodes;
            }
        }

        public virtual IAttributeAccess Attributes
        {
            get
            {
                // Needs ResolveNodeReferences to have run first: before that, m_DBNetwork is null
                // and reading its Database throws NullReferenceException. The object type is
                // kObjNode.
                return VAttributeAccess.Get(ref m_Attributes, COMdbLibObjectType.kObjNode, m_AttributeValues, m_DBNetwork.Database, m_DatabaseEnvironmentNET);
            }
        }

        #endregion

        #region Initialization

        public new unsafe void InitializeEnvironment(IBusinessObjectLookupNET* boLookup, IDatabaseEnvironmentNET databaseEnvironmentNET)
        {
            base.InitializeEnvironment(boLookup, databaseEnvironmentNET);
            // The base record pointer is reinterpreted as a LINNode, so it must point at one.
            LINNode* pLINNode = (LINNode*)m_pPoolObject;
            m_Name = GetStringFromCString(pLINNode->Name);
            m_LongName = GetStringFromCString(pLINNode->LongName);
            m_Comment = GetStringFromCString(pLINNode->Comment);
            // Only queues ResolveNodeReferences; the bus and all sets stay null until it runs.
            AddLateInitObject(new LateInitForwarder(ResolveNodeReferences));
        }

        // All NET objects exist: resolve the bus and fill the sets.
        private unsafe void ResolveNodeReferences(ILateInitInfos lateInitInfos)
        {
            LINNode* pLINNode = (LINNode*)m_pPoolObject;
            // The cast throws InvalidCastException if the bus object is not an IDBNetwork. The
            // Attributes getter depends on this field.
            m_DBNetwork = (IDBNetwork)GetPoolObject(pLINNode->LINBus);
            m_NodeTxFrameOrPDUs = new VNodeTxFrameOrPDUSet();
            FillSet(m_NodeTxFrameOrPDUs, &pLINNode->NodeTxFrameOrPDUs);
            m_TxSignals = new VSignalSet();
            FillSet(m_TxSignals, &pLINNode->TxSignals);
            m_RxSignals = new VSignalSet();
            FillSet(m_RxSignals, &pLINNode->RxSignals);
            m_NodeRxSignals = new VNodeRxSignalSet();
            FillSet(m_NodeRxSignals, &pLINNode->NodeRxSignals);
            m_EnvVars = new VEnvVarSet();
            // Environment variables and attribute values go through
            // InitializeFromPoolObjectRepList with the lookup and this record; the other sets use
            // FillSet.
            m_EnvVars.InitializeFromPoolObjectRepList(m_pBOLookup, m_pPoolObject, &pLINNode->EnvVars);
            m_EnvVarNodes = new VEnvVarNodeSet();
            FillSet(m_EnvVarNodes, &pLINNode->EnvVarNodes);
            m_AttributeValues = new VAttributeValueSet();
            m_AttributeValues.InitializeFromPoolObjectRepList(m_pBOLookup, m_pPoolObject, &pLINNode->AttributeValues);
        }

        // The frames the node sends (tx) or receives, and the event-triggered frames of those among them that are associated
        // frames (Module1.MarkTxFrames / MarkRxFrames). Built on first use: they need the sets of the bus and of the
        // event-triggered frames, which are resolved by the late initialisation of those objects.
        protected unsafe IFrameOrPDUSet CreateFrameOrPDUSet(ILINBus linBus, bool tx)
        {
            LINNode* pLINNode = (LINNode*)m_pPoolObject;
            VFrameOrPDUSet frames = new VFrameOrPDUSet();
            // Chooses the record list by direction: tx true reads TxFrames, tx false reads
            // RxFrames.
            FillSet(frames, tx ? &pLINNode->TxFrames : &pLINNode->RxFrames);
            // Only the keys are used below. A frame marked more than once still appears once in
            // the result, because dictionary keys are unique.
            Dictionary<IFrameOrPDU, bool> marked = new Dictionary<IFrameOrPDU, bool>();
            if (tx)
                Module1.MarkTxFrames(linBus, frames, marked);
            else
                Module1.MarkRxFrames(linBus, frames, marked);
            VFrameOrPDUSet frameOrPDUs = new VFrameOrPDUSet();
            // The manual fill must be opened before AddElement and closed with ManualFillCompleted
            // before the set is returned.
            frameOrPDUs.InitializeForManualFill();
            foreach (IFrameOrPDU frame in marked.Keys)
                frameOrPDUs.AddElement(frame);
            frameOrPDUs.ManualFillCompleted();
            // A new set is built on each call; nothing in this method caches it.
            return frameOrPDUs;
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Empty here; it is virtual so derived classes can add their own cleanup.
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
    }
}
