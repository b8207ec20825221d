/*
 * Wraps native pool-storage records for XCP frame extensions and XCP frame type extensions as
 * managed objects. Each base class keeps a raw pointer set by InitializeDataLink.
 * InitializeEnvironment queues a late-initialization callback, and that callback turns the pooled
 * references into managed objects through GetPoolObject. Small holder classes keep each resolved
 * interface together with an int flag that is handed to ReferenceHolder.Init. InitializeDataLink
 * must run before the late step, because that step dereferences the stored pointer. The
 * optional-property getters check one bit of optionalPropertyMask and write their out value only
 * when that bit is set.
 */
using System;
using System.Threading;
using Vector.COMdbLib;

namespace NET
{
    #region NET classes for the Set's

    #region IXCPFrameExtension classes
    internal class FrameTypeExtensionHolder : System.IDisposable
    {
        /// <summary>
        /// An int rather than a bool, so it can be passed by reference to ReferenceHolder.Init and
        /// read with Interlocked.Exchange; the constructor sets it to 0.
        /// </summary>
        private int m_bInitialized;
        private Vector.COMdbLib.IXCPFrameTypeExtension m_refIF;

        public FrameTypeExtensionHolder()
        {
            m_bInitialized = 0;
        }

        /// <summary>
        /// Hands both the interface field and the flag to ReferenceHolder.Init by reference, so
        /// that call can update either of them.
        /// </summary>
        public void Init(Vector.COMdbLib.IXCPFrameTypeExtension refIF)
        {
            ReferenceHolder.Init(ref m_refIF, ref m_bInitialized, refIF);
        }

        /// <summary>
        /// Returns the field as it stands; until Init has stored something, this is the
        /// reference-type default, null.
        /// </summary>
        public Vector.COMdbLib.IXCPFrameTypeExtension Get()
        {
            return m_refIF;
        }

        /// <summary>
        /// Copies the current flag into a local through Interlocked.Exchange and returns that copy;
        /// the result is 0 until the flag has been changed through Init.
        /// </summary>
        public int IsInitialized()
        {
            int state = 0;
            Interlocked.Exchange(ref state, m_bInitialized);
            return state;
        }

        /// <summary>
        /// The holder owns nothing to release, so disposing only suppresses finalization.
        /// </summary>
        protected virtual void Dispose(bool isDisposing)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
    }

    internal unsafe class FrameExtensionBase : VCOMdbLibObjectImpl, System.IDisposable
    {
        /// <summary>
        /// Null until InitializeDataLink runs; InternalDoLateInitialization dereferences it, so the
        /// data link must be set first.
        /// </summary>
        private InternalStorage.FlexRay.XCPFrameExtension* m_pXCPFrameExtension;
        private readonly FrameTypeExtensionHolder m_XCPFrameTypeExtension;
        /// <summary>
        /// Assigned only by the late-initialization step, so SubFrameExtensions returns null before
        /// that step has run.
        /// </summary>
        private Vector.COMdbLib.IXCPSubFrameExtensionSet m_XCPSubFrameExtensionSet;

        /// <summary>
        /// Reads through the holder, which exists from construction on, so this never dereferences
        /// null; it yields null until late initialization.
        /// </summary>
        public virtual Vector.COMdbLib.IXCPFrameTypeExtension FrameTypeExtension
        {
            get { return m_XCPFrameTypeExtension.Get(); }
        }

        public virtual Vector.COMdbLib.IXCPSubFrameExtensionSet SubFrameExtensions
        {
            get { return m_XCPSubFrameExtensionSet; }
        }

        /// <summary>
        /// The same address is stored twice: as a PoolObject* in the base and as the typed pointer
        /// here, which the late step uses to reach the extension-specific fields.
        /// </summary>
        public void InitializeDataLink(InternalStorage.FlexRay.XCPFrameExtension* dataStruct)
        {
            base.InitializeDataLink((InternalStorage.PoolObject*)dataStruct);
            m_pXCPFrameExtension = dataStruct;
        }

        /// <summary>
        /// Hides the base method with new. It runs the base setup and then queues
        /// InternalDoLateInitialization through a LateInitForwarder, so references are resolved
        /// later rather than during this call.
        /// </summary>
        public new void InitializeEnvironment(DataManagement.IBusinessObjectLookupNET* boLookup, DataManagement.IDatabaseEnvironmentNET databaseEnvironmentNET)
        {
            base.InitializeEnvironment(boLookup, databaseEnvironmentNET);
            AddLateInitObject(new LateInitForwarder(InternalDoLateInitialization));
        }

