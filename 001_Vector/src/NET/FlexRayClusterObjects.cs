/*
 * Wraps FlexRay cluster, controller, frame, node, PDU, time-range and wake-up records that live in
 * unmanaged structs, giving them the COMdbLib interfaces. Each base class keeps a typed pointer
 * set by InitializeDataLink, and most fixed-size properties are read straight from byte offsets on
 * every call. String fields are converted once in InitializeEnvironment and cached. Linked objects
 * and object sets are built in InternalDoLateInitialization. Optional properties first test one
 * bit of a presence-mask word: when it is clear they return the environment's NotAvailable result
 * and leave the caller's ref value unchanged. The needed order is InitializeDataLink, then
 * InitializeEnvironment, then late initialization.
 */
using Vector.COMdbLib;

namespace NET
{
    /// <summary>
    /// Cluster view over an InternalStorage.FlexRay.FlexRayCluster struct. Scalar timing values are
    /// read from the struct on every call. Protocol, version and ID strings are cached at
    /// environment setup. The frame, PDU, node and combined sets are built once during late
    /// initialization and then only handed out.
    /// </summary>
    internal class FlexRayClusterBase : FlexRayClusterBaseImpl
    {
        /// <summary>
        /// Null from the constructor until InitializeDataLink stores the struct address. Every
        /// offset getter and optional getter dereferences it without a check, so the link must be
        /// set before any property is read.
        /// </summary>
        private unsafe InternalStorage.FlexRay.FlexRayCluster* m_pFlexRayCluster;

        private Vector.COMdbLib.IFlexRayFrameSet m_FlexRayFrameSet;

        private Vector.COMdbLib.IFlexRayPDUSet m_FlexRayPDUSet;

        private Vector.COMdbLib.IFrameOrPDUSet m_FrameOrPDUSet;

        private Vector.COMdbLib.IFlexRayNodeSet m_FlexRayNodeSet;

        private string m_Protocol;

        /// <summary>
        /// Readonly and created in the constructor, so it always exists. It only holds the wake-up
        /// object after late initialization has called Init on it.
        /// </summary>
        private readonly FlexRayWakeUpHandle m_FlexRayWakeUp;

        private string m_ProtocolVersion;

        private string m_ClusterID;

        /// <summary>
        /// Returns null until InternalDoLateInitialization has run. After that it holds the frames
        /// followed by the PDUs, in the order their own sets enumerate.
        /// </summary>
        public override IFrameOrPDUSet FrameOrPDUs
        {
            get
            {
                return m_FrameOrPDUSet;
            }
        }

        public virtual IFlexRayFrameSet FlexRayFrames
        {
            get
            {
                return m_FlexRayFrameSet;
            }
        }

        public virtual IFlexRayPDUSet FlexRayPDUs
        {
            get
            {
                return m_FlexRayPDUSet;
            }
        }

        public virtual IFlexRayNodeSet FlexRayNodes
        {
            get
            {
                return m_FlexRayNodeSet;
            }
        }

        /// <summary>
        /// Reads four bytes at byte offset 68 of the cluster struct. The int getters below follow
        /// the same pattern at their own offsets, mostly in 4-byte steps from 80 to 180.
        /// </summary>
        public virtual unsafe int Speed
        {
            get
            {
                return *((int*)((byte*)m_pFlexRayCluster + 68));
            }
        }

        /// <summary>
        /// Reads the single byte at offset 72 and maps any nonzero value, not only 1, to true. The
        /// U1 marshalling attribute makes the bool cross an interop boundary as one byte.
        /// </summary>
        public virtual unsafe bool IsHighLowBitOrder
        {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get
            {
                return *((sbyte*)((byte*)m_pFlexRayCluster + 72)) != 0;
            }
        }

        public virtual unsafe FlexRayBitCountingPolicy BitCountingPolicy
        {
            get
            {
                int policyValue;
                // The stored byte at offset 73 is inverted into the enum's underlying value. For
                // example, a stored 0 gives policy value 1, and a stored 1 (or any other nonzero
                // byte) gives 0. The enum is built by a plain cast of that number.
                if (*((sbyte*)((byte*)m_pFlexRayCluster + 73)) == 0)
                {
                    policyValue = 1;
                }
                else
                {
                    policyValue = 0;
                }
                FlexRayBitCountingPolicy policy = (FlexRayBitCountingPolicy)policyValue;
                return policy;
            }
        }

        /// <summary>
        /// Returns the string converted in InitializeEnvironment. Later changes to the struct's C
        /// string are not seen here.
        /// </summary>
        public virtual string Protocol
        {
            get
            {
                return m_Protocol;
            }
        }

        public virtual unsafe int MaxFrameLength
        {
            get
            {
                return *((int*)((byte*)m_pFlexRayCluster + 80));
            }
        }

        public virtual unsafe int ColdStartAttempts
        {
            get
            {
                return *((int*)((byte*)m_pFlexRayCluster + 84));
            }
        }

        public virtual unsafe int ActionPointOffset
        {
            get
            {
                return *((int*)((byte*)m_pFlexRayCluster + 88));
            }
        }

        public virtual unsafe int DynamicSlotIdlePhase
        {
            get
            {
                return *((int*)((byte*)m_pFlexRayCluster + 92));
            }
        }

        public virtual unsafe int Minislot
        {
            get
            {
                return *((int*)((byte*)m_pFlexRayCluster + 96));
            }
        }

        public virtual unsafe int MinislotActionPointOffset
        {
            get
            {
                return *((int*)((byte*)m_pFlexRayCluster + 100));
            }
        }

        public virtual unsafe int NIT
        {
            get
            {
                return *((int*)((byte*)m_pFlexRayCluster + 104));
            }
        }

        public virtual unsafe int StaticSlot
        {
            get
            {
                return *((int*)((byte*)m_pFlexRayCluster + 108));
            }
        }

        public virtual unsafe int SymbolWindow
        {
            get
            {
                return *((int*)((byte*)m_pFlexRayCluster + 112));
            }
        }

        public virtual unsafe int TSSTransmitter
        {
            get
            {
                return *((int*)((byte*)m_pFlexRayCluster + 116));
            }
        }

        /// <summary>
        /// Returns whatever the wake-up handle holds. That is filled in late initialization from
        /// the struct's WakeUp pool reference.
        /// </summary>
        public virtual IFlexRayWakeUp WakeUp
        {
            get
            {
                return m_FlexRayWakeUp.Get();
            }
        }

        public virtual unsafe int ListenNoise
        {
            get
            {
                return *((int*)((byte*)m_pFlexRayCluster + 124));
            }
        }

