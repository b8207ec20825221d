/*
 * Exposes a LIN master node over a native LINMasterNode record. Jitter and timebase are read
 * directly from the record, and the node's LIN bus is a pool object resolved during late
 * initialization. Late initialization can also extend the node name with the bus's channel
 * postfix. The two J2602 getters decide between an explicit value, a default value and no value
 * using two flag words. The transmit and receive frame-or-PDU sets are built on first access from
 * the bus and then cached.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using Vector.Util;
using Vector.COMdbLib;
using DataManagement;
using InternalStorage;
using InternalStorage.LIN;

namespace NET
{
    internal class LINMasterNodeBase : LINNodeBase
    {
        #region Constructors and Destructors

        /// <summary>
        /// The record pointer stays null until InitializeDataLink; the bus holder is empty until
        /// late initialization.
        /// </summary>
        public unsafe LINMasterNodeBase()
        {
            m_pLINMasterNode = null;
            m_LINBus = new LinBusHolder();
            m_LateInitMediator = new LINMasterNodeBase.LateInitMediator(this);
        }

        #endregion

        #region Fields and Properties

        /// <summary>
        /// Native record; the same address is given to the base as a PoolObject pointer.
        /// </summary>
        private unsafe InternalStorage.LIN.LINMasterNode* m_pLINMasterNode;
        private readonly LinBusHolder m_LINBus;
        /// <summary>
        /// Built lazily by the Tx and Rx properties and reused afterwards.
        /// </summary>
        private IFrameOrPDUSet m_TxFrameOrPDUs;
        private IFrameOrPDUSet m_RxFrameOrPDUs;
        private LINMasterNodeBase.LateInitMediator m_LateInitMediator;

        /// <summary>
        /// Builds the transmit set on the first read from the value LINBus returns at that time
        /// (true selects transmit), and returns the cached set on later reads.
        /// </summary>
        public override IFrameOrPDUSet TxFrameOrPDUs
        {
            get
            {
                if (m_TxFrameOrPDUs == null)
                    m_TxFrameOrPDUs = CreateFrameOrPDUSet(LINBus, true);
                return m_TxFrameOrPDUs;
            }
        }

        /// <summary>
        /// Same lazy pattern as the transmit set, passing false to build the receive set.
        /// </summary>
        public override IFrameOrPDUSet RxFrameOrPDUs
        {
            get
            {
                if (m_RxFrameOrPDUs == null)
                    m_RxFrameOrPDUs = CreateFrameOrPDUSet(LINBus, false);
                return m_RxFrameOrPDUs;
            }
        }

        #endregion

        #region get methods for the properties

        /// <summary>
        /// Jitter and Timebase dereference the record pointer directly, so they require
        /// InitializeDataLink to have run.
        /// </summary>
        public virtual unsafe double Jitter
        {
            get
            {
                return m_pLINMasterNode->m_fJitter;
            }
        }

        /// <summary>
        /// Returns what the bus holder stores, which is set during late initialization.
        /// </summary>
        public virtual ILINBus LINBus
        {
            get
            {
                return m_LINBus.Get();
            }
        }

        public virtual unsafe double Timebase
        {
            get
            {
                return m_pLINMasterNode->m_fTimebase;
            }
        }

        #endregion

        #region get methods for optional property

        /// <summary>
        /// Has three outcomes. If the explicit rfmkJ2602HeaderLength bit is set, the value is
        /// copied and Available is returned. If it is clear but the default bit in the second flag
        /// word is set, the same field is still copied and Default is returned. If both bits are
        /// clear, NotAvailable is returned and valueOut is left as passed.
        /// </summary>
        public virtual unsafe IOptionalPropertyResult GetJ2602HeaderLength(
            ref double valueOut
        )
        {
            LINMasterNode* pLINMasterNode = m_pLINMasterNode;
            if ((pLINMasterNode->m_optionalPropertiesFlags & PropertyFlags.rfmkJ2602HeaderLength) == 0)
            {
                // The explicit bit is clear, so the second flag word decides between a default
                // value and no value.
                if ((pLINMasterNode->m_optionalPropertiesFlags2 & PropertyFlags2.rfmk2J2602HeaderLengthDefault) == 0)
                {
                    return (((m_DatabaseEnvironmentNET.GetOptionalPropertyResult_NotAvailable())));
                }

                valueOut = pLINMasterNode->m_fJ2602HeaderLength;

                return (((m_DatabaseEnvironmentNET.GetOptionalPropertyResult_Default())));
            }
            valueOut = pLINMasterNode->m_fJ2602HeaderLength;
            return (((m_DatabaseEnvironmentNET.GetOptionalPropertyResult_Available())));
        }

        /// <summary>
        /// Same three-way logic as GetJ2602HeaderLength, using the response-tolerance bits and
        /// m_fJ2602ResponseTolerance.
        /// </summary>
        public virtual unsafe IOptionalPropertyResult GetJ2602ResponseTolerance(
            ref double valueOut
        )
        {
            LINMasterNode* pLINMasterNode = m_pLINMasterNode;
            if ((pLINMasterNode->m_optionalPropertiesFlags & PropertyFlags.rfmkJ2602ResponseTolerance) == 0)
            {
                if ((pLINMasterNode->m_optionalPropertiesFlags2 & PropertyFlags2.rfmk2J2602ResponseToleranceDefault) == 0)
                {
                    return (((m_DatabaseEnvironmentNET.GetOptionalPropertyResult_NotAvailable())));
                }

                valueOut = pLINMasterNode->m_fJ2602ResponseTolerance;

                return (((m_DatabaseEnvironmentNET.GetOptionalPropertyResult_Default())));
            }
            valueOut = pLINMasterNode->m_fJ2602ResponseTolerance;
            return (((m_DatabaseEnvironmentNET.GetOptionalPropertyResult_Available())));
        }

        #endregion

        #region Late Initialization support

        #region Late Initialization methods

        /// <summary>
        /// Method to finish object initialization. This method must only be called by the late initialization support methods.
        /// </summary>
        public unsafe void InternalDoLateInitialization(ILateInitInfos lateInitInfos)
        {
            // Resolves the bus first; the postfix step below reads it through LINBus, so this
            // order is required.
            m_LINBus.Init((ILINBus)GetPoolObject(m_pLINMasterNode->m_LINNode.LINBus));

            // ECU-Name should be overwritten with LinChannelPostfix when specified
            if (lateInitInfos.IsLINChannelPostfixActive == ILateInitInfos.LINChannelPostfixConfiguration.kEnableLINChannelPostfixIncludingMasterNode)
            {
                String linChannelPostfix = null;
                IOptionalPropertyResult linChannelPostfixResult = LINBus.GetLINChannelPostfix(ref linChannelPostfix);
                // The name changes only if the bus reports the postfix as present and it is not
                // empty.
                if (linChannelPostfixResult.PropertyOK == true && linChannelPostfix.Length > 0)
                {
                    // Builds the current name, an underscore and the postfix; for example, a node
                    // named Master with postfix CH1 becomes Master_CH1, which is stored in the
                    // base field m_Name.
                    StringBuilder newName = new StringBuilder(Name);
                    newName.Append("_");
                    newName.Append(linChannelPostfix);
                    m_Name = newName.ToString();
                }
            }
        }

        #endregion

        #endregion

        #region Interface implementation

        #region VCOMdbLibObjectImpl and ObjNET overrides

        /// <summary>
        /// A disposing call releases the base first and the bus holder in a finally, so the holder
        /// is released even if the base throws; a non-disposing call only forwards to the base.
        /// </summary>
        protected override void Dispose(bool fDisposing)
        {
            if (fDisposing)
            {
                try
                {
                    
                }
                finally
                {
                    try
                    {
                        base.Dispose(true);
                    }
                    finally
                    {
                        m_LINBus.Dispose();
                    }
                }
            }
            else
                base.Dispose(false);
        }

        #endregion

        #endregion

        #region Methods

        /// <summary>
        /// Passes the record to the base as a generic PoolObject and keeps the typed pointer for
        /// jitter, timebase, the J2602 values and the bus lookup.
        /// </summary>
        public unsafe void InitializeDataLink(
            InternalStorage.LIN.LINMasterNode* dataStruct
        )
        {
            base.InitializeDataLink((InternalStorage.PoolObject*)dataStruct);

            m_pLINMasterNode = dataStruct;
        }

        /// <summary>
        /// Hides the base method; the mediator that triggers the bus lookup and renaming is
        /// registered only when this version is called.
        /// </summary>
        public new unsafe void InitializeEnvironment(IBusinessObjectLookupNET* boLookup, IDatabaseEnvironmentNET databaseEnvironmentNET)
        {
            base.InitializeEnvironment(boLookup, databaseEnvironmentNET);
            AddLateInitObject(m_LateInitMediator);
        }

        #endregion

        #region Fields and Properties

        #endregion

        #region Inner Types

        /// <summary>
        /// Adapter registered with AddLateInitObject that forwards the callback to the owning
        /// master node.
        /// </summary>
        private class LateInitMediator : DataManagement.IBusinessObjectLateInitNET
        {

            ///This method is internaly used by the late initialization handling and must only be called by the late initialization support methods.
            public virtual void DoLateInitialization(ILateInitInfos lateInitInfos)
            {
                m_ObjImpl.InternalDoLateInitialization(lateInitInfos);
            }

            #region Constructors and Destructors

            public LateInitMediator(LINMasterNodeBase objImpl)
            {
                m_ObjImpl = objImpl;
            }
            #endregion

            #region Fields and Properties

            private LINMasterNodeBase m_ObjImpl;
            #endregion
        }
        #endregion
    }
}
