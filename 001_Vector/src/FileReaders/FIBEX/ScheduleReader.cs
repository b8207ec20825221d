/*
 * Turns one channel's FIBEX triggerings and node connector ports into storage records, and
 * afterwards writes the per-node send and receive relations. Call ReadChannel once for each
 * channel, then call Finish once. ReadChannel maps triggering IDs to frames or PDUs in
 * m_Triggerings and creates timing records. It also fills the nodes' Tx and Rx lists from the
 * ports by looking up that map. Absolutely scheduled timings go into m_Scheduler, which gathers
 * them across channels. Finish flushes the scheduler and then links every node to the frames, PDUs
 * and signals collected in its lists.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using DataManagement;
using InternalStorage;
using InternalStorage.Common;
using InternalStorage.FlexRay;
using Vector.COMdbLib;

namespace FileReaders.FIBEX
{
    //**************************************************************************
    // Reads a channel of the cluster (Module1.ProcessChannels): its frame and PDU triggerings with their timings
    // (fx:TIMINGS: ABSOLUTELY-SCHEDULED-TIMING with SLOT-ID and BASE-CYCLE/CYCLE-REPETITION or CYCLE-COUNTER; CYCLIC-TIMING
    // with REPEATING- and STARTING-TIME-RANGE and START-, STOP-, ACTIVE-CONDITION; EVENT-CONTROLLED-TIMING with
    // DEBOUNCE-TIME-RANGE and SEND-CONDITION; REQUEST-CONTROLLED-TIMING with RESPONSE-TIME-RANGE; FINAL-REPETITIONS;
    // a time range: VALUE, ABSOLUTE- or RELATIVE-TOLERANCE; a condition: SIGNAL-STATEs (SIGNAL-INSTANCE-REF and the state,
    // e.g. VALUE-CHANGED) and a SYSTEM-STATE, e.g. CLAMP-15-ON or, in an active condition, CLAMP-15), and the ports of the
    // nodes' connectors on the channel: the frames and PDUs they send (OUTPUT-PORT) and receive (INPUT-PORT). A frame sent
    // or received brings its PDUs along. Finish writes the frames' scheduling (FibexFrameScheduler) and the node relations.
    //**************************************************************************
    internal unsafe class ScheduleReader
    {
        private FIBEXDocument m_Document;
        private VBusinessObjectFactory* m_pFactory;
        private NodeReader m_NodeReader;
        private FrameReader m_FrameReader;
        private SignalReader m_SignalReader;
        private FibexFrameScheduler m_Scheduler = new FibexFrameScheduler();
        /// <summary>
        /// Maps a triggering's ID attribute to the frame or PDU it references. ReadPort can resolve
        /// only IDs added here by ReadTriggering, and a later triggering with the same ID replaces
        /// the earlier entry.
        /// </summary>
        private Dictionary<string, FrameReader.FrameOrPduInfo> m_Triggerings = new Dictionary<string, FrameReader.FrameOrPduInfo>();

        public ScheduleReader(FIBEXDocument document, VBusinessObjectFactory* factory, NodeReader nodeReader, FrameReader frameReader, SignalReader signalReader)
        {
            m_Document = document;
            m_pFactory = factory;
            m_NodeReader = nodeReader;
            m_FrameReader = frameReader;
            m_SignalReader = signalReader;
        }

        public void ReadChannel(int channel)
        {
            XPathNavigator channelElement = m_Document.GetChannel(channel);
            FlexRayChannel channelMask = m_Document.GetChannelMask(channel);
            // Triggerings are read before ports because ReadPort resolves port references through
            // m_Triggerings, which these loops fill.
            foreach (XPathNavigator triggering in FIBEXDocument.Descendants(channelElement, "FRAME-TRIGGERING"))
                ReadTriggering(triggering, "FRAME-REF", channelMask);
            foreach (XPathNavigator triggering in FIBEXDocument.Descendants(channelElement, "PDU-TRIGGERING"))
                ReadTriggering(triggering, "PDU-REF", channelMask);
            string channelID = channelElement.GetAttribute("ID", "");
            foreach (NodeReader.NodeInfo node in m_NodeReader.Nodes)
            {
                foreach (XPathNavigator connector in node.m_Connectors)
                {
                    // Only connectors whose CHANNEL-REF points at this channel's ID contribute
                    // ports; the other connectors of the node are handled when their own channel
                    // is read.
                    if (FIBEXDocument.Child(connector, "CHANNEL-REF").GetAttribute("ID-REF", "") != channelID)
                        continue;
                    foreach (XPathNavigator port in FIBEXDocument.Descendants(connector, "OUTPUT-PORT"))
                        ReadPort(port, node.m_TxFrameOrPDUs);
                    foreach (XPathNavigator port in FIBEXDocument.Descendants(connector, "INPUT-PORT"))
                        ReadPort(port, node.m_RxFrameOrPDUs);
                }
            }
        }

        private void ReadTriggering(XPathNavigator triggering, string referenceName, FlexRayChannel channelMask)
        {
            XPathNavigator reference = FIBEXDocument.Child(triggering, referenceName);
            // A missing or unresolved frame or PDU reference skips the triggering with no error.
            // Its ID is then never mapped, so ports that point at it report an unknown triggering.
            FrameReader.FrameOrPduInfo frameOrPdu = reference == null ? null : m_FrameReader.FindByID(reference.GetAttribute("ID-REF", ""));
            if (frameOrPdu == null)
                return;
            m_Triggerings[triggering.GetAttribute("ID", "")] = frameOrPdu;
            FlexRayPDU* record = (FlexRayPDU*)Module1.GetRecord(frameOrPdu.m_pBuilder);
            // Bits are ORed, so a frame triggered on two channels ends up with both channel bits.
            // The record is read through the FlexRayPDU layout for frames and PDUs alike.
            record->ChannelMask |= channelMask;
            bool preamble = false;
            // The indicator is set only when the element is read and true. If it is absent or
            // false, the record keeps its previous value.
            if (frameOrPdu.m_IsFrame && m_Document.ReadBool(triggering, "PAYLOAD-PREAMBLE-INDICATOR", ref preamble) && preamble)
                ((FlexRayFrame*)record)->PayloadPreambleIndicator = 1;
            foreach (XPathNavigator timing in FIBEXDocument.Children(FIBEXDocument.Child(triggering, "TIMINGS"), null))
            {
                // Timing element names not listed here are ignored without an error.
                switch (timing.LocalName)
                {
                    case "ABSOLUTELY-SCHEDULED-TIMING":
                        // An absolutely scheduled timing under a PDU triggering is dropped; only
                        // frames have slots and cycles.
                        if (frameOrPdu.m_IsFrame)
                            ReadAbsolutelyScheduledTiming(frameOrPdu, timing);
                        break;
                    case "CYCLIC-TIMING":
                        ReadCyclicTiming(frameOrPdu, timing);
                        break;
                    case "EVENT-CONTROLLED-TIMING":
                        ReadEventControlledTiming(frameOrPdu, timing);
                        break;
                    case "REQUEST-CONTROLLED-TIMING":
                        ReadRequestControlledTiming(frameOrPdu, timing);
                        break;
                }
            }
        }

        private void ReadPort(XPathNavigator port, List<FrameReader.FrameOrPduInfo> frameOrPDUs)
        {
            // When a port has both references, the frame triggering reference is used.
            XPathNavigator reference = FIBEXDocument.Child(port, "FRAME-TRIGGERING-REF") ?? FIBEXDocument.Child(port, "PDU-TRIGGERING-REF");
            if (reference == null)
                return;
            FrameReader.FrameOrPduInfo frameOrPdu;
            if (!m_Triggerings.TryGetValue(reference.GetAttribute("ID-REF", ""), out frameOrPdu))
            {
                m_Document.AddError(reference, string.Format("{0}: unknown triggering '{1}' of the channel; the reference is left out.", reference.LocalName, reference.GetAttribute("ID-REF", "")));
                return;
            }
            // Contains keeps each list free of duplicates, so a frame reached through several
            // ports or channels is listed once. The frame's PDUs are added with it, so a node
            // sending or receiving a frame also sends or receives its PDUs.
            if (!frameOrPDUs.Contains(frameOrPdu))
                frameOrPDUs.Add(frameOrPdu);
            foreach (FrameReader.FrameOrPduInfo pdu in frameOrPdu.m_PDUs)
            {
                if (!frameOrPDUs.Contains(pdu))
                    frameOrPDUs.Add(pdu);
            }
        }

        //--- Timings -------------------------------------------------------------------

        private void ReadAbsolutelyScheduledTiming(FrameReader.FrameOrPduInfo frame, XPathNavigator element)
        {
            RecordBuilder* builder = FIBEXReader.CreateRecord(m_pFactory, (uint)sizeof(AbsolutelyScheduledTiming), 30);
            AbsolutelyScheduledTiming* timing = (AbsolutelyScheduledTiming*)Module1.GetRecord(builder);
            timing->SlotID = m_Document.ReadIntOrDefault(element, "SLOT-ID", 0);
            // A CYCLE-COUNTER timing becomes counter type 1 with repetition 64, which fires in
            // exactly one cycle of the 64-cycle range. Without it, missing BASE-CYCLE and
            // CYCLE-REPETITION give 0 and 1, meaning every cycle from cycle 0.
            if (FIBEXDocument.Child(element, "CYCLE-COUNTER") != null)
            {
                timing->CycleCounterType = 1;
                timing->BaseCycle = m_Document.ReadIntOrDefault(element, "CYCLE-COUNTER", 0);
                timing->CycleRepetition = 64;
            }
            else
            {
                timing->BaseCycle = m_Document.ReadIntOrDefault(element, "BASE-CYCLE", 0);
                timing->CycleRepetition = m_Document.ReadIntOrDefault(element, "CYCLE-REPETITION", 1);
            }
            // Only the frame's first absolutely scheduled timing sets its slot, base cycle and
            // repetition. Later timings reach the frame only through the list that the scheduler
            // writes in Finish.
            if (m_Scheduler.Add(frame, Module1.GetRecordHandle(builder), timing->BaseCycle, timing->CycleRepetition))
            {
                FlexRayFrame* record = (FlexRayFrame*)Module1.GetRecord(frame.m_pBuilder);
                record->SlotID = timing->SlotID;
                record->BaseCycle = timing->BaseCycle;
                record->CycleRepetition = timing->CycleRepetition;
            }
        }

        private void ReadCyclicTiming(FrameReader.FrameOrPduInfo frameOrPdu, XPathNavigator element)
        {
            int finalRepetitions = 0;
            // Bit 1 of the flags records whether FINAL-REPETITIONS was actually read. Without it,
            // finalRepetitions stays 0 and cannot be told apart from an explicit 0.
            uint flags = m_Document.ReadInt(element, "FINAL-REPETITIONS", ref finalRepetitions) ? 1u : 0u;
            RecordBuilder* builder = frameOrPdu.m_IsFrame
                ? (RecordBuilder*)Module1.CreateCyclicTimingUnderFrame(m_pFactory, (FrameBuilder*)frameOrPdu.m_pBuilder, finalRepetitions, flags)
                : (RecordBuilder*)Module1.CreateCyclicTimingUnderPdu(m_pFactory, (PduBuilder*)frameOrPdu.m_pBuilder, finalRepetitions, flags);
            // Each missing time range gives handle 0, which the record takes as no range.
            uint repeating = ReadTimeRange(FIBEXDocument.Child(element, "REPEATING-TIME-RANGE"));
            uint starting = ReadTimeRange(FIBEXDocument.Child(element, "STARTING-TIME-RANGE"));
            List<uint> conditions = new List<uint>();
            // Conditions are listed in the order start, stop, active, and each one is added only
            // if its element exists.
            ReadCondition(FIBEXDocument.Child(element, "START-CONDITION"), TimingConditionType.ConditionType_Start, conditions);
            ReadCondition(FIBEXDocument.Child(element, "STOP-CONDITION"), TimingConditionType.ConditionType_Stop, conditions);
            ReadCondition(FIBEXDocument.Child(element, "ACTIVE-CONDITION"), TimingConditionType.ConditionType_Active, conditions);
            CyclicTiming* timing = (CyclicTiming*)Module1.GetRecord(builder);
            timing->RepeatingTimeRange.handle = repeating;
            timing->StartingTimeRange.handle = starting;
            FIBEXReader.AddToList(builder, (int)&((CyclicTiming*)0)->Conditions, conditions);
        }

        private void ReadEventControlledTiming(FrameReader.FrameOrPduInfo frameOrPdu, XPathNavigator element)
        {
            int finalRepetitions = 0;
            // Same FINAL-REPETITIONS flag handling as in ReadCyclicTiming.
            uint flags = m_Document.ReadInt(element, "FINAL-REPETITIONS", ref finalRepetitions) ? 1u : 0u;
            RecordBuilder* builder = frameOrPdu.m_IsFrame
                ? (RecordBuilder*)Module1.CreateEventControlledTiming(m_pFactory, (FrameBuilder*)frameOrPdu.m_pBuilder, finalRepetitions, flags)
                : (RecordBuilder*)Module1.CreateEventControlledTimingUnderPdu(m_pFactory, (PduBuilder*)frameOrPdu.m_pBuilder, finalRepetitions, flags);
            uint debounce = ReadTimeRange(FIBEXDocument.Child(element, "DEBOUNCE-TIME-RANGE"));
            List<uint> conditions = new List<uint>();
            ReadCondition(FIBEXDocument.Child(element, "SEND-CONDITION"), TimingConditionType.ConditionType_Send, conditions);
            ((EventControlledTiming*)Module1.GetRecord(builder))->DebounceTimeRange.handle = debounce;
            FIBEXReader.AddToList(builder, (int)&((EventControlledTiming*)0)->Conditions, conditions);
        }

        private void ReadRequestControlledTiming(FrameReader.FrameOrPduInfo frameOrPdu, XPathNavigator element)
        {
            int finalRepetitions = 0;
            // Same FINAL-REPETITIONS flag handling as in ReadCyclicTiming.
            uint flags = m_Document.ReadInt(element, "FINAL-REPETITIONS", ref finalRepetitions) ? 1u : 0u;
            RecordBuilder* builder = frameOrPdu.m_IsFrame
                ? (RecordBuilder*)Module1.CreateRequestControlledTiming(m_pFactory, (FrameBuilder*)frameOrPdu.m_pBuilder, finalRepetitions, flags)
                : (RecordBuilder*)Module1.CreateRequestControlledTimingUnderPdu(m_pFactory, (PduBuilder*)frameOrPdu.m_pBuilder, finalRepetitions, flags);
            uint response = ReadTimeRange(FIBEXDocument.Child(element, "RESPONSE-TIME-RANGE"));
            List<uint> conditions = new List<uint>();
            ReadCondition(FIBEXDocument.Child(element, "SEND-CONDITION"), TimingConditionType.ConditionType_Send, conditions);
            ((RequestControlledTiming*)Module1.GetRecord(builder))->ResponseTimeRange.handle = response;
            FIBEXReader.AddToList(builder, (int)&((RequestControlledTiming*)0)->Conditions, conditions);
        }

        // A time range record (0: none).
        private uint ReadTimeRange(XPathNavigator element)
        {
            if (element == null)
                return 0;
            RecordBuilder* builder = FIBEXReader.CreateRecord(m_pFactory, (uint)sizeof(FlexRayTimeRange), 28);
            FlexRayTimeRange* range = (FlexRayTimeRange*)Module1.GetRecord(builder);
            // VALUE is stored as a string record, not as a parsed number.
            range->Value = FIBEXReader.CreateString(m_pFactory, m_Document, FIBEXDocument.ChildText(element, "VALUE"));
            // The tolerances are searched at any depth below the range element, not only among its
            // direct children.
            XPathNavigator absolute = FIBEXDocument.Descendant(element, "ABSOLUTE-TOLERANCE");
            if (absolute != null)
                range->AbsoluteTolerance = FIBEXReader.CreateString(m_pFactory, m_Document, absolute.Value.Trim());
            XPathNavigator relative = FIBEXDocument.Descendant(element, "RELATIVE-TOLERANCE");
            if (relative != null)
                m_Document.ReadInt(relative.SelectSingleNode(".."), "RELATIVE-TOLERANCE", ref range->RelativeTolerance);
            return Module1.GetRecordHandle(builder);
        }

        private void ReadCondition(XPathNavigator element, TimingConditionType conditionType, List<uint> conditions)
        {
            if (element == null)
                return;
            List<uint> signalTriggers = new List<uint>();
            foreach (XPathNavigator signalState in FIBEXDocument.Children(element, "SIGNAL-STATE"))
            {
                XPathNavigator reference = FIBEXDocument.Child(signalState, "SIGNAL-INSTANCE-REF");
                string idRef = reference == null ? "" : reference.GetAttribute("ID-REF", "");
                FrameReader.MappedSignalInfo mappedSignal = m_FrameReader.FindMappedSignal(idRef);
                // An unknown signal instance logs an error and drops only this trigger; the
                // condition is still built from the remaining states.
                if (mappedSignal == null)
                {
                    m_Document.AddError(reference ?? signalState, string.Format("SIGNAL-INSTANCE-REF: unknown signal instance '{0}'; the signal trigger is left out.", idRef));
                    continue;
                }
                // The last child other than SIGNAL-INSTANCE-REF is taken as the state element.
                // Without one, the state defaults to SignalState_Other.
                XPathNavigator stateElement = null;
                foreach (XPathNavigator child in FIBEXDocument.Children(signalState, null))
                {
                    if (child.LocalName != "SIGNAL-INSTANCE-REF")
                        stateElement = child;
                }
                TimingSignalState state = TimingSignalState.SignalState_Other;
                // The state text is matched against the enum names with the prefix SignalState_.
                // If it does not match, the trigger is skipped.
                if (stateElement != null && !m_Document.ReadEnum(stateElement, stateElement.Value.Trim(), "SignalState_", ref state))
                    continue;
                RecordBuilder* triggerBuilder = FIBEXReader.CreateRecord(m_pFactory, (uint)sizeof(SignalTrigger), 33);
                SignalTrigger* trigger = (SignalTrigger*)Module1.GetRecord(triggerBuilder);
                trigger->m_SignalState = state;
                trigger->MappedSignal.handle = mappedSignal.m_Handle;
                signalTriggers.Add(Module1.GetRecordHandle(triggerBuilder));
            }
            uint systemTriggerHandle = 0;
            XPathNavigator systemState = FIBEXDocument.Child(element, "SYSTEM-STATE");
            if (systemState != null)
            {
                RecordBuilder* systemBuilder = FIBEXReader.CreateRecord(m_pFactory, (uint)sizeof(SystemTrigger), 34);
                SystemTrigger* trigger = (SystemTrigger*)Module1.GetRecord(systemBuilder);
                string text = systemState.Value.Trim();
                // Active conditions use the Active enum and set bit 2 of OptionalProperties, while
                // start, stop and send conditions use StartStopSend and set bit 1. If the text
                // does not parse, the system trigger is still created, but neither bit is set.
                if (conditionType == TimingConditionType.ConditionType_Active)
                {
                    if (m_Document.ReadEnum(systemState, text, "TriggerSystemState_Active_", ref trigger->Active))
                        trigger->OptionalProperties |= 2;
                }
                else if (m_Document.ReadEnum(systemState, text, "TriggerSystemState_StartStopSend_", ref trigger->StartStopSend))
                {
                    trigger->OptionalProperties |= 1;
                }
                systemTriggerHandle = Module1.GetRecordHandle(systemBuilder);
            }
            // The condition record is created whenever its element exists, even if all its signal
            // triggers were dropped and no SYSTEM-STATE was given.
            RecordBuilder* builder = FIBEXReader.CreateRecord(m_pFactory, (uint)sizeof(Condition), 32);
            Condition* condition = (Condition*)Module1.GetRecord(builder);
            condition->ConditionType = conditionType;
            condition->SystemTrigger.handle = systemTriggerHandle;
            FIBEXReader.AddToList(builder, (int)&((Condition*)0)->SignalTriggers, signalTriggers);
            conditions.Add(Module1.GetRecordHandle(builder));
        }

        //--- End -----------------------------------------------------------------------

        // The frames' scheduling; per node the frames and PDUs it sends (NodeTxFrameOrPDU, Tx lists) and receives
        // (NodeRxSignal per mapped signal, Rx lists), and the signals of those.
        public void Finish()
        {
            // The scheduler is flushed first, so all channels' absolutely scheduled timings are
            // written before any node is linked.
            m_Scheduler.Finish(m_Document, m_pFactory);
            foreach (NodeReader.NodeInfo node in m_NodeReader.Nodes)
            {
                FlexRayNodeStorage* nodeBuilder = (FlexRayNodeStorage*)node.m_pBuilder;
                List<uint> txSignals = new List<uint>();
                List<uint> rxSignals = new List<uint>();
                foreach (FrameReader.FrameOrPduInfo frameOrPdu in node.m_TxFrameOrPDUs)
                {
                    // Frames and PDUs use separate builder casts and Module1 calls for creating
                    // the Tx entry and linking it back to the node.
                    if (frameOrPdu.m_IsFrame)
                    {
                        Module1.CreateTxFrameOrPdu(m_pFactory, nodeBuilder, (FrameBuilder*)frameOrPdu.m_pBuilder);
                        Module1.LinkTxFrameToNode(m_pFactory, (FrameBuilder*)frameOrPdu.m_pBuilder, nodeBuilder);
                    }
                    else
                    {
                        Module1.CreateTxPduFromBuilder(m_pFactory, nodeBuilder, (PduBuilder*)frameOrPdu.m_pBuilder);
                        Module1.LinkTxPduToNode(m_pFactory, (PduBuilder*)frameOrPdu.m_pBuilder, nodeBuilder);
                    }
                    foreach (FrameReader.MappedSignalInfo mapped in frameOrPdu.m_MappedSignals)
                    {
                        // The mapped signal's signal goes into the node's Tx signal list, and the
                        // node goes into that signal's Tx node list.
                        SignalReader.AddNode(txSignals, mapped.m_Signal.m_Handle);
                        SignalReader.AddNode(mapped.m_Signal.m_TxNodes, node.m_Handle);
                    }
                }
                List<uint> rxFrameOrPDUs = new List<uint>();
                foreach (FrameReader.FrameOrPduInfo frameOrPdu in node.m_RxFrameOrPDUs)
                {
                    rxFrameOrPDUs.Add(frameOrPdu.m_Handle);
                    // This node is appended to the frame or PDU's RxNodes, with one call per
                    // receiving node.
                    FIBEXReader.AddToList(frameOrPdu.m_pBuilder, (int)&((FlexRayPDU*)0)->RxNodes, new uint[] { node.m_Handle });
                    foreach (FrameReader.MappedSignalInfo mapped in frameOrPdu.m_MappedSignals)
                    {
                        // An Rx mapped-signal record is created for each mapped signal of each
                        // received frame or PDU, once per receiving node.
                        Module1.CreateRxMappedSignal(m_pFactory, (MappedSignalBuilder*)mapped.m_pBuilder, nodeBuilder);
                        SignalReader.AddNode(rxSignals, mapped.m_Signal.m_Handle);
                        SignalReader.AddNode(mapped.m_Signal.m_RxNodes, node.m_Handle);
                    }
                }
                // The Rx and signal lists are written once per node, after all of its Tx and Rx
                // entries have been gathered.
                FIBEXReader.AddToList(node.m_pBuilder, (int)&((FlexRayNode*)0)->RxFrameOrPDUs, rxFrameOrPDUs);
                FIBEXReader.AddToList(node.m_pBuilder, (int)&((FlexRayNode*)0)->TxSignals, txSignals);
                FIBEXReader.AddToList(node.m_pBuilder, (int)&((FlexRayNode*)0)->RxSignals, rxSignals);
            }
        }
    }
}