        public virtual unsafe int MacroPerCycle
        {
            get
            {
                return *((int*)((byte*)m_pFlexRayCluster + 128));
            }
        }

        /// <summary>
        /// Reads eight bytes starting at offset 132, so the value spans bytes 132 to 139.
        /// MaxInitializationError starts right after, at 140.
        /// </summary>
        public virtual unsafe double Macrotick
        {
            get
            {
                return *((double*)((byte*)m_pFlexRayCluster + 132));
            }
        }

        public virtual unsafe double MaxInitializationError
        {
            get
            {
                return *((double*)((byte*)m_pFlexRayCluster + 140));
            }
        }

        public virtual unsafe int MaxWithoutClockCorrectionFatal
        {
            get
            {
                return *((int*)((byte*)m_pFlexRayCluster + 148));
            }
        }

        public virtual unsafe int MaxWithoutClockCorrectionPassive
        {
            get
            {
                return *((int*)((byte*)m_pFlexRayCluster + 152));
            }
        }

        public virtual unsafe int NumberOfMinislots
        {
            get
            {
                return *((int*)((byte*)m_pFlexRayCluster + 156));
            }
        }

        public virtual unsafe int NumberOfStaticSlots
        {
            get
            {
                return *((int*)((byte*)m_pFlexRayCluster + 160));
            }
        }

        public virtual unsafe int OffsetCorrectionStart
        {
            get
            {
                return *((int*)((byte*)m_pFlexRayCluster + 164));
            }
        }

        public virtual unsafe int PayloadLengthStatic
        {
            get
            {
                return *((int*)((byte*)m_pFlexRayCluster + 168));
            }
        }

        public virtual unsafe int SyncNodeMax
        {
            get
            {
                return *((int*)((byte*)m_pFlexRayCluster + 172));
            }
        }

        public virtual unsafe int Cycle
        {
            get
            {
                return *((int*)((byte*)m_pFlexRayCluster + 176));
            }
        }

        public virtual unsafe int ClusterDriftDamping
        {
            get
            {
                return *((int*)((byte*)m_pFlexRayCluster + 180));
            }
        }

        /// <summary>
        /// Optional getters share one presence word, the int at index 60, which is byte offset 240.
        /// Each getter tests its own bit: 1 for protocol version, 2 for cycles, 4 for sample clock
        /// period, and so on up to 256 for medium. When the bit is clear, valueOut is not assigned.
        /// </summary>
        public virtual unsafe IOptionalPropertyResult GetProtocolVersion(ref string valueOut)
        {
            InternalStorage.FlexRay.FlexRayCluster* cluster = m_pFlexRayCluster;

            if (0 == ((*((int*)cluster + 60) & 1)))
            {
                return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_NotAvailable();
            }
            // The value comes from the string cached at environment setup, but the mask is still
            // read live from the struct.
            valueOut = m_ProtocolVersion;

            return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_Available();
        }

        public virtual unsafe IOptionalPropertyResult GetNumberOfCycles(ref int valueOut)
        {
            InternalStorage.FlexRay.FlexRayCluster* cluster = m_pFlexRayCluster;

            if (0 == ((*((int*)cluster + 60) & 2)))
            {
                return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_NotAvailable();
            }
            // Int index 47 is byte offset 188 (47 × 4). The optional values follow at 192, 200,
            // 204, 212, 216, 220 and 228, in the same order as their mask bits.
            valueOut = *((int*)cluster + 47);

            return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_Available();
        }

        public virtual unsafe IOptionalPropertyResult GetSampleClockPeriod(ref double valueOut)
        {
            InternalStorage.FlexRay.FlexRayCluster* cluster = m_pFlexRayCluster;

            if (0 == ((*((int*)cluster + 60) & 4)))
            {
                return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_NotAvailable();
            }
            // Mixed indexing is used here: a byte offset of 192 for the double, where the int
            // getters use an index scaled by four.
            valueOut = *((double*)((byte*)cluster + 192));

            return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_Available();
        }

        public virtual unsafe IOptionalPropertyResult GetNetworkManagementVectorLength(ref int valueOut)
        {
            InternalStorage.FlexRay.FlexRayCluster* cluster = m_pFlexRayCluster;

            if (0 == ((*((int*)cluster + 60) & 8)))
            {
                return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_NotAvailable();
            }
            valueOut = *((int*)cluster + 50);

            return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_Available();
        }

        public virtual unsafe IOptionalPropertyResult GetOffsetCorrectionMax(ref double valueOut)
        {
            InternalStorage.FlexRay.FlexRayCluster* cluster = m_pFlexRayCluster;

            // Bit 16 is the fifth flag. For example, a presence word of 0x15 sets bits 1, 4 and
            // 16, so protocol version, sample clock period and this value are available and the
            // others are not.
            if (0 == ((*((int*)cluster + 60) & 16)))
            {
                return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_NotAvailable();
            }
            valueOut = *((double*)((byte*)cluster + 204));

            return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_Available();
        }

        public virtual unsafe IOptionalPropertyResult GetCasRxLowMax(ref int valueOut)
        {
            InternalStorage.FlexRay.FlexRayCluster* cluster = m_pFlexRayCluster;

            if (0 == ((*((int*)cluster + 60) & 32)))
            {
                return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_NotAvailable();
            }
            valueOut = *((int*)cluster + 53);

            return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_Available();
        }

        public virtual unsafe IOptionalPropertyResult GetCasRxLowMin(ref int valueOut)
        {
            InternalStorage.FlexRay.FlexRayCluster* cluster = m_pFlexRayCluster;

            if (0 == ((*((int*)cluster + 60) & 64)))
            {
                return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_NotAvailable();
            }
            valueOut = *((int*)cluster + 54);

            return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_Available();
        }

        public virtual unsafe IOptionalPropertyResult GetBit(ref double valueOut)
        {
            InternalStorage.FlexRay.FlexRayCluster* cluster = m_pFlexRayCluster;

            if (0 == ((*((int*)cluster + 60) & 128)))
            {
                return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_NotAvailable();
            }
            valueOut = *((double*)((byte*)cluster + 220));

            return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_Available();
        }

        public virtual unsafe IOptionalPropertyResult GetMedium(ref FlexRayMedium valueOut)
        {
            InternalStorage.FlexRay.FlexRayCluster* cluster = m_pFlexRayCluster;

            if (0 == ((*((int*)cluster + 60) & 256)))
            {
                return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_NotAvailable();
            }
            // Int index 57 is byte offset 228. Any stored integer is cast to FlexRayMedium, even
            // one that matches no named member, because C# enum casts do not validate.
            valueOut = (FlexRayMedium)(*((int*)cluster + 57));

            return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_Available();
        }

