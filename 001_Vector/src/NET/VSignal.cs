using System;
using System.Runtime.InteropServices;
using Vector.COMdbLib;
using InternalStorage;
using DataManagement;

namespace NET
{
    /*
    ********************************
    VSignal class
    ********************************
    */
    // A signal (ISignal2) on its Signal record (factory 0).
    internal class VSignal : VCOMdbLibObjectImpl, ISignal2, IDisposable
    {
        #region Fields

        private unsafe Signal* m_pSignal;

        private string m_Name;
        private string m_LongName;
        private string m_Comment;
        private string m_Unit;

        private IDBNetwork m_DBNetwork;
        private VNodeSet m_TxNodes;
        private VNodeSet m_RxNodes;

        private LateInitMediator m_LateInitMediator;

        #endregion
        #region Constructor

        public unsafe VSignal()
        {
            m_pSignal = null;
            m_LateInitMediator = new LateInitMediator(this);
        }

        #endregion
        #region ISignal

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

        public virtual IDBNetwork DBNetwork
        {
            get { return m_DBNetwork; }
        }

        public unsafe virtual uint Bitcount
        {
            get { return m_pSignal->Bitcount; }
        }

        public unsafe virtual SignalValueType ValueType
        {
            get { return m_pSignal->ValueType; }
        }

        public unsafe virtual bool IsSigned
        {
            get { return m_pSignal->IsSigned != 0; }
        }

        public unsafe virtual double Min
        {
            get { return m_pSignal->Min; }
        }

        public unsafe virtual double Max
        {
            get { return m_pSignal->Max; }
        }

        public virtual ITextualEncodingAccess TextualEncodingAccess
        {
            get
            {
                throw new NotImplementedException(); // issue 6: encodings (VAL_)
            }
        }

        public virtual ILinearEncodingAccess LinearEncodingAccess
        {
            get
            {
                throw new NotImplementedException(); // issue 6: encodings
            }
        }

        public virtual INodeSet RxNodes
        {
            get { return m_RxNodes; }
        }

        public virtual INodeSet TxNodes
        {
            get { return m_TxNodes; }
        }

        public virtual IAttributeAccess Attributes
        {
            get
            {
                throw new NotImplementedException(); // issue 6: attributes (BA_)
            }
        }

        public virtual ISignalValueConversion SignalValueConversion
        {
            get
            {
                throw new NotImplementedException(); // issue 6: per-signal SignalValueConversion
            }
        }

        public virtual IXMLSignalSpecialValues XMLSignalSpecialValues
        {
            get
            {
                throw new NotImplementedException(); // issue 9: FIBEX signal special values
            }
        }

        public virtual ILDFSignalSpecialValues LDFSignalSpecialValues
        {
            get
            {
                throw new NotImplementedException(); // issue 7: LDF signal special values
            }
        }

        public virtual bool HasTextualEncodings
        {
            get
            {
                throw new NotImplementedException(); // issue 6: encodings (VAL_)
            }
        }

        public virtual bool HasLinearEncodings
        {
            get
            {
                throw new NotImplementedException(); // issue 6: encodings
            }
        }

        // The conversion of the signal's raw value (DBC: the factor, offset and unit of SG_).
        public unsafe virtual double GetHeuristicalFactor()
        {
            return m_pSignal->Factor;
        }

        public unsafe virtual double GetHeuristicalOffset()
        {
            return m_pSignal->Offset;
        }

        public virtual string GetHeuristicalUnit()
        {
            return m_Unit;
        }

        // An integer signal whose factor and offset are whole numbers has whole physical values.
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe virtual bool PhysValueCanBeRepresentedAsInteger()
        {
            return m_pSignal->ValueType == SignalValueType.kSigvalInteger
                && m_pSignal->Factor == Math.Floor(m_pSignal->Factor)
                && m_pSignal->Offset == Math.Floor(m_pSignal->Offset);
        }

        #endregion
        #region Initialization

        public unsafe void InitializeDataLink(Signal* dataStruct)
        {
            base.InitializeDataLink((PoolObject*)dataStruct);
            m_pSignal = dataStruct;
        }

        public new unsafe void InitializeEnvironment(IBusinessObjectLookupNET* boLookup, IDatabaseEnvironmentNET databaseEnvironmentNET)
        {
            base.InitializeEnvironment(boLookup, databaseEnvironmentNET);
            m_Name = GetStringFromCString(m_pSignal->Name);
            m_LongName = GetStringFromCString(m_pSignal->LongName);
            m_Comment = GetStringFromCString(m_pSignal->Comment);
            m_Unit = GetStringFromCString(m_pSignal->Unit);
            AddLateInitObject(m_LateInitMediator);
        }

        // All NET objects exist: resolve the references and fill the sets.
        public unsafe void InternalDoLateInitialization(ILateInitInfos lateInitInfos)
        {
            m_DBNetwork = (IDBNetwork)GetPoolObject(m_pSignal->DBNetwork);
            m_TxNodes = new VNodeSet();
            FillSet(m_TxNodes, &m_pSignal->TxNodes);
            m_RxNodes = new VNodeSet();
            FillSet(m_RxNodes, &m_pSignal->RxNodes);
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
            VSignal m_ObjImpl;
            public virtual void DoLateInitialization(ILateInitInfos lateInitInfos)
            {
                m_ObjImpl.InternalDoLateInitialization(lateInitInfos);
            }

            public LateInitMediator(VSignal objImpl)
            {
                m_ObjImpl = objImpl;
            }
        }

        #endregion
    }
}