        // All NET objects exist: the frame type extension and the sub frame extensions.
        public void InternalDoLateInitialization(ILateInitInfos lateInitInfos)
        {
            // The explicit cast throws InvalidCastException if the pooled object does not
            // implement IXCPFrameTypeExtension; a null result passes the cast unchanged.
            m_XCPFrameTypeExtension.Init((Vector.COMdbLib.IXCPFrameTypeExtension)GetPoolObject(m_pXCPFrameExtension->FrameTypeExtension));
            VXCPSubFrameExtensionSet subFrameExtensionSet = new VXCPSubFrameExtensionSet();
            // Passes the address of the rep list embedded in the native record, so the set reads
            // the list in place through a pointer into the pooled struct.
            subFrameExtensionSet.InitializeFromPoolObjectRepList(m_pBOLookup, m_pPoolObject, &m_pXCPFrameExtension->SubFrameExtensions);
            // The field is set only after InitializeFromPoolObjectRepList has returned, so
            // SubFrameExtensions never hands out the set before that call completes.
            m_XCPSubFrameExtensionSet = subFrameExtensionSet;
        }

        public FrameExtensionBase()
        {
            m_pXCPFrameExtension = null;
            // The holder is created here and is readonly, so the FrameTypeExtension getter and
            // Dispose can always call into it.
            m_XCPFrameTypeExtension = new FrameTypeExtensionHolder();
        }

        public void ReservedHookFrameExtensionBase()
        {
        }

        /// <summary>
        /// Only the frame type holder is released, and only when isDisposing is true; the sub frame
        /// set is not disposed here.
        /// </summary>
        protected virtual void Dispose(bool isDisposing)
        {
            if (isDisposing)
            {
                try
                {
                }
                finally
                {
                    m_XCPFrameTypeExtension.Dispose();
                }
            }
        }

        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
    }


    /// <summary>
    /// A concrete type that exposes FrameExtensionBase through IXCPFrameExtension; all of its
    /// behaviour is inherited.
    /// </summary>
    internal class VXCPFrameExtension : FrameExtensionBase, Vector.COMdbLib.IXCPFrameExtension
    {
        public VXCPFrameExtension()
        {
        }
    }
    #endregion

    #region IXCPFrameTypeExtension classes
    /// <summary>
    /// Same pattern as FrameTypeExtensionHolder, but it holds the IXCPDAQConfiguration that is
    /// resolved during late initialization.
    /// </summary>
    internal class DaqConfigurationHolder : System.IDisposable
    {
        private int m_bInitialized;
        private Vector.COMdbLib.IXCPDAQConfiguration m_refIF;

        public DaqConfigurationHolder()
        {
            m_bInitialized = 0;
        }

        public void Init(Vector.COMdbLib.IXCPDAQConfiguration refIF)
        {
            ReferenceHolder.Init(ref m_refIF, ref m_bInitialized, refIF);
        }

        public Vector.COMdbLib.IXCPDAQConfiguration Get()
        {
            return m_refIF;
        }

        public int IsInitialized()
        {
            int state = 0;
            Interlocked.Exchange(ref state, m_bInitialized);
            return state;
        }

        protected virtual void Dispose(bool isDisposing)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
    }

    internal unsafe class FrameTypeExtensionBase : VCOMdbLibObjectImpl, System.IDisposable
    {
        #region IXCPFrameTypeExtension implementation
        /// <summary>
        /// Null until InitializeDataLink; every Get method below dereferences it, so none of them
        /// may be called before the data link is set.
        /// </summary>
        private InternalStorage.FlexRay.XCPFrameTypeExtension* m_pXCPFrameTypeExtension;
        private readonly DaqConfigurationHolder m_XCPDAQConfiguration;

        public virtual Vector.COMdbLib.IXCPDAQConfiguration DAQConfiguration
        {
            get { return m_XCPDAQConfiguration.Get(); }
        }

        /// <summary>
        /// Returns NotAvailable and leaves valueOut untouched when the NAX bit is clear; otherwise
        /// it copies nacXWidth. For example, if the mask holds only the concatenation bit, the
        /// caller's variable keeps its old value.
        /// </summary>
        public virtual unsafe Vector.COMdbLib.IOptionalPropertyResult GetNAX(ref uint valueOut)
        {
            InternalStorage.FlexRay.XCPFrameTypeExtension* localPointer = m_pXCPFrameTypeExtension;
            if ((localPointer->optionalPropertyMask & InternalStorage.FlexRay.eXCPFrameTypeExtensionPropertyMask.FRAME_TYPE_EXT_MASK_NAX) == 0)
                return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_NotAvailable();
            valueOut = localPointer->nacXWidth;
            return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_Available();
        }

        /// <summary>
        /// Uses the same mask test as GetNAX and copies alignmentBitBased as a signed int.
        /// </summary>
        public virtual unsafe Vector.COMdbLib.IOptionalPropertyResult GetAlignmentBitBased(ref int valueOut)
        {
            InternalStorage.FlexRay.XCPFrameTypeExtension* localPointer = m_pXCPFrameTypeExtension;
            if ((localPointer->optionalPropertyMask & InternalStorage.FlexRay.eXCPFrameTypeExtensionPropertyMask.FRAME_TYPE_EXT_MASK_ALIGNMENT_BIT_BASED) == 0)
                return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_NotAvailable();
            valueOut = localPointer->alignmentBitBased;
            return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_Available();
        }

