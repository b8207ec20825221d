/*
 * Wraps a native signal record and exposes its properties, encodings, nodes and attributes, and
 * also acts as the environment for its own value conversion. Setup runs in order:
 * InitializeDataLink stores the record pointer, then InitializeEnvironment copies the name strings
 * out of the record and queues a late-init mediator. InternalDoLateInitialization then resolves
 * the network and fills the node, encoding and attribute sets. Numeric properties are read live
 * from the record, the strings are copied once, and the value conversion is created on first use
 * and then reused.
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
    VSignal class
    ********************************
    */
    // A signal (ISignal2) on its Signal record (factory 0).
    internal class VSignal : VCOMdbLibObjectImpl, ISignal2, ISignalValueConversionEnv, IDisposable
    {
        #region Fields

        /// <summary>
        /// Native record; every numeric property and the special-value views dereference it, so it
        /// must be set before use.
        /// </summary>
        private unsafe Signal* m_pSignal;

        /// <summary>
        /// Copied from C strings in InitializeEnvironment; changes in the record after that are not
        /// seen.
        /// </summary>
        private string m_Name;
        private string m_LongName;
        private string m_Comment;
        private string m_Unit;

        private IDBNetwork m_DBNetwork;
        /// <summary>
        /// Filled during late initialization from the record's node lists; null before that.
        /// </summary>
        private VNodeSet m_TxNodes;
        private VNodeSet m_RxNodes;
        private VTextualEncodingAccess m_TextualEncodingAccess;
        private VLinearEncodingAccess m_LinearEncodingAccess;
        private VAttributeValueSet m_AttributeValues;
        private VAttributeAccess m_Attributes;
        /// <summary>
        /// Created on first access to SignalValueConversion and reused afterwards.
        /// </summary>
        private VSignalValueConversion m_SignalValueConversion;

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
            // The record stores a number; any nonzero value counts as signed.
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
            get { return m_TextualEncodingAccess; }
        }

        public virtual ILinearEncodingAccess LinearEncodingAccess
        {
            get { return m_LinearEncodingAccess; }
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
            // Needs m_DBNetwork, so it is valid only after late initialization.
            get { return VAttributeAccess.Get(ref m_Attributes, COMdbLibObjectType.kObjSignal, m_AttributeValues, m_DBNetwork.Database, m_DatabaseEnvironmentNET); }
        }

        // The conversion of the signal's values, on the signal itself (ISignalValueConversionEnv).
        public virtual ISignalValueConversion SignalValueConversion
        {
            get
            {
                // Created once with this signal as its environment, so it reads factor, offset and
                // textual encodings through the explicit interface members below.
                if (m_SignalValueConversion == null)
                {
                    m_SignalValueConversion = new VSignalValueConversion();
                    m_SignalValueConversion.InitializeDataLink(this, m_DatabaseEnvironmentNET);
                }
                return m_SignalValueConversion;
            }
        }

        public virtual IXMLSignalSpecialValues XMLSignalSpecialValues
        {
            get
            {
                // A new FibexSignal is built on every call when the record's XML flag is nonzero;
                // otherwise the result is null.
                unsafe { return m_pSignal->IsXMLSignal != 0 ? new FibexSignal(m_pSignal, m_DatabaseEnvironmentNET, (IFIBEXSignalType)GetPoolObject(m_pSignal->FIBEXSignalType)) : null; }
            }
        }

        public virtual ILDFSignalSpecialValues LDFSignalSpecialValues
        {
            get
            {
                // Likewise built anew on each call for LDF signals, with the encoding type and
                // publisher node resolved from the record.
                unsafe { return m_pSignal->IsLDFSignal != 0 ? new VLDFSignalSpecialValues(m_pSignal, m_DatabaseEnvironmentNET, (ILDFEncodingType)GetPoolObject(m_pSignal->LDFEncodingType), (INode)GetPoolObject(m_pSignal->LDFPublisher)) : null; }
            }
        }

        public virtual bool HasTextualEncodings
        {
            // Throws before late initialization, when m_TextualEncodingAccess is still null.
            get { return m_TextualEncodingAccess.TextualEncodings.Count != 0; }
        }

        public virtual bool HasLinearEncodings
        {
            get { return m_LinearEncodingAccess.LinearEncodings.Count != 0; }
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
            // Example: an integer signal with factor 2 and offset -40 gives true; factor 0.5 gives
            // false, because Math.Floor(0.5) is 0.
            return m_pSignal->ValueType == SignalValueType.kSigvalInteger
                && m_pSignal->Factor == Math.Floor(m_pSignal->Factor)
                && m_pSignal->Offset == Math.Floor(m_pSignal->Offset);
        }

        #endregion
        #region ISignalValueConversionEnv

        unsafe double ISignalValueConversionEnv.Factor
        {
            get { return m_pSignal->Factor; }
        }

        unsafe double ISignalValueConversionEnv.Offset
        {
            get { return m_pSignal->Offset; }
        }

        // null: the signal has no textual encodings.
        ITextualEncodingAccess ISignalValueConversionEnv.TextualEncodingAccess
        {
            // Hiding an empty encoding access from the conversion makes it see null rather than an
            // empty list.
            get { return HasTextualEncodings ? m_TextualEncodingAccess : null; }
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
            // Reads the record, so InitializeDataLink must already have run.
            m_Name = GetStringFromCString(m_pSignal->Name);
            m_LongName = GetStringFromCString(m_pSignal->LongName);
            m_Comment = GetStringFromCString(m_pSignal->Comment);
            m_Unit = GetStringFromCString(m_pSignal->Unit);
            AddLateInitObject(m_LateInitMediator);
        }

        // All NET objects exist: resolve the references and fill the sets.
        public unsafe void InternalDoLateInitialization(ILateInitInfos lateInitInfos)
        {
            // Resolved here rather than in InitializeEnvironment, since the network's NET object
            // may not exist yet at that point.
            m_DBNetwork = (IDBNetwork)GetPoolObject(m_pSignal->DBNetwork);
            m_TxNodes = new VNodeSet();
            FillSet(m_TxNodes, &m_pSignal->TxNodes);
            m_RxNodes = new VNodeSet();
            FillSet(m_RxNodes, &m_pSignal->RxNodes);
            // Textual encodings come through a factory on the access class, while linear encodings
            // below are filled into a set and then wrapped.
            m_TextualEncodingAccess = VTextualEncodingAccess.CreateFromPoolObjectRepList(m_pBOLookup, m_pPoolObject, &m_pSignal->TextualEncodings, m_DatabaseEnvironmentNET);
            VLinearEncodingSet linearEncodings = new VLinearEncodingSet();
            FillSet(linearEncodings, &m_pSignal->LinearEncodings);
            m_LinearEncodingAccess = new VLinearEncodingAccess(linearEncodings);
            m_AttributeValues = new VAttributeValueSet();
            m_AttributeValues.InitializeFromPoolObjectRepList(m_pBOLookup, m_pPoolObject, &m_pSignal->AttributeValues);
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

        /// <summary>
        /// Forwards the late-init callback to the owning signal, which does not itself implement
        /// IBusinessObjectLateInitNET.
        /// </summary>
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
