/*
 * Turns the FIBEX XML of one FlexRay cluster into native records built through the factory; each
 * record is reached through its builder and linked to others by handle. ReadCluster must run
 * first, because it keeps the cluster builder that ReadNodes links every node to. ReadNodes then
 * walks the ECUs and keeps in Nodes only those with a connector on a numbered channel, giving each
 * one a controller record and a node record. ReadXcpEcuExtensions and WriteClusterNodes work over
 * that node list afterwards; the former matches assigned frames through a FrameReader. Optional
 * fields are flagged in each record's OptionalProperties bits, which are set only when the element
 * was read.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using DataManagement;
using InternalStorage;
using InternalStorage.FlexRay;
using Vector.COMdbLib;

namespace FileReaders.FIBEX
{
    //**************************************************************************
    // Reads the FlexRay cluster with its wake-up, and per ECU with a connector on a channel of the cluster its FlexRay
    // controller and node; at the end the XCP ECU extensions (fx:MANUFACTURER-EXTENSION or the xcp: elements of the ECU:
    // XCP-ECU-EXTENSION with LOGGING-CONFIGURATIONs, their PROTECTED-RESOURCEs and ASSIGNED-FRAMEs).
    //**************************************************************************
    internal unsafe class NodeReader
    {
        /// <summary>
        /// Bookkeeping for one ECU that became a node. It outlives ReadNodes so that later steps
        /// can reach the ECU element and reopen the node record.
        /// </summary>
        internal class NodeInfo
        {
            /// <summary>
            /// Builder of the node record, kept so ReadXcpEcuExtensions can write the extension
            /// handle into the record after the record was created.
            /// </summary>
            internal RecordBuilder* m_pBuilder;
            /// <summary>
            /// Handle of the node record; WriteClusterNodes collects these handles into the
            /// cluster's Nodes list.
            /// </summary>
            internal uint m_Handle;
            /// <summary>
            /// The ECU element, which ReadXcpEcuExtensions searches again for its
            /// XCP-ECU-EXTENSION.
            /// </summary>
            internal XPathNavigator m_Ecu;
            /// <summary>
            /// Only the connectors whose CHANNEL-REF resolved to a numbered channel, in document
            /// order.
            /// </summary>
            internal List<XPathNavigator> m_Connectors = new List<XPathNavigator>();
            internal List<FrameReader.FrameOrPduInfo> m_TxFrameOrPDUs = new List<FrameReader.FrameOrPduInfo>();
            internal List<FrameReader.FrameOrPduInfo> m_RxFrameOrPDUs = new List<FrameReader.FrameOrPduInfo>();
        }

        private FIBEXDocument m_Document;
        /// <summary>
        /// Factory through which every record and string of this reader is created.
        /// </summary>
        private VBusinessObjectFactory* m_pFactory;
        /// <summary>
        /// Builder of the cluster record, set by ReadCluster; ReadNodes takes its handle for every
        /// node.
        /// </summary>
        private RecordBuilder* m_pCluster;
        /// <summary>
        /// Nodes in ECU document order; ECUs without a usable connector are absent.
        /// </summary>
        private List<NodeInfo> m_Nodes = new List<NodeInfo>();

        public NodeReader(FIBEXDocument document, VBusinessObjectFactory* factory)
        {
            m_Document = document;
            m_pFactory = factory;
        }

        /// <summary>
        /// The live list filled by ReadNodes, not a copy.
        /// </summary>
        public List<NodeInfo> Nodes
        {
            get { return m_Nodes; }
        }

        //--- Cluster -------------------------------------------------------------------

        public RecordBuilder* ReadCluster(uint databaseHandle)
        {
            // The cluster element chosen by the document; every value below is read from it or its
            // children.
            XPathNavigator element = m_Document.Cluster;
            // The cluster record, created with its struct size. Its builder is kept in m_pCluster
            // because the wake-up link, every node and the cluster lists need it later.
            m_pCluster = FIBEXReader.CreateRecord(m_pFactory, (uint)sizeof(FlexRayCluster), 19);
            FlexRayCluster* cluster = (FlexRayCluster*)Module1.GetRecord(m_pCluster);
            cluster->Database.handle = databaseHandle;
            // FIBEXReader.WriteNames fills the name, long name and comment string fields.
            WriteNames(element, &cluster->Name, &cluster->LongName, &cluster->Comment);
            // The ID attribute; GetAttribute gives an empty string when it is missing, so a string
            // is created in either case.
            cluster->ClusterID = FIBEXReader.CreateString(m_pFactory, m_Document, element.GetAttribute("ID", ""));
            cluster->Protocol = FIBEXReader.CreateString(m_pFactory, m_Document, FIBEXDocument.ChildText(element, "PROTOCOL"));
            string protocolVersion = FIBEXDocument.ChildText(element, "PROTOCOL-VERSION");
            // PROTOCOL-VERSION is the only optional string of the cluster: it is written, and bit
            // 1 is set, only when the child exists.
            if (protocolVersion != null)
            {
                cluster->ProtocolVersion = FIBEXReader.CreateString(m_pFactory, m_Document, protocolVersion);
                cluster->OptionalProperties |= 1;
            }
            // ReadInt reports whether the value was read. For the mandatory values here the result
            // is ignored, while each optional value below sets one OptionalProperties bit on
            // success.
            m_Document.ReadInt(element, "SPEED", ref cluster->Speed);
            bool boolValue = false;
            // The field is written, as 1 or 0, only when IS-HIGH-LOW-BIT-ORDER was read; when it
            // is missing, the field is not touched.
            if (m_Document.ReadBool(element, "IS-HIGH-LOW-BIT-ORDER", ref boolValue))
                cluster->IsHighLowBitOrder = boolValue ? (byte)1 : (byte)0;
            // +73 set: monotone counting (NET.FlexRayClusterBase.BitCountingPolicy).
            cluster->BitCountingPolicy = FIBEXDocument.ChildText(element, "BIT-COUNTING-POLICY") == "SAWTOOTH" ? (byte)0 : (byte)1;
            m_Document.ReadInt(element, "MAX-FRAME-LENGTH", ref cluster->MaxFrameLength);
            m_Document.ReadInt(element, "COLD-START-ATTEMPTS", ref cluster->ColdStartAttempts);
            m_Document.ReadInt(element, "ACTION-POINT-OFFSET", ref cluster->ActionPointOffset);
            m_Document.ReadInt(element, "DYNAMIC-SLOT-IDLE-PHASE", ref cluster->DynamicSlotIdlePhase);
            m_Document.ReadInt(element, "MINISLOT", ref cluster->Minislot);
            m_Document.ReadInt(element, "MINISLOT-ACTION-POINT-OFFSET", ref cluster->MinislotActionPointOffset);
            m_Document.ReadInt(element, "N-I-T", ref cluster->NIT);
            m_Document.ReadInt(element, "STATIC-SLOT", ref cluster->StaticSlot);
            m_Document.ReadInt(element, "SYMBOL-WINDOW", ref cluster->SymbolWindow);
            m_Document.ReadInt(element, "T-S-S-TRANSMITTER", ref cluster->TSSTransmitter);
            m_Document.ReadInt(element, "LISTEN-NOISE", ref cluster->ListenNoise);
            m_Document.ReadInt(element, "MACRO-PER-CYCLE", ref cluster->MacroPerCycle);
            m_Document.ReadDouble(element, "MACROTICK", ref cluster->Macrotick);
            m_Document.ReadDouble(element, "MAX-INITIALIZATION-ERROR", ref cluster->MaxInitializationError);
            m_Document.ReadInt(element, "MAX-WITHOUT-CLOCK-CORRECTION-FATAL", ref cluster->MaxWithoutClockCorrectionFatal);
            m_Document.ReadInt(element, "MAX-WITHOUT-CLOCK-CORRECTION-PASSIVE", ref cluster->MaxWithoutClockCorrectionPassive);
            m_Document.ReadInt(element, "NUMBER-OF-MINISLOTS", ref cluster->NumberOfMinislots);
            m_Document.ReadInt(element, "NUMBER-OF-STATIC-SLOTS", ref cluster->NumberOfStaticSlots);
            m_Document.ReadInt(element, "OFFSET-CORRECTION-START", ref cluster->OffsetCorrectionStart);
            m_Document.ReadInt(element, "PAYLOAD-LENGTH-STATIC", ref cluster->PayloadLengthStatic);
            m_Document.ReadInt(element, "SYNC-NODE-MAX", ref cluster->SyncNodeMax);
            m_Document.ReadInt(element, "CYCLE", ref cluster->Cycle);
            m_Document.ReadInt(element, "CLUSTER-DRIFT-DAMPING", ref cluster->ClusterDriftDamping);
            // Each optional value owns one bit: NUMBER-OF-CYCLES 2, SAMPLE-CLOCK-PERIOD 4,
            // NETWORK-MANAGEMENT-VECTOR-LENGTH 8, OFFSET-CORRECTION-MAX 16, CAS-RX-LOW-MAX 32,
            // CAS-RX-LOW-MIN 64, BIT 128, MEDIUM 256. For example, with PROTOCOL-VERSION,
            // NUMBER-OF-CYCLES and BIT present the flags are 1 | 2 | 128 = 131.
            if (m_Document.ReadInt(element, "NUMBER-OF-CYCLES", ref cluster->NumberOfCycles))
                cluster->OptionalProperties |= 2;
            if (m_Document.ReadDouble(element, "SAMPLE-CLOCK-PERIOD", ref cluster->SampleClockPeriod))
                cluster->OptionalProperties |= 4;
            if (m_Document.ReadInt(element, "NETWORK-MANAGEMENT-VECTOR-LENGTH", ref cluster->NetworkManagementVectorLength))
                cluster->OptionalProperties |= 8;
            if (m_Document.ReadDouble(element, "OFFSET-CORRECTION-MAX", ref cluster->OffsetCorrectionMax))
                cluster->OptionalProperties |= 16;
            if (m_Document.ReadInt(element, "CAS-RX-LOW-MAX", ref cluster->CasRxLowMax))
                cluster->OptionalProperties |= 32;
            if (m_Document.ReadInt(element, "CAS-RX-LOW-MIN", ref cluster->CasRxLowMin))
                cluster->OptionalProperties |= 64;
            if (m_Document.ReadDouble(element, "BIT", ref cluster->Bit))
                cluster->OptionalProperties |= 128;
            string medium = FIBEXDocument.ChildText(element, "MEDIUM");
            // MEDIUM counts only when its text exists and ReadEnum reports success; ReadEnum is
            // given the element, the text and the FlexRayMedium_ prefix. Otherwise bit 256 stays
            // clear.
            if (medium != null && m_Document.ReadEnum(FIBEXDocument.Child(element, "MEDIUM"), medium, "FlexRayMedium_", ref cluster->Medium))
                cluster->OptionalProperties |= 256;
            // The cluster's channel mask is the OR of the masks of channels 1 to Channels, for
            // example mask(1) | mask(2) for two channels. With no channels the mask is not
            // changed.
            for (int channel = 1; channel <= m_Document.Channels; channel++)
                cluster->ChannelMask |= m_Document.GetChannelMask(channel);

            // The wake-up record is made only for a WAKE-UP child; without that child the
            // cluster's WakeUp handle is not written.
            XPathNavigator wakeUpElement = FIBEXDocument.Child(element, "WAKE-UP");
            if (wakeUpElement != null)
            {
                // The three RX values are read without flags, while TX idle and TX low set bits 1
                // and 2 of the wake-up record's own OptionalProperties. The finished record's
                // handle goes into the cluster record, which is looked up again through
                // m_pCluster.
                RecordBuilder* wakeUpBuilder = FIBEXReader.CreateRecord(m_pFactory, (uint)sizeof(FlexRayWakeUp), 20);
                FlexRayWakeUp* wakeUp = (FlexRayWakeUp*)Module1.GetRecord(wakeUpBuilder);
                m_Document.ReadInt(wakeUpElement, "WAKE-UP-SYMBOL-RX-IDLE", ref wakeUp->WakeUpSymbolRxIdle);
                m_Document.ReadInt(wakeUpElement, "WAKE-UP-SYMBOL-RX-LOW", ref wakeUp->WakeUpSymbolRxLow);
                m_Document.ReadInt(wakeUpElement, "WAKE-UP-SYMBOL-RX-WINDOW", ref wakeUp->WakeUpSymbolRxWindow);
                if (m_Document.ReadInt(wakeUpElement, "WAKE-UP-SYMBOL-TX-IDLE", ref wakeUp->WakeUpSymbolTxIdle))
                    wakeUp->OptionalProperties |= 1;
                if (m_Document.ReadInt(wakeUpElement, "WAKE-UP-SYMBOL-TX-LOW", ref wakeUp->WakeUpSymbolTxLow))
                    wakeUp->OptionalProperties |= 2;
                ((FlexRayCluster*)Module1.GetRecord(m_pCluster))->WakeUp.handle = Module1.GetRecordHandle(wakeUpBuilder);
            }
            // This is the same builder that WriteClusterNodes and the SignalReader's SetCluster
            // and WriteLists take.
            return m_pCluster;
        }

        //--- Controllers and nodes -----------------------------------------------------

        public void ReadNodes()
        {
            // Every ECU anywhere below the root, in document order, becomes at most one node.
            foreach (XPathNavigator ecu in FIBEXDocument.Descendants(m_Document.Root, "ECU"))
            {
                // The node is created on the first usable connector. An ECU whose connectors all
                // lack a resolvable, numbered channel leaves node null and is skipped.
                NodeInfo node = null;
                XPathNavigator controllerElement = null;
                FlexRayChannel channelMask = 0;
                FlexRayChannel wakeUpChannel = 0;
                foreach (XPathNavigator connector in FIBEXDocument.Descendants(ecu, "CONNECTOR"))
                {
                    // A connector adds nothing to the node when it has no CHANNEL-REF, when the
                    // reference resolves to no CHANNEL, or when the channel's number is 0.
                    XPathNavigator channelRef = FIBEXDocument.Child(connector, "CHANNEL-REF");
                    if (channelRef == null)
                        continue;
                    XPathNavigator channel = m_Document.Resolve(channelRef, "CHANNEL");
                    int channelNumber = channel == null ? 0 : m_Document.GetChannelNumber(channel);
                    if (channelNumber == 0)
                        continue;
                    if (node == null)
                        node = new NodeInfo { m_Ecu = ecu };
                    node.m_Connectors.Add(connector);
                    // Masks are ORed over the connectors: connectors on channels 1 and 2 give
                    // mask(1) | mask(2). Only connectors with WAKE-UP-CHANNEL read as true add to
                    // the wake-up mask.
                    channelMask |= m_Document.GetChannelMask(channelNumber);
                    bool wakeUp = false;
                    if (m_Document.ReadBool(connector, "WAKE-UP-CHANNEL", ref wakeUp) && wakeUp)
                        wakeUpChannel |= m_Document.GetChannelMask(channelNumber);
                    // The controller comes from the first usable connector whose CONTROLLER-REF
                    // resolves; later references are ignored.
                    if (controllerElement == null)
                        controllerElement = m_Document.ResolveChild(connector, "CONTROLLER-REF", "CONTROLLER");
                }
                if (node == null)
                    continue;
                // The controller record is made before the node record so that its handle can be
                // stored; the handle is 0 when no connector named a controller. Each node reads
                // its controller afresh, so two ECUs that refer to the same CONTROLLER element get
                // two controller records.
                uint controllerHandle = controllerElement == null ? 0u : ReadController(controllerElement);
                node.m_pBuilder = FIBEXReader.CreateRecord(m_pFactory, (uint)sizeof(FlexRayNode), 22);
                node.m_Handle = Module1.GetRecordHandle(node.m_pBuilder);
                FlexRayNode* record = (FlexRayNode*)Module1.GetRecord(node.m_pBuilder);
                WriteNames(ecu, &record->Name, &record->LongName, &record->Comment);
                // Needs ReadCluster to have set m_pCluster.
                record->FlexRayCluster.handle = Module1.GetRecordHandle(m_pCluster);
                record->FlexRayController.handle = controllerHandle;
                record->ChannelMask = channelMask;
                // WakeUpChannel and its bit 1 are written only when at least one connector was a
                // wake-up channel.
                if (wakeUpChannel != 0)
                {
                    record->WakeUpChannel = wakeUpChannel;
                    record->OptionalProperties |= 1;
                }
                // Added only once the record is complete; the order of m_Nodes becomes the order
                // of the cluster's Nodes list.
                m_Nodes.Add(node);
            }
        }

        /// <summary>
        /// Writes a FlexRayController record and returns its handle; the builder is not kept.
        /// </summary>
        private uint ReadController(XPathNavigator element)
        {
            RecordBuilder* builder = FIBEXReader.CreateRecord(m_pFactory, (uint)sizeof(FlexRayController), 21);
            FlexRayController* controller = (FlexRayController*)Module1.GetRecord(builder);
            // Only the short name is written: unlike nodes, the controller gets no long name or
            // comment.
            controller->Name = FIBEXReader.CreateString(m_pFactory, m_Document, FIBEXDocument.ShortName(element));
            // VENDOR-NAME, CHIP-NAME and TRANSCEIVER set bits 1, 2 and 8 when present; a missing
            // one leaves string id 0.
            controller->VendorName = ReadOptionalString(element, "VENDOR-NAME", 1, &controller->OptionalProperties);
            controller->ChipName = ReadOptionalString(element, "CHIP-NAME", 2, &controller->OptionalProperties);
            controller->Transceiver = ReadOptionalString(element, "TRANSCEIVER", 8, &controller->OptionalProperties);
            // KeySlotUsage defaults to None; when both children exist, STARTUP-SYNC wins over
            // SYNC.
            controller->KeySlotUsage = FlexRayKeySlotUsage.FlexRayKeySlotUsage_None;
            XPathNavigator keySlotUsage = FIBEXDocument.Child(element, "KEY-SLOT-USAGE");
            if (keySlotUsage != null)
            {
                if (FIBEXDocument.Child(keySlotUsage, "STARTUP-SYNC") != null)
                    controller->KeySlotUsage = FlexRayKeySlotUsage.FlexRayKeySlotUsage_StartupSync;
                else if (FIBEXDocument.Child(keySlotUsage, "SYNC") != null)
                    controller->KeySlotUsage = FlexRayKeySlotUsage.FlexRayKeySlotUsage_Sync;
                // The key slot id is read from the same child that chose the usage. For example,
                // <STARTUP-SYNC>3</STARTUP-SYNC> gives StartupSync, KeySlotId 3 and bit 8192.
                if (m_Document.ReadInt(keySlotUsage, controller->KeySlotUsage == FlexRayKeySlotUsage.FlexRayKeySlotUsage_StartupSync ? "STARTUP-SYNC" : "SYNC", ref controller->KeySlotId))
                    controller->OptionalProperties |= 8192;
            }
            m_Document.ReadInt(element, "MAX-DYNAMIC-PAYLOAD-LENGTH", ref controller->MaxDynamicPayloadLength);
            m_Document.ReadInt(element, "CLUSTER-DRIFT-DAMPING", ref controller->ClusterDriftDamping);
            m_Document.ReadInt(element, "MAX-DRIFT", ref controller->MaxDrift);
            m_Document.ReadInt(element, "LATEST-TX", ref controller->LatestTx);
            m_Document.ReadInt(element, "MICRO-PER-CYCLE", ref controller->MicroPerCycle);
            m_Document.ReadInt(element, "OFFSET-CORRECTION-OUT", ref controller->OffsetCorrectionOut);
            m_Document.ReadInt(element, "RATE-CORRECTION-OUT", ref controller->RateCorrectionOut);
            m_Document.ReadInt(element, "DELAY-COMPENSATION-A", ref controller->DelayCompensationA);
            m_Document.ReadInt(element, "DELAY-COMPENSATION-B", ref controller->DelayCompensationB);
            m_Document.ReadInt(element, "WAKE-UP-PATTERN", ref controller->WakeUpPattern);
            // boolValue is shared by three reads; each result is used only inside the branch of
            // its own successful read.
            bool boolValue = false;
            if (m_Document.ReadBool(element, "ALLOW-HALT-DUE-TO-CLOCK", ref boolValue))
                controller->AllowHaltDueToClock = boolValue ? (byte)1 : (byte)0;
            m_Document.ReadInt(element, "ACCEPTED-STARTUP-RANGE", ref controller->AcceptedStartupRange);
            m_Document.ReadInt(element, "DECODING-CORRECTION", ref controller->DecodingCorrection);
            m_Document.ReadInt(element, "MACRO-INITIAL-OFFSET-A", ref controller->MacroInitialOffsetA);
            m_Document.ReadInt(element, "MACRO-INITIAL-OFFSET-B", ref controller->MacroInitialOffsetB);
            // Each optional value sets its own bit: TERMINATION-IMPEDANCE 4, LISTEN-TIMEOUT 16,
            // SAMPLES-PER-MICROTICK 32, the micro initial offsets A and B 64 and 128,
            // IS-LEADING-COLD-STARTER 256, EXTERN-OFFSET-CORRECTION 512, ALLOW-PASSIVE-TO-ACTIVE
            // 1024, SINGLE-SLOT-ENABLED 2048, EXTERN-RATE-CORRECTION 4096, MICROTICK 16384,
            // MICRO-PER-MACRO-NOM 32768.
            if (m_Document.ReadInt(element, "TERMINATION-IMPEDANCE", ref controller->TerminationImpedance))
                controller->OptionalProperties |= 4;
            if (m_Document.ReadInt(element, "LISTEN-TIMEOUT", ref controller->ListenTimeout))
                controller->OptionalProperties |= 16;
            if (m_Document.ReadInt(element, "SAMPLES-PER-MICROTICK", ref controller->SamplesPerMicrotick))
                controller->OptionalProperties |= 32;
            if (m_Document.ReadInt(element, "MICRO-INITIAL-OFFSET-A", ref controller->MicroInitialOffsetA))
                controller->OptionalProperties |= 64;
            if (m_Document.ReadInt(element, "MICRO-INITIAL-OFFSET-B", ref controller->MicroInitialOffsetB))
                controller->OptionalProperties |= 128;
            if (m_Document.ReadBool(element, "IS-LEADING-COLD-STARTER", ref boolValue))
            {
                controller->IsLeadingColdStarter = boolValue ? (byte)1 : (byte)0;
                controller->OptionalProperties |= 256;
            }
            if (m_Document.ReadInt(element, "EXTERN-OFFSET-CORRECTION", ref controller->ExternOffsetCorrection))
                controller->OptionalProperties |= 512;
            if (m_Document.ReadInt(element, "ALLOW-PASSIVE-TO-ACTIVE", ref controller->AllowPassiveToActive))
                controller->OptionalProperties |= 1024;
            if (m_Document.ReadBool(element, "SINGLE-SLOT-ENABLED", ref boolValue))
            {
                controller->SingleSlotEnabled = boolValue ? (byte)1 : (byte)0;
                controller->OptionalProperties |= 2048;
            }
            if (m_Document.ReadInt(element, "EXTERN-RATE-CORRECTION", ref controller->ExternRateCorrection))
                controller->OptionalProperties |= 4096;
            if (m_Document.ReadDouble(element, "MICROTICK", ref controller->Microtick))
                controller->OptionalProperties |= 16384;
            if (m_Document.ReadDouble(element, "MICRO-PER-MACRO-NOM", ref controller->MicroPerMacroNom))
                controller->OptionalProperties |= 32768;
            return Module1.GetRecordHandle(builder);
        }

        /// <summary>
        /// Returns the string id of an optional child's text and sets propertyBit in the flags. For
        /// a missing child it returns 0 and leaves the flags alone.
        /// </summary>
        private int ReadOptionalString(XPathNavigator element, string localName, int propertyBit, int* optionalProperties)
        {
            string text = FIBEXDocument.ChildText(element, localName);
            if (text == null)
                return 0;
            *optionalProperties |= propertyBit;
            return FIBEXReader.CreateString(m_pFactory, m_Document, text);
        }

        /// <summary>
        /// Forwards to FIBEXReader.WriteNames with this reader's document and factory.
        /// </summary>
        private void WriteNames(XPathNavigator element, int* name, int* longName, int* comment)
        {
            FIBEXReader.WriteNames(m_Document, m_pFactory, element, name, longName, comment);
        }

        //--- XCP ECU extensions ----------------------------------------------------------

        public void ReadXcpEcuExtensions(FrameReader frameReader)
        {
            // Works on the nodes from ReadNodes, so it must follow that call. A node whose ECU has
            // no XCP-ECU-EXTENSION below it gets no extension record.
            foreach (NodeInfo node in m_Nodes)
            {
                // Only the first extension below the ECU is read.
                XPathNavigator extension = FIBEXDocument.Descendant(node.m_Ecu, "XCP-ECU-EXTENSION");
                if (extension == null)
                    continue;
                List<uint> configurations = new List<uint>();
                // The configuration records are made first so that their handles can be put into
                // the extension's list.
                foreach (XPathNavigator configuration in FIBEXDocument.Descendants(extension, "LOGGING-CONFIGURATION"))
                    configurations.Add(ReadLoggingConfiguration(configuration, frameReader));
                RecordBuilder* builder = FIBEXReader.CreateRecord(m_pFactory, (uint)sizeof(XCPECUExtension), 62);
                // &((XCPECUExtension*)0)->LoggingConfigurations yields the byte offset of that
                // field within the struct, not a real address; AddToList locates the list field in
                // the record this way.
                FIBEXReader.AddToList(builder, (int)&((XCPECUExtension*)0)->LoggingConfigurations, configurations);
                ((FlexRayNode*)Module1.GetRecord(node.m_pBuilder))->XCPECUExtension.handle = Module1.GetRecordHandle(builder);
            }
        }

        /// <summary>
        /// Builds the child records first (the protected resources, then the assigned frames), then
        /// the configuration record. Both handle lists are attached to it last, and its handle is
        /// returned.
        /// </summary>
        private uint ReadLoggingConfiguration(XPathNavigator element, FrameReader frameReader)
        {
            List<uint> resources = new List<uint>();
            foreach (XPathNavigator resource in FIBEXDocument.Descendants(element, "PROTECTED-RESOURCE"))
            {
                RecordBuilder* resourceBuilder = FIBEXReader.CreateRecord(m_pFactory, (uint)sizeof(XCPProtectedResource), 66);
                XCPProtectedResource* record = (XCPProtectedResource*)Module1.GetRecord(resourceBuilder);
                // ID, MODE and RESOURCE may each be given as attribute or as child, since GetText
                // takes the attribute first.
                record->ID = FIBEXReader.CreateString(m_pFactory, m_Document, GetText(resource, "ID"));
                record->Mode = FIBEXReader.CreateString(m_pFactory, m_Document, GetText(resource, "MODE"));
                record->Resource = FIBEXReader.CreateString(m_pFactory, m_Document, GetText(resource, "RESOURCE"));
                resources.Add(Module1.GetRecordHandle(resourceBuilder));
            }
            List<uint> assignedFrames = new List<uint>();
            foreach (XPathNavigator assigned in FIBEXDocument.Descendants(element, "ASSIGNED-FRAME"))
            {
                // FRAME-REF is preferred; PDU-REF is used only when there is no FRAME-REF child.
                XPathNavigator reference = FIBEXDocument.Child(assigned, "FRAME-REF") ?? FIBEXDocument.Child(assigned, "PDU-REF");
                // Resolve is given no element name here, because either kind of reference arrives
                // at this point.
                XPathNavigator target = reference == null ? null : m_Document.Resolve(reference, null);
                FrameReader.FrameOrPduInfo item = target == null ? null : frameReader.Find(target);
                RecordBuilder* assignedBuilder = FIBEXReader.CreateRecord(m_pFactory, (uint)sizeof(XCPAssignedFrame), 59);
                XCPAssignedFrame* record = (XCPAssignedFrame*)Module1.GetRecord(assignedBuilder);
                record->Type = FIBEXReader.CreateString(m_pFactory, m_Document, GetText(assigned, "TYPE"));
                // The item handle is 0 when the reference is missing, does not resolve, or
                // frameReader.Find knows no record for it. The assigned-frame record is still
                // made, so the list holds one entry per ASSIGNED-FRAME.
                record->Item.handle = item == null ? 0u : item.m_Handle;
                assignedFrames.Add(Module1.GetRecordHandle(assignedBuilder));
            }
            RecordBuilder* builder = FIBEXReader.CreateRecord(m_pFactory, (uint)sizeof(XCPLoggingConfiguration), 65);
            XCPLoggingConfiguration* configuration = (XCPLoggingConfiguration*)Module1.GetRecord(builder);
            configuration->ID = FIBEXReader.CreateString(m_pFactory, m_Document, GetText(element, "ID"));
            configuration->CmdConnectMeaSeq = FIBEXReader.CreateString(m_pFactory, m_Document, GetText(element, "CONNECT-MEA-SEQ"));
            configuration->CmdPostMeaSeq = FIBEXReader.CreateString(m_pFactory, m_Document, GetText(element, "POST-MEA-SEQ"));
            configuration->CmdPreMeaSeq = FIBEXReader.CreateString(m_pFactory, m_Document, GetText(element, "PRE-MEA-SEQ"));
            configuration->CmdStartMeaSeq = FIBEXReader.CreateString(m_pFactory, m_Document, GetText(element, "START-MEA-SEQ"));
            configuration->CmdStopMeaSeq = FIBEXReader.CreateString(m_pFactory, m_Document, GetText(element, "STOP-MEA-SEQ"));
            configuration->CmdDisconnectMeaSeq = FIBEXReader.CreateString(m_pFactory, m_Document, GetText(element, "DISCONNECT-MEA-SEQ"));
            // value is shared by both reads and is copied only when its read succeeded. PID-OFFSET
            // sets IsAvailable bit 1 and TIMEOUT bit 2, so both present gives 3.
            int value = 0;
            if (m_Document.ReadInt(element, "PID-OFFSET", ref value))
            {
                configuration->PIDOffset = (uint)value;
                configuration->IsAvailable |= 1;
            }
            if (m_Document.ReadInt(element, "TIMEOUT", ref value))
            {
                configuration->Timeout = (uint)value;
                configuration->IsAvailable |= 2;
            }
            // The offsets of the two list fields are computed the same way as for the extension.
            FIBEXReader.AddToList(builder, (int)&((XCPLoggingConfiguration*)0)->ProtectedResources, resources);
            FIBEXReader.AddToList(builder, (int)&((XCPLoggingConfiguration*)0)->AssignedFrames, assignedFrames);
            return Module1.GetRecordHandle(builder);
        }

        // An XCP value given as attribute or as child element.
        internal static string GetText(XPathNavigator element, string name)
        {
            // A non-empty attribute wins; GetAttribute returns an empty string when the attribute
            // is absent, which falls back to the child text. For example, ID="a" with a child
            // <ID>b</ID> gives a, while ID="" with the same child gives b.
            string text = element.GetAttribute(name, "");
            return text.Length != 0 ? text : FIBEXDocument.ChildText(element, name);
        }

        //--- Cluster lists -----------------------------------------------------------------

        public void WriteClusterNodes(RecordBuilder* cluster)
        {
            // Collects the node handles in m_Nodes order, so it must follow ReadNodes; with no
            // nodes an empty handle list is passed.
            List<uint> handles = new List<uint>();
            foreach (NodeInfo node in m_Nodes)
                handles.Add(node.m_Handle);
            FIBEXReader.AddToList(cluster, (int)&((FlexRayCluster*)0)->Nodes, handles);
        }
    }
}