        /// <summary>
        /// The stored field is turned into a bool by comparing it with zero, so any nonzero value,
        /// for example 2, gives true.
        /// </summary>
        public virtual unsafe Vector.COMdbLib.IOptionalPropertyResult GetConcatenation(ref bool valueOut)
        {
            InternalStorage.FlexRay.XCPFrameTypeExtension* localPointer = m_pXCPFrameTypeExtension;
            if ((localPointer->optionalPropertyMask & InternalStorage.FlexRay.eXCPFrameTypeExtensionPropertyMask.FRAME_TYPE_EXT_MASK_CONCATENATION) == 0)
                return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_NotAvailable();
            valueOut = (localPointer->concatenation != 0);
            return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_Available();
        }

        /// <summary>
        /// Same zero test as GetConcatenation, guarded by the packet-counter bit.
        /// </summary>
        public virtual unsafe Vector.COMdbLib.IOptionalPropertyResult GetPacketCounter(ref bool valueOut)
        {
            InternalStorage.FlexRay.XCPFrameTypeExtension* localPointer = m_pXCPFrameTypeExtension;
            if ((localPointer->optionalPropertyMask & InternalStorage.FlexRay.eXCPFrameTypeExtensionPropertyMask.FRAME_TYPE_EXT_MASK_PACKET_COUNTER) == 0)
                return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_NotAvailable();
            valueOut = (localPointer->packetCounter != 0);
            return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_Available();
        }

        /// <summary>
        /// Any nonzero isHighLowByteOrder gives true; when the bit is clear, the method returns
        /// NotAvailable.
        /// </summary>
        public virtual unsafe Vector.COMdbLib.IOptionalPropertyResult GetIsHighLowByteOrder(ref bool valueOut)
        {
            InternalStorage.FlexRay.XCPFrameTypeExtension* localPointer = m_pXCPFrameTypeExtension;
            if ((localPointer->optionalPropertyMask & InternalStorage.FlexRay.eXCPFrameTypeExtensionPropertyMask.FRAME_TYPE_EXT_MASK_IS_HIGH_LOW_BYTE_ORDER) == 0)
                return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_NotAvailable();
            valueOut = (localPointer->isHighLowByteOrder != 0);
            return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_Available();
        }
        #endregion

        /// <summary>
        /// Must come before late initialization, which dereferences this pointer to find the
        /// DAQConfiguration reference.
        /// </summary>
        public void InitializeDataLink(InternalStorage.FlexRay.XCPFrameTypeExtension* dataStruct)
        {
            base.InitializeDataLink((InternalStorage.PoolObject*)dataStruct);
            m_pXCPFrameTypeExtension = dataStruct;
        }

        public new void InitializeEnvironment(DataManagement.IBusinessObjectLookupNET* boLookup, DataManagement.IDatabaseEnvironmentNET databaseEnvironmentNET)
        {
            base.InitializeEnvironment(boLookup, databaseEnvironmentNET);
            // Defers resolving the DAQ configuration until the queued callback runs.
            AddLateInitObject(new LateInitForwarder(InternalDoLateInitialization));
        }

        // All NET objects exist: the DAQ configuration.
        public void InternalDoLateInitialization(ILateInitInfos lateInitInfos)
        {
            // Throws InvalidCastException if the pooled object does not implement
            // IXCPDAQConfiguration; a null result is stored as null.
            m_XCPDAQConfiguration.Init((Vector.COMdbLib.IXCPDAQConfiguration)GetPoolObject(m_pXCPFrameTypeExtension->DAQConfiguration));
        }

        public FrameTypeExtensionBase()
        {
            m_pXCPFrameTypeExtension = null;
            // Created here so the DAQConfiguration getter and Dispose can use the holder before
            // late initialization has run.
            m_XCPDAQConfiguration = new DaqConfigurationHolder();
        }

        public void ReservedHookFrameTypeBase()
        {
        }

        /// <summary>
        /// Disposes the DAQ holder on the explicit-dispose path only; with isDisposing false,
        /// nothing happens.
        /// </summary>
        protected virtual void Dispose(bool isDisposing)
        {
            if (isDisposing)
            {
                try
                {
                }
                finally
                {
                    m_XCPDAQConfiguration.Dispose();
                }
            }
        }

        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
    }


    /// <summary>
    /// A concrete type that exposes FrameTypeExtensionBase through IXCPFrameTypeExtension; all of
    /// its behaviour is inherited.
    /// </summary>
    internal class VXCPFrameTypeExtension : FrameTypeExtensionBase, Vector.COMdbLib.IXCPFrameTypeExtension
    {
        public VXCPFrameTypeExtension()
        {
        }
    }
    #endregion
    #endregion
}