        public virtual unsafe FlexRayChannel ChannelMask
        {
            get
            {
                // Reads the int at byte offset 232, just before the presence word at 240, and
                // casts it to FlexRayChannel unchecked.
                return (FlexRayChannel)(*((int*)((byte*)m_pFlexRayCluster + 232)));
            }
        }

        public virtual string ClusterID
        {
            get
            {
                return m_ClusterID;
            }
        }

        public void ResetCluster()
        {
        }

        /// <summary>
        /// Declared new, not override, so it runs only through a reference typed as
        /// FlexRayClusterBase or a subclass. A call made through the base type sets only the base
        /// link and leaves m_pFlexRayCluster null.
        /// </summary>
        public new unsafe void InitializeDataLink(InternalStorage.FlexRay.FlexRayCluster* dataStruct)
        {
            base.InitializeDataLink(dataStruct);
            m_pFlexRayCluster = dataStruct;
        }

        /// <summary>
        /// Dereferences m_pFlexRayCluster to convert three C strings, so InitializeDataLink must
        /// already have run. The base environment is set first, which presumably provides
        /// GetStringFromCString with what it needs.
        /// </summary>
        public new unsafe void InitializeEnvironment(DataManagement.IBusinessObjectLookupNET* boLookup, DataManagement.IDatabaseEnvironmentNET databaseEnvironmentNET)
        {
            base.InitializeEnvironment(boLookup, databaseEnvironmentNET);
            m_Protocol = GetStringFromCString(m_pFlexRayCluster->Protocol);
            m_ProtocolVersion = GetStringFromCString(m_pFlexRayCluster->ProtocolVersion);
            m_ClusterID = GetStringFromCString(m_pFlexRayCluster->ClusterID);
        }

        // The wake-up, the frames, PDUs and nodes; FrameOrPDUs the frames, then the PDUs.
        protected override unsafe void InternalDoLateInitialization(ILateInitInfos lateInitInfos)
        {
            // The base late initialization runs first, so anything it sets up is already in place
            // before the FlexRay-specific sets are built from pool references.
            base.InternalDoLateInitialization(lateInitInfos);
            // The pool object is cast to IFlexRayWakeUp. An object of another type makes the cast
            // throw, while a null result passes through into the handle.
            m_FlexRayWakeUp.Init((IFlexRayWakeUp)GetPoolObject(m_pFlexRayCluster->WakeUp));
            // Each typed set is filled from its struct list before the combined set is built,
            // because the combined set enumerates these local sets.
            VFlexRayFrameSet flexRayFrameSet = new VFlexRayFrameSet();
            FillSet(flexRayFrameSet, &m_pFlexRayCluster->Frames);
            m_FlexRayFrameSet = flexRayFrameSet;
            VFlexRayPDUSet flexRayPDUSet = new VFlexRayPDUSet();
            FillSet(flexRayPDUSet, &m_pFlexRayCluster->PDUs);
            m_FlexRayPDUSet = flexRayPDUSet;
            VFlexRayNodeSet flexRayNodeSet = new VFlexRayNodeSet();
            FillSet(flexRayNodeSet, &m_pFlexRayCluster->Nodes);
            m_FlexRayNodeSet = flexRayNodeSet;
            // The combined set is filled by hand rather than from a struct list.
            // InitializeForManualFill must come before any AddElement, and ManualFillCompleted
            // must come after the last one.
            VFrameOrPDUSet frameOrPDUSet = new VFrameOrPDUSet();
            frameOrPDUSet.InitializeForManualFill();
            // Iterates the local set variables, not the fields, so the order of the field
            // assignments above does not matter here.
            foreach (IFlexRayFrame frame in flexRayFrameSet)
                frameOrPDUSet.AddElement(frame);
            foreach (IFlexRayPDU pdu in flexRayPDUSet)
                frameOrPDUSet.AddElement(pdu);
            frameOrPDUSet.ManualFillCompleted();
            // Published only after ManualFillCompleted, so FrameOrPDUs never returns a set that is
            // only partly filled.
            m_FrameOrPDUSet = frameOrPDUSet;
        }

        /// <summary>
        /// Starts with a null struct pointer. It creates the wake-up handle here because the field
        /// is readonly and can be assigned only in a constructor.
        /// </summary>
        public unsafe FlexRayClusterBase()
        {
            m_pFlexRayCluster = (InternalStorage.FlexRay.FlexRayCluster*)0;
            m_FlexRayWakeUp = new FlexRayWakeUpHandle();
        }

