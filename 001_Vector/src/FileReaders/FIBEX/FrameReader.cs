/*
 * Builds the cluster's FlexRay frame and PDU records from a FIBEX document and links them to their
 * mapped signals and mapped PDUs. ReadFramesAndPDUs first gathers, over every channel, the frames
 * and PDUs named by triggerings plus the PDUs that frames hold through PDU-INSTANCEs, each element
 * ID once. It then creates all PDU records before any frame, so that a frame's PDU instances
 * resolve through the ID index. Each mapped PDU is listed on both its frame and its PDU, so the
 * PDUs' lists are written only after every frame. WriteClusterLists then adds the collected frames
 * and PDUs to the cluster record.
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
    // Reads the frames that the channels of the cluster trigger and the PDUs in them or triggered by the channels: the
    // PDUs with their signal instances (mapped signals), then the frames with theirs (FIBEX 2.0), their PDU instances
    // (mapped PDUs, after the frame: their update bits are calculated in the late initialisation from the frame's
    // mapped PDUs) and their XCP frame extension (XCP-FRAME-EXTENSION: FRAME-TYPE-EXTENSION with DAQ-CONFIGURATION and
    // DAQ-TIMESTAMP, SUB-FRAME-EXTENSIONs). Bit positions are those of the least significant bit; a Motorola (high-low)
    // signal's start bit is its most significant bit as in DBC. Checked: a PDU-UPDATE-BIT-POSITION outside of the frame.
    //**************************************************************************
    internal unsafe class FrameReader
    {
        /// <summary>
        /// Bookkeeping for one frame or PDU record: its builder and handle, its FIBEX element, and
        /// the lists that get written into the record once they are complete.
        /// </summary>
        internal class FrameOrPduInfo
        {
            internal RecordBuilder* m_pBuilder;
            internal uint m_Handle;
            internal XPathNavigator m_Element;
            internal bool m_IsFrame;
            internal int m_ByteLength;
            /// <summary>
            /// Filled by ReadMappedSignal while the record is read; their handles become the
            /// record's MappedSignals list.
            /// </summary>
            internal List<MappedSignalInfo> m_MappedSignals = new List<MappedSignalInfo>();
            /// <summary>
            /// Only frames fill this: the PDUs their PDU instances refer to, in document order.
            /// </summary>
            internal List<FrameOrPduInfo> m_PDUs = new List<FrameOrPduInfo>();
            /// <summary>
            /// Handles of MappedFlexRayPDU records; a frame gets one per PDU instance, and a PDU
            /// gets one per frame instance that carries it.
            /// </summary>
            internal List<uint> m_MappedFlexRayPDUs = new List<uint>();
        }

        internal class MappedSignalInfo
        {
            internal RecordBuilder* m_pBuilder;
            internal uint m_Handle;
            internal SignalReader.SignalInfo m_Signal;
        }

        private FIBEXDocument m_Document;
        private VBusinessObjectFactory* m_pFactory;
        private SignalReader m_SignalReader;
        private uint m_ClusterHandle;
        /// <summary>
        /// Keyed by the element's ID attribute; ReadFrameOrPdu fills it, and ReadMappedPdu relies
        /// on every PDU being in it before frames are read.
        /// </summary>
        private Dictionary<string, FrameOrPduInfo> m_ByID = new Dictionary<string, FrameOrPduInfo>();
        /// <summary>
        /// Keyed by the SIGNAL-INSTANCE's ID attribute; a later instance with the same ID replaces
        /// the earlier entry.
        /// </summary>
        private Dictionary<string, MappedSignalInfo> m_MappedSignalsByInstanceID = new Dictionary<string, MappedSignalInfo>();
        /// <summary>
        /// Kept in reading order, which is the order the cluster's Frames and PDUs lists get in
        /// WriteClusterLists.
        /// </summary>
        private List<FrameOrPduInfo> m_Frames = new List<FrameOrPduInfo>();
        private List<FrameOrPduInfo> m_PDUs = new List<FrameOrPduInfo>();

        /// <summary>
        /// Only stores its collaborators; no record is created until ReadFramesAndPDUs runs.
        /// </summary>
        public FrameReader(FIBEXDocument document, VBusinessObjectFactory* factory, SignalReader signalReader)
        {
            m_Document = document;
            m_pFactory = factory;
            m_SignalReader = signalReader;
        }

        /// <summary>
        /// The live list, not a copy; it stays empty until ReadFramesAndPDUs has run.
        /// </summary>
        public List<FrameOrPduInfo> Frames
        {
            get { return m_Frames; }
        }

        // The frame or PDU of an element, of an ID-REF (null: none of the cluster).
        public FrameOrPduInfo Find(XPathNavigator element)
        {
            return FindByID(element.GetAttribute("ID", ""));
        }

        /// <summary>
        /// Returns null for an ID that no read frame or PDU carries, including before
        /// ReadFramesAndPDUs.
        /// </summary>
        public FrameOrPduInfo FindByID(string id)
        {
            FrameOrPduInfo info;
            return m_ByID.TryGetValue(id, out info) ? info : null;
        }

        /// <summary>
        /// Returns null when no SIGNAL-INSTANCE with that ID was read as part of a frame or PDU.
        /// </summary>
        public MappedSignalInfo FindMappedSignal(string signalInstanceID)
        {
            MappedSignalInfo info;
            return m_MappedSignalsByInstanceID.TryGetValue(signalInstanceID, out info) ? info : null;
        }

        /// <summary>
        /// Must run once, after the cluster record exists and the SignalReader knows the cluster,
        /// because the records written here point at both.
        /// </summary>
        public void ReadFramesAndPDUs(RecordBuilder* cluster)
        {
            // Stored first: ReadFrameOrPdu writes it into every record.
            m_ClusterHandle = Module1.GetRecordHandle(cluster);
            List<XPathNavigator> frames = new List<XPathNavigator>();
            List<XPathNavigator> pdus = new List<XPathNavigator>();
            // One set for frames and PDUs alike, so an element reached by several channels or
            // frames yields a single record.
            HashSet<string> ids = new HashSet<string>();
            for (int channel = 1; channel <= m_Document.Channels; channel++)
            {
                foreach (XPathNavigator triggering in FIBEXDocument.Descendants(m_Document.GetChannel(channel), "FRAME-TRIGGERING"))
                {
                    XPathNavigator frame = m_Document.ResolveChild(triggering, "FRAME-REF", "FRAME");
                    if (frame != null && ids.Add(frame.GetAttribute("ID", "")))
                        frames.Add(frame);
                }
                foreach (XPathNavigator triggering in FIBEXDocument.Descendants(m_Document.GetChannel(channel), "PDU-TRIGGERING"))
                {
                    XPathNavigator pdu = m_Document.ResolveChild(triggering, "PDU-REF", "PDU");
                    if (pdu != null && ids.Add(pdu.GetAttribute("ID", "")))
                        pdus.Add(pdu);
                }
            }
            // Kept per frame so the instances can be turned into mapped PDUs later, once every PDU
            // record exists.
            Dictionary<XPathNavigator, List<XPathNavigator>> pduInstances = new Dictionary<XPathNavigator, List<XPathNavigator>>();
            foreach (XPathNavigator frame in frames)
            {
                List<XPathNavigator> instances = new List<XPathNavigator>();
                foreach (XPathNavigator instance in FIBEXDocument.Descendants(frame, "PDU-INSTANCE"))
                {
                    XPathNavigator pdu = m_Document.ResolveChild(instance, "PDU-REF", "PDU");
                    if (pdu == null)
                        continue;
                    instances.Add(instance);
                    // A PDU carried only inside a frame, with no PDU-TRIGGERING of its own, is
                    // appended here after the triggered ones.
                    if (ids.Add(pdu.GetAttribute("ID", "")))
                        pdus.Add(pdu);
                }
                pduInstances[frame] = instances;
            }
            // PDUs go first so that ReadMappedPdu can find each referenced PDU through FindByID.
            foreach (XPathNavigator pdu in pdus)
                m_PDUs.Add(ReadFrameOrPdu(pdu, false));
            foreach (XPathNavigator frame in frames)
            {
                FrameOrPduInfo info = ReadFrameOrPdu(frame, true);
                m_Frames.Add(info);
                foreach (XPathNavigator instance in pduInstances[frame])
                    ReadMappedPdu(info, instance);
                // A frame's own list is complete once its instances are read, so it is written
                // straight away.
                FIBEXReader.AddToList(info.m_pBuilder, (int)&((FlexRayFrame*)0)->MappedFlexRayPDUs, info.m_MappedFlexRayPDUs);
                ReadXcpFrameExtension(info);
            }
            // Written only now: each frame read above may have added a mapped PDU to any of these
            // PDUs.
            foreach (FrameOrPduInfo pdu in m_PDUs)
                FIBEXReader.AddToList(pdu.m_pBuilder, (int)&((FlexRayPDU*)0)->MappedFlexRayPDUs, pdu.m_MappedFlexRayPDUs);
        }

        /// <summary>
        /// Creates the record, registers it under the element's ID, and fills the fields that
        /// frames and PDUs share, including the mapped signals.
        /// </summary>
        private FrameOrPduInfo ReadFrameOrPdu(XPathNavigator element, bool isFrame)
        {
            FrameOrPduInfo info = new FrameOrPduInfo { m_Element = element, m_IsFrame = isFrame };
            info.m_pBuilder = FIBEXReader.CreateRecord(m_pFactory, isFrame ? (uint)sizeof(FlexRayFrame) : (uint)sizeof(FlexRayPDU), isFrame ? 23 : 25);
            info.m_Handle = Module1.GetRecordHandle(info.m_pBuilder);
            // Registered before the signal instances are read, so the record is findable by ID
            // from then on.
            m_ByID[element.GetAttribute("ID", "")] = info;
            FlexRayPDU* record = (FlexRayPDU*)Module1.GetRecord(info.m_pBuilder);
            FIBEXReader.WriteNames(m_Document, m_pFactory, element, &record->Name, &record->LongName, &record->Comment);
            record->FlexRayCluster.handle = m_ClusterHandle;
            // A missing BYTE-LENGTH gives 0 bytes and 0 bits; for example 16 bytes give a Bitcount
            // of 128.
            info.m_ByteLength = m_Document.ReadIntOrDefault(element, "BYTE-LENGTH", 0);
            record->Bytecount = info.m_ByteLength;
            record->Bitcount = info.m_ByteLength * 8;
            // Application stays the service type when there is no FRAME-TYPE or PDU-TYPE child.
            record->ServiceType = FlexRayServiceType.FlexRayServiceType_Application;
            XPathNavigator type = FIBEXDocument.Child(element, isFrame ? "FRAME-TYPE" : "PDU-TYPE");
            if (type != null)
                m_Document.ReadEnum(type, type.Value.Trim(), "FlexRayServiceType_", ref record->ServiceType);
            foreach (XPathNavigator instance in FIBEXDocument.Children(FIBEXDocument.Child(element, "SIGNAL-INSTANCES"), "SIGNAL-INSTANCE"))
                ReadMappedSignal(info, instance);
            // The handles are collected only after all SIGNAL-INSTANCEs are read, so the record's
            // list is appended in one pass.
            List<uint> mappedSignals = new List<uint>();
            foreach (MappedSignalInfo mapped in info.m_MappedSignals)
                mappedSignals.Add(mapped.m_Handle);
            FIBEXReader.AddToList(info.m_pBuilder, (int)&((FlexRayPDU*)0)->MappedSignals, mappedSignals);
            return info;
        }

        /// <summary>
        /// A SIGNAL-INSTANCE whose SIGNAL-REF resolves to nothing is skipped without a record.
        /// </summary>
        private void ReadMappedSignal(FrameOrPduInfo frameOrPdu, XPathNavigator instance)
        {
            XPathNavigator signalElement = m_Document.ResolveChild(instance, "SIGNAL-REF", "SIGNAL");
            if (signalElement == null)
                return;
            // The SignalInfo gives both the signal's handle and its builder, whose Bitcount the
            // Motorola case needs.
            SignalReader.SignalInfo signal = m_SignalReader.GetSignal(signalElement);
            MappedSignalInfo info = new MappedSignalInfo { m_Signal = signal };
            info.m_pBuilder = FIBEXReader.CreateRecord(m_pFactory, (uint)sizeof(MappedSignal), 1);
            info.m_Handle = Module1.GetRecordHandle(info.m_pBuilder);
            MappedSignal* mapped = (MappedSignal*)Module1.GetRecord(info.m_pBuilder);
            // Stays false when IS-HIGH-LOW-BYTE-ORDER is absent, so the instance is read as Intel
            // order.
            bool isMotorola = false;
            m_Document.ReadBool(instance, "IS-HIGH-LOW-BYTE-ORDER", ref isMotorola);
            int startbit = m_Document.ReadIntOrDefault(instance, "BIT-POSITION", 0);
            if (isMotorola)
            {
                // From the least significant bit up to the most significant one in Motorola order.
                uint bitcount = ((Signal*)Module1.GetRecord(signal.m_pBuilder))->Bitcount;
                // Each step moves one bit toward the most significant end; at bit 7 of a byte it
                // goes to bit 0 of the byte before. For example BIT-POSITION 12 with 8 bits steps
                // 13, 14, 15, 0, 1, 2, 3, so 3 is stored. With 0 or 1 bits the position is
                // unchanged.
                for (uint i = 1; i < bitcount; i++)
                    startbit = startbit % 8 == 7 ? startbit - 15 : startbit + 1;
            }
            mapped->Startbit = (uint)startbit;
            mapped->IsMotorola = isMotorola ? (byte)1 : (byte)0;
            mapped->Signal.handle = signal.m_Handle;
            mapped->FrameOrPDU.handle = frameOrPdu.m_Handle;
            frameOrPdu.m_MappedSignals.Add(info);
            // Registered for FindMappedSignal, and the SignalReader is told of the new mapping so
            // the signal can list it.
            m_MappedSignalsByInstanceID[instance.GetAttribute("ID", "")] = info;
            m_SignalReader.AddMappedSignal(signal, info.m_Handle);
        }

        /// <summary>
        /// Creates one MappedFlexRayPDU record for a PDU instance of a frame and adds it to both
        /// the frame's and the PDU's lists.
        /// </summary>
        private void ReadMappedPdu(FrameOrPduInfo frame, XPathNavigator instance)
        {
            // The PDU record exists already, since ReadFramesAndPDUs only keeps instances whose
            // PDU-REF resolved and reads all PDUs before frames.
            FrameOrPduInfo pdu = FindByID(FIBEXDocument.Child(instance, "PDU-REF").GetAttribute("ID-REF", ""));
            RecordBuilder* builder = FIBEXReader.CreateRecord(m_pFactory, (uint)sizeof(MappedFlexRayPDU), 24);
            MappedFlexRayPDU* mapped = (MappedFlexRayPDU*)Module1.GetRecord(builder);
            mapped->Startbit = (uint)m_Document.ReadIntOrDefault(instance, "BIT-POSITION", 0);
            mapped->FlexRayPDU.handle = pdu.m_Handle;
            mapped->FlexRayFrame.handle = frame.m_Handle;
            int updateBitPosition = 0;
            bool hasUpdateBitPosition = m_Document.ReadInt(instance, "PDU-UPDATE-BIT-POSITION", ref updateBitPosition);
            // Valid positions run from 0 to the frame's bit length minus 1; for an 8-byte frame,
            // 64 is reported. The mapped PDU is still created, only without an update bit.
            if (hasUpdateBitPosition && (updateBitPosition < 0 || updateBitPosition >= frame.m_ByteLength * 8))
            {
                m_Document.AddError(FIBEXDocument.Child(instance, "PDU-UPDATE-BIT-POSITION"), string.Format("PDU-UPDATE-BIT-POSITION {0} of PDU '{1}' lies outside of frame '{2}' ({3} bytes).",
                    updateBitPosition, FIBEXDocument.ShortName(pdu.m_Element), FIBEXDocument.ShortName(frame.m_Element), frame.m_ByteLength));
            }
            else if (hasUpdateBitPosition)
            {
                mapped->UpdateBitPosition = updateBitPosition;
                mapped->HasUpdateBitPosition = 1;
            }
            // The same handle goes into both lists, so frame and PDU share one mapping record.
            uint handle = Module1.GetRecordHandle(builder);
            frame.m_MappedFlexRayPDUs.Add(handle);
            frame.m_PDUs.Add(pdu);
            pdu.m_MappedFlexRayPDUs.Add(handle);
        }

        /// <summary>
        /// Only the first XCP-FRAME-EXTENSION anywhere under the frame element is read; a frame
        /// without one keeps no extension link.
        /// </summary>
        private void ReadXcpFrameExtension(FrameOrPduInfo frame)
        {
            XPathNavigator extension = FIBEXDocument.Descendant(frame.m_Element, "XCP-FRAME-EXTENSION");
            if (extension == null)
                return;
            // Remains 0, meaning no type extension is linked, when FRAME-TYPE-EXTENSION is absent.
            uint typeExtension = 0;
            XPathNavigator typeElement = FIBEXDocument.Child(extension, "FRAME-TYPE-EXTENSION");
            if (typeElement != null)
                typeExtension = ReadFrameTypeExtension(typeElement);
            List<uint> subFrames = new List<uint>();
            foreach (XPathNavigator subFrame in FIBEXDocument.Descendants(extension, "SUB-FRAME-EXTENSION"))
            {
                RecordBuilder* subBuilder = FIBEXReader.CreateRecord(m_pFactory, (uint)sizeof(XCPSubFrameExtension), 67);
                XCPSubFrameExtension* record = (XCPSubFrameExtension*)Module1.GetRecord(subBuilder);
                // Bits 1, 2 and 4 of isAvailable mark which of DAQ-NUMBER, ODT-NUMBER and PID were
                // read; with only ODT-NUMBER and PID it ends as 6.
                int value = 0;
                if (m_Document.ReadInt(subFrame, "DAQ-NUMBER", ref value))
                {
                    record->daqNumber = (uint)value;
                    record->isAvailable |= 1;
                }
                if (m_Document.ReadInt(subFrame, "ODT-NUMBER", ref value))
                {
                    record->odtNumber = (uint)value;
                    record->isAvailable |= 2;
                }
                if (m_Document.ReadInt(subFrame, "PID", ref value))
                {
                    record->pID = (uint)value;
                    record->isAvailable |= 4;
                }
                subFrames.Add(Module1.GetRecordHandle(subBuilder));
            }
            // Built after its sub-frames, whose handles it lists in document order.
            RecordBuilder* builder = FIBEXReader.CreateRecord(m_pFactory, (uint)sizeof(XCPFrameExtension), 63);
            ((XCPFrameExtension*)Module1.GetRecord(builder))->FrameTypeExtension.handle = typeExtension;
            FIBEXReader.AddToList(builder, (int)&((XCPFrameExtension*)0)->SubFrameExtensions, subFrames);
            ((FlexRayFrame*)Module1.GetRecord(frame.m_pBuilder))->XCPFrameExtension.handle = Module1.GetRecordHandle(builder);
        }

        /// <summary>
        /// Builds the frame type extension with its optional DAQ configuration and timestamp,
        /// innermost record first, and returns the extension's handle.
        /// </summary>
        private uint ReadFrameTypeExtension(XPathNavigator element)
        {
            // Remains 0 when there is no DAQ-CONFIGURATION, so the extension then links to none.
            uint daqConfiguration = 0;
            XPathNavigator daqElement = FIBEXDocument.Child(element, "DAQ-CONFIGURATION");
            if (daqElement != null)
            {
                uint timestamp = 0;
                XPathNavigator timestampElement = FIBEXDocument.Child(daqElement, "DAQ-TIMESTAMP");
                if (timestampElement != null)
                {
                    RecordBuilder* timestampBuilder = FIBEXReader.CreateRecord(m_pFactory, (uint)sizeof(XCPDAQTimestamp), 61);
                    XCPDAQTimestamp* record = (XCPDAQTimestamp*)Module1.GetRecord(timestampBuilder);
                    record->Operator = FIBEXReader.CreateString(m_pFactory, m_Document, FIBEXDocument.ChildText(timestampElement, "OPERATOR"));
                    int value = 0;
                    if (m_Document.ReadInt(timestampElement, "SIZE", ref value))
                    {
                        record->Size = (uint)value;
                        // The flags 1, 2 and 4 record which of SIZE, TICKS and UNIT were read, so
                        // absent values can be told from zero.
                        record->m_GenerationFlags |= 1;
                    }
                    if (m_Document.ReadInt(timestampElement, "TICKS", ref value))
                    {
                        record->Ticks = (uint)value;
                        record->m_GenerationFlags |= 2;
                    }
                    if (m_Document.ReadDouble(timestampElement, "UNIT", ref record->Unit))
                        record->m_GenerationFlags |= 4;
                    timestamp = Module1.GetRecordHandle(timestampBuilder);
                }
                RecordBuilder* daqBuilder = FIBEXReader.CreateRecord(m_pFactory, (uint)sizeof(XCPDAQConfiguration), 60);
                XCPDAQConfiguration* daq = (XCPDAQConfiguration*)Module1.GetRecord(daqBuilder);
                daq->PIDType = FIBEXReader.CreateString(m_pFactory, m_Document, FIBEXDocument.ChildText(daqElement, "PID-TYPE"));
                int timeout = 0;
                if (m_Document.ReadInt(daqElement, "TIMEOUT", ref timeout))
                {
                    daq->Timeout = (uint)timeout;
                    // Flag 1 marks that TIMEOUT was read.
                    daq->m_GenerationFlags |= 1;
                }
                daq->DAQTimestamp.handle = timestamp;
                daqConfiguration = Module1.GetRecordHandle(daqBuilder);
            }
            RecordBuilder* builder = FIBEXReader.CreateRecord(m_pFactory, (uint)sizeof(XCPFrameTypeExtension), 64);
            XCPFrameTypeExtension* extension = (XCPFrameTypeExtension*)Module1.GetRecord(builder);
            int number = 0;
            bool boolValue = false;
            // Each optional property sets its own bit in optionalPropertyMask only when the
            // element was read.
            if (m_Document.ReadInt(element, "NAX", ref number))
            {
                extension->nacXWidth = (uint)number;
                extension->optionalPropertyMask |= eXCPFrameTypeExtensionPropertyMask.FRAME_TYPE_EXT_MASK_NAX;
            }
            if (m_Document.ReadInt(element, "ALIGNMENT-BIT-BASED", ref extension->alignmentBitBased))
                extension->optionalPropertyMask |= eXCPFrameTypeExtensionPropertyMask.FRAME_TYPE_EXT_MASK_ALIGNMENT_BIT_BASED;
            if (m_Document.ReadBool(element, "CONCATENATION", ref boolValue))
            {
                extension->concatenation = boolValue ? 1 : 0;
                extension->optionalPropertyMask |= eXCPFrameTypeExtensionPropertyMask.FRAME_TYPE_EXT_MASK_CONCATENATION;
            }
            if (m_Document.ReadBool(element, "PACKET-COUNTER", ref boolValue))
            {
                extension->packetCounter = boolValue ? 1 : 0;
                extension->optionalPropertyMask |= eXCPFrameTypeExtensionPropertyMask.FRAME_TYPE_EXT_MASK_PACKET_COUNTER;
            }
            if (m_Document.ReadBool(element, "IS-HIGH-LOW-BYTE-ORDER", ref boolValue))
            {
                extension->isHighLowByteOrder = boolValue ? 1 : 0;
                extension->optionalPropertyMask |= eXCPFrameTypeExtensionPropertyMask.FRAME_TYPE_EXT_MASK_IS_HIGH_LOW_BYTE_ORDER;
            }
            // Set last, after the DAQ configuration records have been built.
            extension->DAQConfiguration.handle = daqConfiguration;
            return Module1.GetRecordHandle(builder);
        }

        /// <summary>
        /// Appends the handles of all frames, then of all PDUs, in the order they were read.
        /// </summary>
        public void WriteClusterLists(RecordBuilder* cluster)
        {
            List<uint> handles = new List<uint>();
            foreach (FrameOrPduInfo frame in m_Frames)
                handles.Add(frame.m_Handle);
            FIBEXReader.AddToList(cluster, (int)&((FlexRayCluster*)0)->Frames, handles);
            handles.Clear();
            foreach (FrameOrPduInfo pdu in m_PDUs)
                handles.Add(pdu.m_Handle);
            FIBEXReader.AddToList(cluster, (int)&((FlexRayCluster*)0)->PDUs, handles);
        }
    }
}
