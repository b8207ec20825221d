/*
 * Creates one Signal record per signal ID the first time a mapping asks for it, and caches it so
 * that later mappings share that record. The coding, the default and not-valid values and the
 * signal type are written at creation. Mapped signals and TX and RX nodes are only gathered on the
 * SignalInfo. WriteLists must run last: it writes those lists into each signal record and the
 * signal and mapped-signal lists into the cluster. SetCluster must precede the first GetSignal,
 * since each signal copies the cluster handle. Unparsable numbers add a document error and leave
 * their target unchanged.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.XPath;
using DataManagement;
using InternalStorage;
using InternalStorage.Common;
using InternalStorage.FlexRay;
using Vector.COMdbLib;

namespace FileReaders.FIBEX
{
    //**************************************************************************
    // Reads the signals that the PDUs and frames of the cluster map (on first use): the coding (ho:CODED-TYPE: bit length,
    // signed, float; a LINEAR ho:COMPU-METHOD: factor and offset, and a linear encoding per scale; the scales of a
    // TEXTTABLE one: the textual encodings; ho:PHYS-CONSTRS: min and max; the unit), the special
    // values (fx:DEFAULT-VALUE; the NOT-VALID ho:SCALE-CONSTR of ho:INTERNAL-CONSTRS: the not valid value limits) and the
    // FIBEX+ signal type (a SIGNAL-TYPE element with METHOD, TYPE and its ATTRIBUTEs with NAME and value, in the signal's
    // fx:MANUFACTURER-EXTENSION).
    //**************************************************************************
    internal unsafe class SignalReader
    {
        /// <summary>
        /// Holds the builder, kept so WriteLists can add lists later, and the handles gathered
        /// until then; AddNode is the duplicate-free way to add to the node lists.
        /// </summary>
        internal class SignalInfo
        {
            internal RecordBuilder* m_pBuilder;
            internal uint m_Handle;
            internal List<uint> m_MappedSignals = new List<uint>();
            internal List<uint> m_TxNodes = new List<uint>();
            internal List<uint> m_RxNodes = new List<uint>();
        }

        private FIBEXDocument m_Document;
        private VBusinessObjectFactory* m_pFactory;
        /// <summary>
        /// Handle of the cluster record, copied into each new signal's DBNetwork; it is 0 until
        /// SetCluster is called.
        /// </summary>
        private uint m_ClusterHandle;
        /// <summary>
        /// Cache keyed by the ID attribute. An element without ID uses the empty string as its key,
        /// so all such elements share one entry.
        /// </summary>
        private Dictionary<string, SignalInfo> m_SignalsByID = new Dictionary<string, SignalInfo>();
        /// <summary>
        /// Signals in order of creation; WriteLists follows this order.
        /// </summary>
        private List<SignalInfo> m_Signals = new List<SignalInfo>();
        /// <summary>
        /// All mapped signals of the cluster, in the order AddMappedSignal received them.
        /// </summary>
        private List<uint> m_MappedSignals = new List<uint>();

        public SignalReader(FIBEXDocument document, VBusinessObjectFactory* factory)
        {
            m_Document = document;
            m_pFactory = factory;
        }

        public void SetCluster(RecordBuilder* cluster)
        {
            m_ClusterHandle = Module1.GetRecordHandle(cluster);
        }

        // The signal of a fx:SIGNAL element, its record written on first use.
        public SignalInfo GetSignal(XPathNavigator element)
        {
            // A second call with the same ID returns the cached info without reading the element
            // again.
            string id = element.GetAttribute("ID", "");
            SignalInfo info;
            if (m_SignalsByID.TryGetValue(id, out info))
                return info;
            info = new SignalInfo();
            // The signal type is read first; its handle is 0 when the signal has no SIGNAL-TYPE.
            uint signalTypeHandle = ReadSignalType(element);
            info.m_pBuilder = FIBEXReader.CreateRecord(m_pFactory, (uint)sizeof(Signal), 0);
            info.m_Handle = Module1.GetRecordHandle(info.m_pBuilder);
            Signal* signal = (Signal*)Module1.GetRecord(info.m_pBuilder);
            signal->Name = FIBEXReader.CreateString(m_pFactory, m_Document, FIBEXDocument.ShortName(element));
            string text = null;
            // The long name and the comment are written only when the document reports them
            // present.
            if (m_Document.ReadLongName(element, ref text))
                signal->LongName = FIBEXReader.CreateString(m_pFactory, m_Document, text);
            text = null;
            if (m_Document.ReadDescription(element, ref text))
                signal->Comment = FIBEXReader.CreateString(m_pFactory, m_Document, text);
            signal->DBNetwork.handle = m_ClusterHandle;
            signal->IsXMLSignal = 1;
            signal->FIBEXSignalType.handle = signalTypeHandle;
            // Factor starts at 1.0, so a coding without coefficients, or no coding at all, scales
            // by one.
            signal->Factor = 1.0;
            List<uint> textualEncodings = new List<uint>();
            List<uint> linearEncodings = new List<uint>();
            // A missing CODING-REF gives null; ReadCoding then writes nothing, leaving the bit
            // count and limits as created.
            ReadCoding(m_Document.ResolveChild(element, "CODING-REF", "CODING"), signal, textualEncodings, linearEncodings);
            long value = 0;
            // DEFAULT-VALUE is parsed as a double and truncated toward zero, so 12.7 gives 12; it
            // sets flag 1.
            if (ReadLong(element, "DEFAULT-VALUE", ref value))
            {
                signal->DefaultValue = value;
                signal->OptionalValueFlags |= 1;
            }
            FIBEXReader.AddToList(info.m_pBuilder, (int)&((Signal*)0)->TextualEncodings, textualEncodings);
            FIBEXReader.AddToList(info.m_pBuilder, (int)&((Signal*)0)->LinearEncodings, linearEncodings);
            // The signal is cached only once its record is complete.
            m_SignalsByID[id] = info;
            m_Signals.Add(info);
            return info;
        }

        // The coding into the signal's record; the handles of the encoding records it makes into the two lists.
        private void ReadCoding(XPathNavigator coding, Signal* signal, List<uint> textualEncodings, List<uint> linearEncodings)
        {
            if (coding == null)
                return;
            XPathNavigator codedType = FIBEXDocument.Child(coding, "CODED-TYPE");
            int bitLength = 0;
            // Bitcount comes from BIT-LENGTH; the same length sets the coded value ranges below.
            m_Document.ReadInt(codedType, "BIT-LENGTH", ref bitLength);
            signal->Bitcount = (uint)bitLength;
            if (codedType != null)
            {
                // BASE-DATA-TYPE is looked up first in the namespace bound to the ho prefix at
                // this node, then without a namespace.
                string baseType = codedType.GetAttribute("BASE-DATA-TYPE", codedType.LookupNamespace("ho") ?? "");
                if (baseType.Length == 0)
                    baseType = codedType.GetAttribute("BASE-DATA-TYPE", "");
                string encoding = codedType.GetAttribute("ENCODING", "");
                // Signed when the base type starts with A_INT or ENCODING is SIGNED or 2C; for
                // example, A_UINT8 with ENCODING 2C is signed.
                signal->IsSigned = baseType.StartsWith("A_INT", StringComparison.Ordinal) || encoding == "SIGNED" || encoding == "2C" ? (byte)1 : (byte)0;
                // Only the two float base types change ValueType; other types keep the record's
                // value.
                if (baseType == "A_FLOAT32")
                    signal->ValueType = SignalValueType.kSigvalFloat;
                else if (baseType == "A_FLOAT64")
                    signal->ValueType = SignalValueType.kSigvalDouble;
            }
            ReadCoefficients(coding, ref signal->Factor, ref signal->Offset);
            // The physical range: the constraints, else the one of the coded values.
            bool isSigned = signal->IsSigned != 0;
            double min = 0, max = 0;
            // The coded range from GetPhysicalRangeDouble is mapped through factor and offset, and
            // a negative factor swaps the ends. For example, range 0..255 with factor -0.5 and
            // offset 10 gives Min -117.5 and Max 10. With bit length 0 both limits equal the
            // offset.
            if (bitLength > 0)
                Module1.GetPhysicalRangeDouble(isSigned, bitLength, ref min, ref max);
            signal->Min = (signal->Factor < 0 ? max : min) * signal->Factor + signal->Offset;
            signal->Max = (signal->Factor < 0 ? min : max) * signal->Factor + signal->Offset;
            // The first SCALE-CONSTR of the first PHYS-CONSTRS overrides whichever limit it gives.
            XPathNavigator physConstraint = FIBEXDocument.Descendant(FIBEXDocument.Descendant(coding, "PHYS-CONSTRS"), "SCALE-CONSTR");
            if (physConstraint != null)
            {
                m_Document.ReadDouble(physConstraint, "LOWER-LIMIT", ref signal->Min);
                m_Document.ReadDouble(physConstraint, "UPPER-LIMIT", ref signal->Max);
            }
            // Only NOT-VALID internal constraints count: the lower limit sets flag 4 and the upper
            // limit flag 2. A later constraint overwrites an earlier one's values.
            foreach (XPathNavigator constraint in FIBEXDocument.Descendants(FIBEXDocument.Descendant(coding, "INTERNAL-CONSTRS"), "SCALE-CONSTR"))
            {
                if (constraint.GetAttribute("VALIDITY", "") != "NOT-VALID")
                    continue;
                if (ReadLong(constraint, "LOWER-LIMIT", ref signal->NotValidValueLowerLimit))
                    signal->OptionalValueFlags |= 4;
                if (ReadLong(constraint, "UPPER-LIMIT", ref signal->NotValidValueUpperLimit))
                    signal->OptionalValueFlags |= 2;
            }
            // The unit of the first COMPU-METHOD is read before the scales so that each linear
            // encoding can copy it.
            XPathNavigator unit = m_Document.ResolveChild(FIBEXDocument.Descendant(coding, "COMPU-METHOD"), "UNIT-REF", "UNIT");
            if (unit != null)
                signal->Unit = FIBEXReader.CreateString(m_pFactory, m_Document, FIBEXDocument.ChildText(unit, "DISPLAY-NAME"));
            // The scales of the compu methods, over the coded values where a limit is missing (a text's upper one: its lower one).
            foreach (XPathNavigator method in FIBEXDocument.Descendants(coding, "COMPU-METHOD"))
            {
                string category = FIBEXDocument.ChildText(method, "CATEGORY");
                foreach (XPathNavigator scale in FIBEXDocument.Descendants(method, "COMPU-SCALE"))
                {
                    long lower = 0, upper = 0;
                    // Each scale starts from the full coded range; LOWER-LIMIT, when given,
                    // replaces the lower end.
                    Module1.GetPhysicalRangeLong(isSigned, bitLength, ref lower, ref upper);
                    ReadLong(scale, "LOWER-LIMIT", ref lower);
                    if (category == "TEXTTABLE")
                    {
                        // A text scale without UPPER-LIMIT covers one value, so LOWER-LIMIT 3
                        // alone gives 3..3.
                        upper = lower;
                        ReadLong(scale, "UPPER-LIMIT", ref upper);
                        RecordBuilder* builder = FIBEXReader.CreateRecord(m_pFactory, (uint)sizeof(TextualEncoding), 11);
                        TextualEncoding* text = (TextualEncoding*)Module1.GetRecord(builder);
                        text->LowerBound = lower;
                        text->UpperBound = upper;
                        text->Text = FIBEXReader.CreateString(m_pFactory, m_Document, FIBEXDocument.ChildText(FIBEXDocument.Child(scale, "COMPU-CONST"), "VT"));
                        textualEncodings.Add(Module1.GetRecordHandle(builder));
                    }
                    else if (category == "LINEAR")
                    {
                        // A linear scale without UPPER-LIMIT keeps the coded range's upper end.
                        // Scales of other categories produce no record.
                        ReadLong(scale, "UPPER-LIMIT", ref upper);
                        RecordBuilder* builder = FIBEXReader.CreateRecord(m_pFactory, (uint)sizeof(LinearEncoding), 10);
                        LinearEncoding* linear = (LinearEncoding*)Module1.GetRecord(builder);
                        linear->LowerBound = lower;
                        linear->UpperBound = upper;
                        // Factor is set to 1.0 first, so a scale without its own coefficients
                        // scales by one.
                        linear->Factor = 1.0;
                        ReadCoefficients(scale, ref linear->Factor, ref linear->Offset);
                        linear->Unit = signal->Unit;
                        linearEncodings.Add(Module1.GetRecordHandle(builder));
                    }
                }
            }
        }

        // Factor and offset of the first ho:COMPU-RATIONAL-COEFFS below the node: numerator (offset, factor) / denominator.
        private void ReadCoefficients(XPathNavigator node, ref double factor, ref double offset)
        {
            // Without a numerator nothing is changed, not even by the denominator.
            XPathNavigator numerator = FIBEXDocument.Descendant(node, "COMPU-NUMERATOR");
            if (numerator == null)
                return;
            // The first V is the offset and the second the factor, both divided by the
            // denominator's first V; for example, V 10 and V 2 over 4 give offset 2.5 and factor
            // 0.5. A missing second V keeps the factor passed in, which is still divided, so 1.0
            // over 4 gives 0.25.
            List<XPathNavigator> values = FIBEXDocument.Children(numerator, "V");
            double divisor = 1.0;
            XPathNavigator denominator = FIBEXDocument.Descendant(node, "COMPU-DENOMINATOR");
            if (denominator != null)
                ParseDouble(FIBEXDocument.Child(denominator, "V"), ref divisor);
            if (values.Count > 0)
                ParseDouble(values[0], ref offset);
            if (values.Count > 1)
                ParseDouble(values[1], ref factor);
            offset /= divisor;
            factor /= divisor;
        }

        private void ParseDouble(XPathNavigator node, ref double value)
        {
            double parsed;
            if (node == null)
                return;
            // Uses the invariant culture with the float style, so sign, decimal point and exponent
            // are accepted. On failure an error is added at the node and value is kept.
            if (double.TryParse(node.Value.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out parsed))
                value = parsed;
            else
                m_Document.AddError(node, string.Format("{0}: '{1}' is no number.", node.LocalName, node.Value.Trim()));
        }

        /// <summary>
        /// Reads a direct child as a double and truncates it, so 1e3 gives 1000 and -2.9 gives -2.
        /// Returns false when the child is missing or is not a number; the latter also adds an
        /// error.
        /// </summary>
        private bool ReadLong(XPathNavigator node, string localName, ref long value)
        {
            XPathNavigator child = FIBEXDocument.Child(node, localName);
            if (child == null)
                return false;
            double parsed;
            if (!double.TryParse(child.Value.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out parsed))
            {
                m_Document.AddError(child, string.Format("{0}: '{1}' is no number.", localName, child.Value.Trim()));
                return false;
            }
            value = (long)parsed;
            return true;
        }

        // The FIBEX+ signal type of a signal (0: none).
        private uint ReadSignalType(XPathNavigator element)
        {
            // The SIGNAL-TYPE may sit anywhere below the signal's own MANUFACTURER-EXTENSION
            // child, but its ATTRIBUTEs must be direct children.
            XPathNavigator signalType = FIBEXDocument.Descendant(FIBEXDocument.Child(element, "MANUFACTURER-EXTENSION"), "SIGNAL-TYPE");
            if (signalType == null)
                return 0;
            List<uint> attributes = new List<uint>();
            foreach (XPathNavigator attribute in FIBEXDocument.Children(signalType, "ATTRIBUTE"))
            {
                RecordBuilder* attributeBuilder = FIBEXReader.CreateRecord(m_pFactory, (uint)sizeof(FIBEXSignalTypeAttribute), 69);
                FIBEXSignalTypeAttribute* record = (FIBEXSignalTypeAttribute*)Module1.GetRecord(attributeBuilder);
                record->Name = FIBEXReader.CreateString(m_pFactory, m_Document, NodeReader.GetText(attribute, "NAME"));
                // A non-empty VALUE attribute is the value; otherwise the element's trimmed text
                // is used.
                string value = attribute.GetAttribute("VALUE", "");
                record->Value = FIBEXReader.CreateString(m_pFactory, m_Document, value.Length != 0 ? value : attribute.Value.Trim());
                attributes.Add(Module1.GetRecordHandle(attributeBuilder));
            }
            // The type record is made after its attribute records so that their handles can be
            // listed.
            RecordBuilder* builder = FIBEXReader.CreateRecord(m_pFactory, (uint)sizeof(FIBEXSignalType), 68);
            FIBEXSignalType* type = (FIBEXSignalType*)Module1.GetRecord(builder);
            type->Method = FIBEXReader.CreateString(m_pFactory, m_Document, NodeReader.GetText(signalType, "METHOD"));
            type->Type = FIBEXReader.CreateString(m_pFactory, m_Document, NodeReader.GetText(signalType, "TYPE"));
            FIBEXReader.AddToList(builder, (int)&((FIBEXSignalType*)0)->Attributes, attributes);
            return Module1.GetRecordHandle(builder);
        }

        // A mapped signal of the cluster (for its list).
        public void AddMappedSignal(SignalInfo signal, uint mappedSignalHandle)
        {
            // The same handle goes both to the signal's list and to the cluster's list.
            signal.m_MappedSignals.Add(mappedSignalHandle);
            m_MappedSignals.Add(mappedSignalHandle);
        }

        public static void AddNode(List<uint> nodes, uint node)
        {
            // A linear search keeps the order of first addition and drops duplicates.
            if (!nodes.Contains(node))
                nodes.Add(node);
        }

        // The lists of the signals, then the cluster's signals and mapped signals.
        public void WriteLists(RecordBuilder* cluster)
        {
            // Call once after every mapping has been added. Each signal's three lists are attached
            // first; then the cluster gets all signal handles in creation order, followed by the
            // mapped signals.
            foreach (SignalInfo signal in m_Signals)
            {
                FIBEXReader.AddToList(signal.m_pBuilder, (int)&((Signal*)0)->MappedSignals, signal.m_MappedSignals);
                FIBEXReader.AddToList(signal.m_pBuilder, (int)&((Signal*)0)->TxNodes, signal.m_TxNodes);
                FIBEXReader.AddToList(signal.m_pBuilder, (int)&((Signal*)0)->RxNodes, signal.m_RxNodes);
            }
            List<uint> signals = new List<uint>();
            foreach (SignalInfo signal in m_Signals)
                signals.Add(signal.m_Handle);
            FIBEXReader.AddToList(cluster, (int)&((FlexRayCluster*)0)->Signals, signals);
            FIBEXReader.AddToList(cluster, (int)&((FlexRayCluster*)0)->MappedSignals, m_MappedSignals);
        }
    }
}