        /// <summary>
        /// On explicit disposal, the base is disposed inside try and the wake-up handle inside
        /// finally, so the handle is disposed even when the base disposal throws. On the finalizer
        /// path (disposing false), only the base is called and the handle is not touched.
        /// </summary>
        protected override void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    base.Dispose(true);
                }
                finally
                {
                    ((System.IDisposable)m_FlexRayWakeUp).Dispose();
                }
            }
            else
            {
                base.Dispose(false);
            }
        }
    }

    /// <summary>
    /// Adds the IFlexRayCluster interface to the shared cluster logic. Its Dispose forwards the
    /// flag unchanged to FlexRayClusterBase.
    /// </summary>
    internal class VFlexRayCluster : FlexRayClusterBase, Vector.COMdbLib.IFlexRayCluster
    {
        public VFlexRayCluster()
        {
        }

        protected override void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                base.Dispose(true);
            }
            else
            {
                base.Dispose(false);
            }
        }
    }

    /// <summary>
    /// Controller view over an InternalStorage.FlexRay.FlexRayController struct. It has the same
    /// pattern as the cluster: offset-read scalars, four cached strings and a bit-masked set of
    /// optional values. It needs no late initialization because it holds no sets or linked objects.
    /// </summary>
    internal class FlexRayControllerBase : VCOMdbLibObjectImpl
    {
        private unsafe InternalStorage.FlexRay.FlexRayController* m_pFlexRayController;

        private string m_Name;

        private string m_VendorName;

        private string m_ChipName;

        private string m_Transceiver;

        public virtual string Name
        {
            get
            {
                return m_Name;
            }
        }

        public virtual unsafe FlexRayKeySlotUsage KeySlotUsage
        {
            get
            {
                // Reads the int at byte offset 16 and casts it to FlexRayKeySlotUsage without
                // range checks. The following int getters step by four bytes up to offset 76, with
                // the single byte at 60 read as a bool.
                return (FlexRayKeySlotUsage)(*((int*)((byte*)m_pFlexRayController + 16)));
            }
        }

        public virtual unsafe int MaxDynamicPayloadLength
        {
            get
            {
                return *((int*)((byte*)m_pFlexRayController + 20));
            }
        }

        public virtual unsafe int ClusterDriftDamping
        {
            get
            {
                return *((int*)((byte*)m_pFlexRayController + 24));
            }
        }

        public virtual unsafe int MaxDrift
        {
            get
            {
                return *((int*)((byte*)m_pFlexRayController + 28));
            }
        }

        public virtual unsafe int LatestTx
        {
            get
            {
                return *((int*)((byte*)m_pFlexRayController + 32));
            }
        }

        public virtual unsafe int MicroPerCycle
        {
            get
            {
                return *((int*)((byte*)m_pFlexRayController + 36));
            }
        }

        public virtual unsafe int OffsetCorrectionOut
        {
            get
            {
                return *((int*)((byte*)m_pFlexRayController + 40));
            }
        }

        public virtual unsafe int RateCorrectionOut
        {
            get
            {
                return *((int*)((byte*)m_pFlexRayController + 44));
            }
        }

        public virtual unsafe int DelayCompensationA
        {
            get
            {
                return *((int*)((byte*)m_pFlexRayController + 48));
            }
        }

        public virtual unsafe int DelayCompensationB
        {
            get
            {
                return *((int*)((byte*)m_pFlexRayController + 52));
            }
        }

        public virtual unsafe int WakeUpPattern
        {
            get
            {
                return *((int*)((byte*)m_pFlexRayController + 56));
            }
        }

        public virtual unsafe bool AllowHaltDueToClock
        {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get
            {
                // One byte at offset 60, where any nonzero value counts as true. The next int,
                // AcceptedStartupRange, starts at 64.
                return *((sbyte*)((byte*)m_pFlexRayController + 60)) != 0;
            }
        }

        public virtual unsafe int AcceptedStartupRange
        {
            get
            {
                return *((int*)((byte*)m_pFlexRayController + 64));
            }
        }

        public virtual unsafe int DecodingCorrection
        {
            get
            {
                return *((int*)((byte*)m_pFlexRayController + 68));
            }
        }

        public virtual unsafe int MacroInitialOffsetA
        {
            get
            {
                return *((int*)((byte*)m_pFlexRayController + 72));
            }
        }

        public virtual unsafe int MacroInitialOffsetB
        {
            get
            {
                return *((int*)((byte*)m_pFlexRayController + 76));
            }
        }

        /// <summary>
        /// Presence word for the controller is the int at index 38, byte offset 152. It has sixteen
        /// flags, from bit 1 (vendor name) to bit 32768 (micro per macro nominal), and each getter
        /// tests only its own flag.
        /// </summary>
        public virtual unsafe IOptionalPropertyResult GetVendorName(ref string valueOut)
        {
            InternalStorage.FlexRay.FlexRayController* controller = m_pFlexRayController;

            if (0 == ((*((int*)controller + 38) & 1)))
            {
                return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_NotAvailable();
            }
            // Returns the cached string, which is converted from the struct in
            // InitializeEnvironment.
            valueOut = m_VendorName;

            return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_Available();
        }

        public virtual unsafe IOptionalPropertyResult GetChipName(ref string valueOut)
        {
            InternalStorage.FlexRay.FlexRayController* controller = m_pFlexRayController;

            if (0 == ((*((int*)controller + 38) & 2)))
            {
                return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_NotAvailable();
            }
            valueOut = m_ChipName;

            return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_Available();
        }

        public virtual unsafe IOptionalPropertyResult GetTerminationImpedance(ref int valueOut)
        {
            InternalStorage.FlexRay.FlexRayController* controller = m_pFlexRayController;

            if (0 == ((*((int*)controller + 38) & 4)))
            {
                return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_NotAvailable();
            }
            // Int index 22 is byte offset 88, which is right after MacroInitialOffsetB at 76 and
            // the int at 84. The optional values that follow run through offsets 96 to 144.
            valueOut = *((int*)controller + 22);

            return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_Available();
        }

        public virtual unsafe IOptionalPropertyResult GetTransceiver(ref string valueOut)
        {
            InternalStorage.FlexRay.FlexRayController* controller = m_pFlexRayController;

            if (0 == ((*((int*)controller + 38) & 8)))
            {
                return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_NotAvailable();
            }
            valueOut = m_Transceiver;

            return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_Available();
        }

        public virtual unsafe IOptionalPropertyResult GetListenTimeout(ref int valueOut)
        {
            InternalStorage.FlexRay.FlexRayController* controller = m_pFlexRayController;

            if (0 == ((*((int*)controller + 38) & 16)))
            {
                return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_NotAvailable();
            }
            valueOut = *((int*)controller + 24);

            return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_Available();
        }

        public virtual unsafe IOptionalPropertyResult GetSamplesPerMicrotick(ref int valueOut)
        {
            InternalStorage.FlexRay.FlexRayController* controller = m_pFlexRayController;

            if (0 == ((*((int*)controller + 38) & 32)))
            {
                return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_NotAvailable();
            }
            valueOut = *((int*)controller + 25);

            return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_Available();
        }

        public virtual unsafe IOptionalPropertyResult GetMicroInitialOffsetA(ref int valueOut)
        {
            InternalStorage.FlexRay.FlexRayController* controller = m_pFlexRayController;

            if (0 == ((*((int*)controller + 38) & 64)))
            {
                return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_NotAvailable();
            }
            valueOut = *((int*)controller + 26);

            return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_Available();
        }

        public virtual unsafe IOptionalPropertyResult GetMicroInitialOffsetB(ref int valueOut)
        {
            InternalStorage.FlexRay.FlexRayController* controller = m_pFlexRayController;

            if (0 == ((*((int*)controller + 38) & 128)))
            {
                return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_NotAvailable();
            }
            valueOut = *((int*)controller + 27);

            return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_Available();
        }

        public virtual unsafe IOptionalPropertyResult GetIsLeadingColdStarter(ref bool valueOut)
        {
            InternalStorage.FlexRay.FlexRayController* controller = m_pFlexRayController;

            if (0 == ((*((int*)controller + 38) & 256)))
            {
                return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_NotAvailable();
            }
            // A single byte at offset 112, between MicroInitialOffsetB at 108 and
            // ExternOffsetCorrection at 116. Any nonzero byte yields true.
            valueOut = *((sbyte*)((byte*)controller + 112)) != 0;

            return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_Available();
        }

        public virtual unsafe IOptionalPropertyResult GetExternOffsetCorrection(ref int valueOut)
        {
            InternalStorage.FlexRay.FlexRayController* controller = m_pFlexRayController;

            if (0 == ((*((int*)controller + 38) & 512)))
            {
                return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_NotAvailable();
            }
            valueOut = *((int*)controller + 29);

            return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_Available();
        }

        public virtual unsafe IOptionalPropertyResult GetAllowPassiveToActive(ref int valueOut)
        {
            InternalStorage.FlexRay.FlexRayController* controller = m_pFlexRayController;

            if (0 == ((*((int*)controller + 38) & 1024)))
            {
                return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_NotAvailable();
            }
            valueOut = *((int*)controller + 30);

            return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_Available();
        }

        public virtual unsafe IOptionalPropertyResult GetSingleSlotEnabled(ref bool valueOut)
        {
            InternalStorage.FlexRay.FlexRayController* controller = m_pFlexRayController;

            if (0 == ((*((int*)controller + 38) & 2048)))
            {
                return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_NotAvailable();
            }
            // Like the cold-starter flag, this reads one byte (here at offset 124) and maps
            // nonzero to true.
            valueOut = *((sbyte*)((byte*)controller + 124)) != 0;

            return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_Available();
        }

        public virtual unsafe IOptionalPropertyResult GetExternRateCorrection(ref int valueOut)
        {
            InternalStorage.FlexRay.FlexRayController* controller = m_pFlexRayController;

            if (0 == ((*((int*)controller + 38) & 4096)))
            {
                return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_NotAvailable();
            }
            valueOut = *((int*)controller + 32);

            return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_Available();
        }

        public virtual unsafe IOptionalPropertyResult GetKeySlotId(ref int valueOut)
        {
            InternalStorage.FlexRay.FlexRayController* controller = m_pFlexRayController;

            if (0 == ((*((int*)controller + 38) & 8192)))
            {
                return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_NotAvailable();
            }
            valueOut = *((int*)controller + 33);

            return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_Available();
        }

        public virtual unsafe IOptionalPropertyResult GetMicrotick(ref double valueOut)
        {
            InternalStorage.FlexRay.FlexRayController* controller = m_pFlexRayController;

            if (0 == ((*((int*)controller + 38) & 16384)))
            {
                return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_NotAvailable();
            }
            // Reads a double at byte offset 136, right after KeySlotId at index 33 (offset 132).
            valueOut = *((double*)((byte*)controller + 136));

            return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_Available();
        }

        public virtual unsafe IOptionalPropertyResult GetMicroPerMacroNom(ref double valueOut)
        {
            InternalStorage.FlexRay.FlexRayController* controller = m_pFlexRayController;

            if (0 == ((*((int*)controller + 38) & 32768)))
            {
                return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_NotAvailable();
            }
            // Reads a double at offset 144, which fills bytes 144 to 151 and ends where the
            // presence word at 152 begins.
            valueOut = *((double*)((byte*)controller + 144));

            return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_Available();
        }

        public unsafe FlexRayControllerBase()
        {
            m_pFlexRayController = (InternalStorage.FlexRay.FlexRayController*)0;
        }

        /// <summary>
        /// Not declared new: it passes the pointer on as a PoolObject* to the base overload, then
        /// keeps the typed copy for the offset getters.
        /// </summary>
        public unsafe void InitializeDataLink(InternalStorage.FlexRay.FlexRayController* dataStruct)
        {
            base.InitializeDataLink((InternalStorage.PoolObject*)dataStruct);
            m_pFlexRayController = dataStruct;
        }

        /// <summary>
        /// Like the cluster version, it must follow InitializeDataLink because it dereferences the
        /// controller pointer to convert four C strings.
        /// </summary>
        public new unsafe void InitializeEnvironment(DataManagement.IBusinessObjectLookupNET* boLookup, DataManagement.IDatabaseEnvironmentNET databaseEnvironmentNET)
        {
            base.InitializeEnvironment(boLookup, databaseEnvironmentNET);
            m_Name = GetStringFromCString(m_pFlexRayController->Name);
            m_VendorName = GetStringFromCString(m_pFlexRayController->VendorName);
            m_ChipName = GetStringFromCString(m_pFlexRayController->ChipName);
            m_Transceiver = GetStringFromCString(m_pFlexRayController->Transceiver);
        }
    }

    /// <summary>
    /// Adds IFlexRayController and its own IDisposable. Dispose(bool) is empty, so Dispose() only
    /// suppresses finalization.
    /// </summary>
    internal class VFlexRayController : FlexRayControllerBase, Vector.COMdbLib.IFlexRayController, System.IDisposable
    {
        public VFlexRayController()
        {
        }

        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
        }

        /// <summary>
        /// Runs the virtual Dispose(bool), which a subclass can override, then tells the GC that no
        /// finalizer call is needed.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
    }

    /// <summary>
    /// Extends FlexRayFrameBase with one extra flag read from the same frame struct. It keeps its
    /// own typed pointer alongside the base's.
    /// </summary>
    internal class FlexRayFrameBase2 : FlexRayFrameBase
    {
        private unsafe InternalStorage.FlexRay.FlexRayFrame* m_pFlexRayFrame;

        public virtual unsafe bool PayloadPreambleIndicator
        {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get
            {
                // Reads the single byte at offset 149 of the frame struct. Any nonzero value is
                // reported as true.
                return *((sbyte*)((byte*)m_pFlexRayFrame + 149)) != 0;
            }
        }

        public unsafe FlexRayFrameBase2()
        {
            m_pFlexRayFrame = (InternalStorage.FlexRay.FlexRayFrame*)0;
        }

        /// <summary>
        /// Hides the base method: the base link is set first, then the local pointer. A call made
        /// through a FlexRayFrameBase reference skips the local pointer.
        /// </summary>
        public new unsafe void InitializeDataLink(InternalStorage.FlexRay.FlexRayFrame* dataStruct)
        {
            base.InitializeDataLink(dataStruct);
            m_pFlexRayFrame = dataStruct;
        }
    }

    /// <summary>
    /// Adds the IFlexRayFrame2 interface. Its Dispose forwards the disposing flag unchanged to the
    /// base chain.
    /// </summary>
    internal class VFlexRayFrame2 : FlexRayFrameBase2, Vector.COMdbLib.IFlexRayFrame2
    {
        public VFlexRayFrame2()
        {
        }

        protected override void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                base.Dispose(true);
            }
            else
            {
                base.Dispose(false);
            }
        }
    }

    /// <summary>
    /// Holds one IFlexRayController reference plus an int flag. Init sets them, and Get reads the
    /// reference back. Dispose(bool) is empty, so disposing releases nothing.
    /// </summary>
    internal class FlexRayControllerHandle : System.IDisposable
    {
        /// <summary>
        /// An int rather than a bool, so it can be passed by reference to ReferenceHolder.Init and
        /// read through Interlocked.
        /// </summary>
        private int m_bInitialized;

        private Vector.COMdbLib.IFlexRayController m_refIF;

        public FlexRayControllerHandle()
        {
            m_bInitialized = 0;
        }

        /// <summary>
        /// Hands both fields by reference to ReferenceHolder.Init, so that method decides how the
        /// reference and the flag are written.
        /// </summary>
        public void Init(Vector.COMdbLib.IFlexRayController refIF)
        {
            ReferenceHolder.Init(ref m_refIF, ref m_bInitialized, refIF);
        }

        /// <summary>
        /// Returns null before any Init, since that is the field's default.
        /// </summary>
        public Vector.COMdbLib.IFlexRayController Get()
        {
            return m_refIF;
        }

        public int IsInitialized()
        {
            int initialized = default;
            // Interlocked.Exchange writes the current flag into the local and returns the local's
            // old 0, which is discarded. The method then returns the copied flag, for example 0 on
            // a new handle.
            System.Threading.Interlocked.Exchange(ref initialized, m_bInitialized);
            return initialized;
        }

        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
        }

        /// <summary>
        /// Same dispose shape as VFlexRayController: it calls the empty virtual Dispose(bool) and
        /// suppresses finalization.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
    }

    /// <summary>
    /// Same shape as FlexRayControllerHandle, but it holds an IXCPECUExtension reference. Its Init,
    /// Get and IsInitialized behave the same way.
    /// </summary>
    internal class XcpEcuExtensionHandle : System.IDisposable
    {
        private int m_bInitialized;

        private Vector.COMdbLib.IXCPECUExtension m_refIF;

        public XcpEcuExtensionHandle()
        {
            m_bInitialized = 0;
        }

        public void Init(Vector.COMdbLib.IXCPECUExtension refIF)
        {
            ReferenceHolder.Init(ref m_refIF, ref m_bInitialized, refIF);
        }

        public Vector.COMdbLib.IXCPECUExtension Get()
        {
            return m_refIF;
        }

        public int IsInitialized()
        {
            int initialized = default;
            System.Threading.Interlocked.Exchange(ref initialized, m_bInitialized);
            return initialized;
        }

        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
    }

    /// <summary>
    /// Node view over an InternalStorage.FlexRay.FlexRayNode struct. It links to its cluster,
    /// controller and XCP extension through handles, and holds Tx and Rx sets both combined and
    /// split into frames and PDUs.
    /// </summary>
    internal class FlexRayNodeBase : FlexRayNodeBaseImpl
    {
        private unsafe InternalStorage.FlexRay.FlexRayNode* m_pFlexRayNode;

        /// <summary>
        /// The three handles are readonly and are created in the constructor. They are filled only
        /// during late initialization, so the linked-object properties depend on that step having
        /// run.
        /// </summary>
        private readonly FlexRayClusterHandle m_FlexRayCluster;

        private readonly FlexRayControllerHandle m_FlexRayController;

        private readonly XcpEcuExtensionHandle m_XCPECUExtension;

        private Vector.COMdbLib.IFlexRayFrameSet m_TxFlexRayFrames;

        private Vector.COMdbLib.IFlexRayFrameSet m_RxFlexRayFrames;

        private Vector.COMdbLib.IFlexRayPDUSet m_TxFlexRayPDUs;

        private Vector.COMdbLib.IFlexRayPDUSet m_RxFlexRayPDUs;

        private Vector.COMdbLib.IFrameOrPDUSet m_TxFrameOrPDUs;

        private Vector.COMdbLib.IFrameOrPDUSet m_RxFrameOrPDUs;

        public override IFrameOrPDUSet TxFrameOrPDUs
        {
            get
            {
                return m_TxFrameOrPDUs;
            }
        }

        public override IFrameOrPDUSet RxFrameOrPDUs
        {
            get
            {
                return m_RxFrameOrPDUs;
            }
        }

        public virtual unsafe FlexRayChannel ChannelMask
        {
            get
            {
                // Reads the int at byte offset 68 of the node struct and casts it to
                // FlexRayChannel unchecked.
                return (FlexRayChannel)(*((int*)((byte*)m_pFlexRayNode + 68)));
            }
        }

        public virtual IFlexRayCluster FlexRayCluster
        {
            get
            {
                return m_FlexRayCluster.Get();
            }
        }

        public virtual IFlexRayController FlexRayController
        {
            get
            {
                return m_FlexRayController.Get();
            }
        }

        public virtual IFlexRayFrameSet TxFlexRayFrames
        {
            get
            {
                return m_TxFlexRayFrames;
            }
        }

        public virtual IFlexRayFrameSet RxFlexRayFrames
        {
            get
            {
                return m_RxFlexRayFrames;
            }
        }

        /// <summary>
        /// Node presence word is the int at index 21, byte offset 84, and bit 1 gates the wake-up
        /// channel stored at index 19, byte offset 76. With the bit clear, valueOut keeps the
        /// caller's value.
        /// </summary>
        public virtual unsafe IOptionalPropertyResult GetWakeUpChannel(ref FlexRayChannel valueOut)
        {
            InternalStorage.FlexRay.FlexRayNode* node = m_pFlexRayNode;

            if (0 == ((*((int*)node + 21) & 1)))
            {
                return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_NotAvailable();
            }
            valueOut = (FlexRayChannel)(*((int*)node + 19));

            return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_Available();
        }

        public virtual IFlexRayPDUSet TxFlexRayPDUs
        {
            get
            {
                return m_TxFlexRayPDUs;
            }
        }

        public virtual IFlexRayPDUSet RxFlexRayPDUs
        {
            get
            {
                return m_RxFlexRayPDUs;
            }
        }

        public virtual IXCPECUExtension XCPECUExtension
        {
            get
            {
                return m_XCPECUExtension.Get();
            }
        }

        public void ResetNodeHandles()
        {
        }

        /// <summary>
        /// Hidden with new, like the other typed links, so it must be called through a
        /// FlexRayNodeBase-typed reference to set m_pFlexRayNode.
        /// </summary>
        public new unsafe void InitializeDataLink(InternalStorage.FlexRay.FlexRayNode* dataStruct)
        {
            base.InitializeDataLink(dataStruct);
            m_pFlexRayNode = dataStruct;
        }

        // The cluster, controller and XCP extension; the frames and PDUs the node sends and receives, also split by kind.
        protected override unsafe void InternalDoLateInitialization(ILateInitInfos lateInitInfos)
        {
            // The base late initialization runs first. Then each handle is filled from the pool
            // object that its struct reference names, cast to the handle's interface.
            base.InternalDoLateInitialization(lateInitInfos);
            m_FlexRayCluster.Init((IFlexRayCluster)GetPoolObject(m_pFlexRayNode->FlexRayCluster));
            m_FlexRayController.Init((IFlexRayController)GetPoolObject(m_pFlexRayNode->FlexRayController));
            m_XCPECUExtension.Init((IXCPECUExtension)GetPoolObject(m_pFlexRayNode->XCPECUExtension));
            // The combined Tx and Rx sets are filled from the struct before splitting, because
            // SplitFrames and SplitPDUs enumerate these local sets.
            VFrameOrPDUSet txFrameOrPDUs = new VFrameOrPDUSet();
            FillSet(txFrameOrPDUs, &m_pFlexRayNode->TxFrameOrPDUs);
            m_TxFrameOrPDUs = txFrameOrPDUs;
            VFrameOrPDUSet rxFrameOrPDUs = new VFrameOrPDUSet();
            FillSet(rxFrameOrPDUs, &m_pFlexRayNode->RxFrameOrPDUs);
            m_RxFrameOrPDUs = rxFrameOrPDUs;
            // Four typed sets are derived from the two combined sets. Each keeps the combined
            // set's order, and each holds its own elements rather than a live view.
            m_TxFlexRayFrames = SplitFrames(txFrameOrPDUs);
            m_RxFlexRayFrames = SplitFrames(rxFrameOrPDUs);
            m_TxFlexRayPDUs = SplitPDUs(txFrameOrPDUs);
            m_RxFlexRayPDUs = SplitPDUs(rxFrameOrPDUs);
        }

        /// <summary>
        /// Builds a new, completed frame set holding only the elements of the input that implement
        /// IFlexRayFrame. An empty input yields an empty, completed set.
        /// </summary>
        private static VFlexRayFrameSet SplitFrames(VFrameOrPDUSet frameOrPDUs)
        {
            VFlexRayFrameSet frames = new VFlexRayFrameSet();
            frames.InitializeForManualFill();
            foreach (IFrameOrPDU frameOrPDU in frameOrPDUs)
            {
                // The as-cast gives null for PDUs and for anything else that is not a frame, and
                // the null check skips those elements.
                IFlexRayFrame frame = frameOrPDU as IFlexRayFrame;
                if (frame != null)
                    frames.AddElement(frame);
            }
            // The set is completed even when nothing was added, so an empty result is still a
            // finished set.
            frames.ManualFillCompleted();
            return frames;
        }

        /// <summary>
        /// Mirrors SplitFrames for IFlexRayPDU. An element that implements both interfaces would
        /// appear in both split sets.
        /// </summary>
        private static VFlexRayPDUSet SplitPDUs(VFrameOrPDUSet frameOrPDUs)
        {
            VFlexRayPDUSet pdus = new VFlexRayPDUSet();
            pdus.InitializeForManualFill();
            foreach (IFrameOrPDU frameOrPDU in frameOrPDUs)
            {
                IFlexRayPDU pdu = frameOrPDU as IFlexRayPDU;
                if (pdu != null)
                    pdus.AddElement(pdu);
            }
            pdus.ManualFillCompleted();
            return pdus;
        }

        /// <summary>
        /// Starts with a null node pointer and creates all three readonly handles, so Dispose can
        /// always reach them.
        /// </summary>
        public unsafe FlexRayNodeBase()
        {
            m_pFlexRayNode = (InternalStorage.FlexRay.FlexRayNode*)0;
            m_FlexRayCluster = new FlexRayClusterHandle();
            m_FlexRayController = new FlexRayControllerHandle();
            m_XCPECUExtension = new XcpEcuExtensionHandle();
        }

        /// <summary>
        /// On explicit disposal, nested finally blocks dispose the base, then the XCP extension
        /// handle, the controller handle and the cluster handle. Each step runs even if an earlier
        /// one throws.
        /// </summary>
        protected override void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    base.Dispose(true);
                }
                finally
                {
                    try
                    {
                        m_XCPECUExtension.Dispose();
                    }
                    finally
                    {
                        try
                        {
                            m_FlexRayController.Dispose();
                        }
                        finally
                        {
                            ((System.IDisposable)m_FlexRayCluster).Dispose();
                        }
                    }
                }
            }
            else
            {
                // The finalizer path touches only the base and leaves the three handles alone.
                base.Dispose(false);
            }
        }
    }

    /// <summary>
    /// Adds the IFlexRayNode interface. Its Dispose passes the disposing flag unchanged to
    /// FlexRayNodeBase.
    /// </summary>
    internal class VFlexRayNode : FlexRayNodeBase, Vector.COMdbLib.IFlexRayNode
    {
        public VFlexRayNode()
        {
        }

        protected override void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                base.Dispose(true);
            }
            else
            {
                base.Dispose(false);
            }
        }
    }

    /// <summary>
    /// PDU view over an InternalStorage.FlexRay.FlexRayPDU struct. It reads ID and sizes from
    /// offsets and builds the mapped-PDU set during late initialization.
    /// </summary>
    internal class FlexRayPduBase : FlexRayPduBaseImpl
    {
        private unsafe InternalStorage.FlexRay.FlexRayPDU* m_pFlexRayPDU;

        private Vector.COMdbLib.IMappedFlexRayPDUSet m_MappedFlexRayPDUSet;

        public override unsafe uint ID
        {
            get
            {
                // Reinterprets the stored int at offset 108 as uint. For example, a stored -1
                // becomes 4294967295.
                return (uint)(*((int*)((byte*)m_pFlexRayPDU + 108)));
            }
        }

        public override unsafe uint Bytecount
        {
            get
            {
                // Read from offset 124 independently of Bitcount at 112. Neither value is derived
                // from the other here.
                return (uint)(*((int*)((byte*)m_pFlexRayPDU + 124)));
            }
        }

        public virtual unsafe uint Bitcount
        {
            get
            {
                return (uint)(*((int*)((byte*)m_pFlexRayPDU + 112)));
            }
        }

        public virtual IMappedFlexRayPDUSet MappedFlexRayPDUs
        {
            get
            {
                // Null until InternalDoLateInitialization has filled the set from the struct's
                // MappedFlexRayPDUs list.
                return m_MappedFlexRayPDUSet;
            }
        }

        public unsafe FlexRayPduBase()
        {
            m_pFlexRayPDU = (InternalStorage.FlexRay.FlexRayPDU*)0;
        }

        /// <summary>
        /// Sets the base link first and then the typed pointer. That pointer must be set before
        /// late initialization, which dereferences it.
        /// </summary>
        public new unsafe void InitializeDataLink(InternalStorage.FlexRay.FlexRayPDU* dataStruct)
        {
            base.InitializeDataLink(dataStruct);
            m_pFlexRayPDU = dataStruct;
        }

        // The frames the PDU is mapped into.
        protected override unsafe void InternalDoLateInitialization(ILateInitInfos lateInitInfos)
        {
            // The base late initialization runs before the mapped set is filled. The set is
            // published only after FillSet returns.
            base.InternalDoLateInitialization(lateInitInfos);
            VMappedFlexRayPDUSet mappedFlexRayPDUSet = new VMappedFlexRayPDUSet();
            FillSet(mappedFlexRayPDUSet, &m_pFlexRayPDU->MappedFlexRayPDUs);
            m_MappedFlexRayPDUSet = mappedFlexRayPDUSet;
        }
    }

    internal class VFlexRayPDU : FlexRayPduBase, Vector.COMdbLib.IFlexRayPDU
    {
        public VFlexRayPDU()
        {
        }

        protected override void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                base.Dispose(true);
            }
            else
            {
                base.Dispose(false);
            }
        }
    }

    /// <summary>
    /// Time-range view over an InternalStorage.FlexRay.FlexRayTimeRange struct. Value and
    /// AbsoluteTolerance are cached strings, while RelativeTolerance is read live.
    /// </summary>
    internal class FlexRayTimeRangeBase : VCOMdbLibObjectImpl
    {
        private unsafe InternalStorage.FlexRay.FlexRayTimeRange* m_pFlexRayTimeRange;

        private string m_Value;

        private string m_AbsoluteTolerance;

        public virtual string Value
        {
            get
            {
                return m_Value;
            }
        }

        public virtual unsafe int RelativeTolerance
        {
            get
            {
                // Reads the int at byte offset 16. It is the only field of this struct that is
                // read on each call.
                return *((int*)((byte*)m_pFlexRayTimeRange + 16));
            }
        }

        public virtual string AbsoluteTolerance
        {
            get
            {
                return m_AbsoluteTolerance;
            }
        }

        public unsafe FlexRayTimeRangeBase()
        {
            m_pFlexRayTimeRange = (InternalStorage.FlexRay.FlexRayTimeRange*)0;
        }

        public unsafe void InitializeDataLink(InternalStorage.FlexRay.FlexRayTimeRange* dataStruct)
        {
            base.InitializeDataLink((InternalStorage.PoolObject*)dataStruct);
            m_pFlexRayTimeRange = dataStruct;
        }

        /// <summary>
        /// Dereferences the time-range pointer, so InitializeDataLink must have run first.
        /// </summary>
        public new unsafe void InitializeEnvironment(DataManagement.IBusinessObjectLookupNET* boLookup, DataManagement.IDatabaseEnvironmentNET databaseEnvironmentNET)
        {
            base.InitializeEnvironment(boLookup, databaseEnvironmentNET);
            m_Value = GetStringFromCString(m_pFlexRayTimeRange->Value);
            m_AbsoluteTolerance = GetStringFromCString(m_pFlexRayTimeRange->AbsoluteTolerance);
        }
    }

    /// <summary>
    /// Adds IFlexRayTimeRange and an IDisposable whose Dispose(bool) is empty, so disposing only
    /// suppresses finalization.
    /// </summary>
    internal class VFlexRayTimeRange : FlexRayTimeRangeBase, Vector.COMdbLib.IFlexRayTimeRange, System.IDisposable
    {
        public VFlexRayTimeRange()
        {
        }

        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
    }

    /// <summary>
    /// Wake-up view over an InternalStorage.FlexRay.FlexRayWakeUp struct. It has three fixed
    /// receive timings and two optional transmit timings gated by a presence word.
    /// </summary>
    internal class FlexRayWakeUpBase : VCOMdbLibObjectImpl
    {
        private unsafe InternalStorage.FlexRay.FlexRayWakeUp* m_pFlexRayWakeUp;

        public virtual unsafe int WakeUpSymbolRxIdle
        {
            get
            {
                // Reads the int at byte offset 12. Rx low and Rx window follow at 16 and 20.
                return *((int*)((byte*)m_pFlexRayWakeUp + 12));
            }
        }

        public virtual unsafe int WakeUpSymbolRxLow
        {
            get
            {
                return *((int*)((byte*)m_pFlexRayWakeUp + 16));
            }
        }

        public virtual unsafe int WakeUpSymbolRxWindow
        {
            get
            {
                return *((int*)((byte*)m_pFlexRayWakeUp + 20));
            }
        }

        /// <summary>
        /// Presence word is the int at index 8, byte offset 32. Bit 1 gates Tx idle and bit 2 gates
        /// Tx low.
        /// </summary>
        public virtual unsafe IOptionalPropertyResult GetWakeUpSymbolTxIdle(ref int valueOut)
        {
            InternalStorage.FlexRay.FlexRayWakeUp* wakeUp = m_pFlexRayWakeUp;

            if (0 == ((*((int*)wakeUp + 8) & 1)))
            {
                return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_NotAvailable();
            }
            // Int index 6 is byte offset 24, right after the Rx window at 20.
            valueOut = *((int*)wakeUp + 6);

            return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_Available();
        }

        public virtual unsafe IOptionalPropertyResult GetWakeUpSymbolTxLow(ref int valueOut)
        {
            InternalStorage.FlexRay.FlexRayWakeUp* wakeUp = m_pFlexRayWakeUp;

            if (0 == ((*((int*)wakeUp + 8) & 2)))
            {
                return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_NotAvailable();
            }
            // Int index 7 is byte offset 28, just before the presence word at 32.
            valueOut = *((int*)wakeUp + 7);

            return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_Available();
        }

        public unsafe FlexRayWakeUpBase()
        {
            m_pFlexRayWakeUp = (InternalStorage.FlexRay.FlexRayWakeUp*)0;
        }

        /// <summary>
        /// Casts the pointer to PoolObject* for the base overload, then keeps the typed pointer for
        /// the offset getters.
        /// </summary>
        public unsafe void InitializeDataLink(InternalStorage.FlexRay.FlexRayWakeUp* dataStruct)
        {
            base.InitializeDataLink((InternalStorage.PoolObject*)dataStruct);
            m_pFlexRayWakeUp = dataStruct;
        }
    }
}
