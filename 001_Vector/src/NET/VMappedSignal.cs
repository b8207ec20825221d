using System;
using System.Runtime.InteropServices;
using Vector.COMdbLib;
using InternalStorage;
using DataManagement;

namespace NET
{
    /*
    ********************************
    VMappedSignal class
    ********************************
    */
    // A signal in a frame or PDU (IMappedSignal) on its MappedSignal record (factory 1): where the signal lies in the data
    // field (start bit as in the DBC file: Intel the LSB, Motorola the MSB).
    internal class VMappedSignal : VCOMdbLibObjectImpl, IMappedSignal, ISignalRuntimeValueEnv, IDisposable
    {
        #region Fields

        private unsafe MappedSignal* m_pMappedSignal;

        private ISignal m_Signal;
        private IFrameOrPDU m_FrameOrPDU;
        private IMappedSignal m_Multiplexor;
        private VNodeRxSignalSet m_NodeRxSignals;
        private VMultiplexorValueRangeSet m_MultiplexorValueRanges;
        private VMappedSignalSet m_MultiplexedSignals;
        private VSignalRuntimeValue m_SignalRuntimeValue;

        private LateInitMediator m_LateInitMediator;

        #endregion
        #region Constructor

        public unsafe VMappedSignal()
        {
            m_pMappedSignal = null;
            m_LateInitMediator = new LateInitMediator(this);
        }

        #endregion
        #region IMappedSignal

        public unsafe virtual uint Startbit
        {
            get { return m_pMappedSignal->Startbit; }
        }

        public unsafe virtual bool IsMotorola
        {
            get { return m_pMappedSignal->IsMotorola != 0; }
        }

        public virtual ISignal Signal
        {
            get { return m_Signal; }
        }

        public virtual IFrameOrPDU FrameOrPDU
        {
            get { return m_FrameOrPDU; }
        }

        public virtual INodeRxSignalSet NodeRxSignals
        {
            get { return m_NodeRxSignals; }
        }

        public unsafe virtual bool IsMultiplexor
        {
            get { return m_pMappedSignal->IsMultiplexor != 0; }
        }

        public virtual IMappedSignal Multiplexor
        {
            get { return m_Multiplexor; }
        }

        public unsafe virtual bool IsMultiplexed
        {
            get { return m_pMappedSignal->Multiplexor.handle != 0; }
        }

        public virtual IMultiplexorValueRangeSet MultiplexorValueRanges
        {
            get { return m_MultiplexorValueRanges; }
        }

        // The signal's value in a data field, on the signal (ISignalValueConversionEnv) and this mapping
        // (ISignalRuntimeValueEnv); the multiplexor decides whether the signal is present (CheckSignalModeValue).
        public virtual ISignalRuntimeValue SignalRuntimeValue
        {
            get
            {
                if (m_SignalRuntimeValue == null)
                {
                    m_SignalRuntimeValue = new VSignalRuntimeValue();
                    m_SignalRuntimeValue.InitializeDataLink((ISignalValueConversionEnv)m_Signal, this, this, m_DatabaseEnvironmentNET);
                }
                return m_SignalRuntimeValue;
            }
        }

        public virtual IMappedSignalSet MultiplexedSignals
        {
            get { return m_MultiplexedSignals; }
        }

        // The multiplexor value val selects this signal: one of its ranges covers it.
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool IsMultiplexedByValue(uint val)
        {
            foreach (IMultiplexorValueRange range in m_MultiplexorValueRanges)
            {
                if (val >= range.LowerBound && val <= range.UpperBound)
                    return true;
            }
            return false;
        }

        // Whether the signal reaches beyond a data field of dataFieldSize bytes.
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool IsOutsideDataField(uint dataFieldSize)
        {
            return Module1.IsSignalOutOfBounds(IsMotorola, (int)Startbit, (int)m_Signal.Bitcount, dataFieldSize);
        }

        // A multiplexor whose value in the data field is valid (see IsValidSignal).
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool IsValidMultiplexorSignal(byte[] dataField, uint dataFieldSize)
        {
            return IsMultiplexor && IsValidSignal(dataField, dataFieldSize);
        }

        // The signal lies in the data field and, if multiplexed, the multiplexor's value in the data field selects it.
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool IsValidSignal(byte[] dataField, uint dataFieldSize)
        {
            if (IsOutsideDataField(dataFieldSize))
                return false;
            if (!IsMultiplexed)
                return true;
            return SignalRuntimeValue.CheckSignalModeValue(dataField);
        }

        #endregion
        #region Initialization

        public unsafe void InitializeDataLink(MappedSignal* dataStruct)
        {
            base.InitializeDataLink((PoolObject*)dataStruct);
            m_pMappedSignal = dataStruct;
        }

        public new unsafe void InitializeEnvironment(IBusinessObjectLookupNET* boLookup, IDatabaseEnvironmentNET databaseEnvironmentNET)
        {
            base.InitializeEnvironment(boLookup, databaseEnvironmentNET);
            AddLateInitObject(m_LateInitMediator);
        }

        // All NET objects exist: resolve the references and fill the sets.
        public unsafe void InternalDoLateInitialization(ILateInitInfos lateInitInfos)
        {
            m_Signal = (ISignal)GetPoolObject(m_pMappedSignal->Signal);
            m_FrameOrPDU = (IFrameOrPDU)GetPoolObject(m_pMappedSignal->FrameOrPDU);
            m_Multiplexor = (IMappedSignal)GetPoolObject(m_pMappedSignal->Multiplexor);
            m_NodeRxSignals = new VNodeRxSignalSet();
            FillSet(m_NodeRxSignals, &m_pMappedSignal->NodeRxSignals);
            m_MultiplexorValueRanges = new VMultiplexorValueRangeSet();
            FillSet(m_MultiplexorValueRanges, &m_pMappedSignal->MultiplexorValueRanges);
            m_MultiplexedSignals = new VMappedSignalSet();
            FillSet(m_MultiplexedSignals, &m_pMappedSignal->MultiplexedSignals);
        }

        #endregion
        #region IDisposable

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

        private class LateInitMediator : IBusinessObjectLateInitNET
        {
            VMappedSignal m_ObjImpl;
            public virtual void DoLateInitialization(ILateInitInfos lateInitInfos)
            {
                m_ObjImpl.InternalDoLateInitialization(lateInitInfos);
            }

            public LateInitMediator(VMappedSignal objImpl)
            {
                m_ObjImpl = objImpl;
            }
        }

        #endregion
    }
}
