/*
 * Walks a database through the COMdbLib object model and prints it. Main opens the file through a
 * network info set, then prints either a FlexRay cluster via ShowFlexRay or the generic network:
 * nodes, environment variables, value tables, signal groups, and frames with their mapped signals.
 * For a LIN bus it then adds the master, slaves, frames, schedule tables and encodings. Describe
 * and Texts build the comment, attribute and value-text suffixes that many lines end with. The
 * manager is deleted in a finally on every path.
 */
using System;
using System.Linq;
using Vector.COMdbLib;

namespace ShowDatabase
{
    // Opens the database file given on the command line and prints its network, frames and signals.
    internal static class Program
    {
        // The comment and the attributes (name=value, enums as text) of an object.
        private static string Describe(string comment, IAttributeAccess attributes)
        {
            // An empty comment adds nothing; otherwise the comment is quoted after a space.
            string text = comment.Length != 0 ? " \"" + comment + "\"" : "";
            foreach (IAttributeDefinition definition in attributes.AttributeDefinitionsOfObject)
            {
                string value = null;
                double number = 0.0;
                // The string value is tried first, then the number value; if both fail the value
                // prints as ?. For example, a numeric attribute holding 5 prints as " Name=5".
                if (attributes.GetStringValue(definition.Name, ref value) != AttributeResult.AttributeOK)
                    value = attributes.GetNumberValue(definition.Name, ref number) == AttributeResult.AttributeOK ? number.ToString() : "?";
                text += " " + definition.Name + "=" + value;
            }
            return text;
        }

        // The textual encodings (value descriptions) of a signal, env var or value table.
        private static string Texts(ITextualEncodingAccess encodings)
        {
            // Each entry prints only its lower bound, so an encoding for 2..5 with text "High"
            // prints as " 2=High".
            return string.Concat(encodings.TextualEncodings.GetTextualEncodingsSortedByIndex(true).Select(encoding => " " + encoding.LowerBound + "=" + encoding.Text));
        }

        // A FlexRay cluster: nodes with controller and what they send, frames with slot, PDUs and timings, signals, XCP.
        private static void ShowFlexRay(IDatabase database, IFlexRayCluster cluster)
        {
            // Shared by frames and PDUs: the counts of the three timing kinds, plus the XCP PID
            // type only when an XCP frame extension exists.
            Func<IFlexRayFrameOrPDU, string> timings = f => string.Format("cyclic {0}, event {1}, request {2}", f.CyclicTimings.Count, f.EventControlledTimings.Count, f.RequestControlledTimings.Count)
                + (f.XCPFrameExtension != null ? ", XCP " + f.XCPFrameExtension.FrameTypeExtension.DAQConfiguration.PIDType : "");
            Console.WriteLine(string.Format("network {0} (FIBEX {1}) {2} {3} bit/s channels {4}", cluster.Name, database.FIBEXVersion.VersionString, cluster.Protocol, cluster.Speed, cluster.ChannelMask));
            foreach (IFlexRayNode node in cluster.FlexRayNodes)
                Console.WriteLine(string.Format("  node {0} controller {1} sends {2} receives {3}{4}", node.Name, node.FlexRayController.Name, string.Join(",", node.TxFrameOrPDUs.Select(f => f.Name)),
                    string.Join(",", node.RxFrameOrPDUs.Select(f => f.Name)), node.XCPECUExtension != null ? " XCP " + string.Join(",", node.XCPECUExtension.LoggingConfigurations.Select(c => c.ID)) : ""));
            foreach (IFlexRayFrame frame in cluster.FlexRayFrames)
            {
                Console.WriteLine(string.Format("  frame {0} slot {1} cycle {2}/{3} {4} bytes={5} {6}", frame.Name, frame.SlotID, frame.BaseCycle, frame.CycleRepetition, frame.ChannelMask, frame.Bytecount, timings(frame)));
                foreach (IMappedFlexRayPDU mapped in frame.MappedFlexRayPDUs)
                {
                    int updateBit = 0;
                    // The ref value is printed only when the result reports PropertyOK; otherwise
                    // - is printed.
                    Console.WriteLine(string.Format("    pdu {0} start={1} update bit {2}", mapped.FlexRayPDU.Name, mapped.Startbit, mapped.GetUpdateBitPosition(ref updateBit).PropertyOK ? updateBit.ToString() : "-"));
                }
            }
            foreach (IFlexRayPDU pdu in cluster.FlexRayPDUs)
            {
                Console.WriteLine(string.Format("  pdu {0} bytes={1} {2}", pdu.Name, pdu.Bytecount, timings(pdu)));
                // Signals are listed under the PDU that maps them, with the start bit from the
                // mapping and the length from the signal.
                foreach (IMappedSignal mapped in pdu.MappedSignals)
                    Console.WriteLine(string.Format("    signal {0} start={1} length={2} factor={3}{4}", mapped.Signal.Name, mapped.Startbit, mapped.Signal.Bitcount, mapped.Signal.GetHeuristicalFactor(), Texts(mapped.Signal.TextualEncodingAccess)));
            }
        }

        private static int Main(string[] args)
        {
            // Exit code 2 means wrong usage, 1 an open or network problem, and 0 a clean open.
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: ShowDatabase <database file>");
                return 2;
            }
            // The finally at the end deletes this manager on every return below and when an
            // exception escapes.
            IDBManager manager = COMdbLibModule.CreateDBManager();
            try
            {
                // Through a network info: FlexRay update bit positions are calculated (FIBEX).
                INetworkInfoSet networkInfos = manager.CreateEmptyNetworkInfoSet();
                INetworkInfo networkInfo = networkInfos.CreateAndAddNetworkInfo();
                networkInfo.DatabaseFile = args[0];
                networkInfo.CalculateUpdateBit = UpdateBitPositionCalculationConfiguration.CalculateUpdateBitPositionForFIBEX;
                // Opens every network info of the set in one call; each info then carries its own
                // Database and OpenResult.
                manager.OpenDatabasesByNetworkInfos(networkInfos);
                IDatabase database = networkInfo.Database;
                OpenDatabaseResult result = networkInfo.OpenResult;
                Console.WriteLine("open: " + result);
                // With no database, the open result printed above is the only output.
                if (database == null)
                    return 1;
                // The formatted error string is printed only when it is not empty.
                string errors = database.GetFormattedErrorString(0);
                if (!string.IsNullOrEmpty(errors))
                    Console.WriteLine(errors);
                IDBNetwork network = database.DBNetwork;
                if (network == null)
                    return 1;
                // FlexRay clusters get their own printout and return here; the generic listing
                // below is for all other networks.
                if (network is IFlexRayCluster)
                {
                    ShowFlexRay(database, (IFlexRayCluster)network);
                    manager.CloseDatabase(database);
                    // Any result other than OpenSuccess yields 1, even when everything was
                    // printed.
                    return result == OpenDatabaseResult.OpenSuccess ? 0 : 1;
                }
                Console.WriteLine("network " + network.Name + " (" + database.FileType + ")" + Describe(network.Comment, network.Attributes));
                foreach (INode node in network.Nodes)
                    Console.WriteLine("  node " + node.Name + Describe(node.Comment, node.Attributes));
                // For each node entry the empty comment makes Describe print only that entry's
                // attributes.
                foreach (IEnvVar envVar in database.EnvVars)
                    Console.WriteLine("  env var " + envVar.Name + " " + envVar.DataType + Texts(envVar.TextualEncodingAccess) + Describe(envVar.Comment, envVar.Attributes)
                        + string.Concat(envVar.EnvVarNodes.Select(access => ", node " + access.Node.Name + Describe("", access.Attributes))));
                foreach (IGlobalValueTable table in database.GlobalValueTables)
                    Console.WriteLine("  value table " + table.Name + Texts(table.TextualEncodingAccess));
                foreach (ISignalGroup group in network.SignalGroups)
                    Console.WriteLine("  signal group " + group.Name + ": " + string.Join(" ", group.MappedGroupSignals.Select(s => s.Signal.Name)));
                // Example of the ID rule: a CAN frame with ID 0x80000123 prints as 0x123x and one
                // with ID 0x123 as 0x123; other frame types print the ID unmasked.
                foreach (IFrameOrPDU frame in network.FrameOrPDUs)
                {
                    // CAN: bit 31 of the ID marks an extended id.
                    string id = frame is ICANFrame && (frame.ID & 0x80000000u) != 0 ? string.Format("0x{0:X}x", frame.ID & 0x7FFFFFFFu) : string.Format("0x{0:X}", frame.ID);
                    // Empty when the frame has no sending node.
                    string senders = string.Join(",", System.Linq.Enumerable.Select(frame.TxNodes, node => node.Name));
                    Console.WriteLine(string.Format("  frame {0} id={1} bytes={2} sent by {3}", frame.Name, id, frame.Bytecount, senders) + Describe(frame.Comment, frame.Attributes));
                    foreach (IMappedSignal mapped in frame.MappedSignals)
                    {
                        ISignal signal = mapped.Signal;
                        // Multiplexed signals name their multiplexor and its value ranges; ranges
                        // 1..1 and 4..6 print as "if Mux in 1-1,4-6".
                        Console.WriteLine(string.Format("    signal {0} start={1} length={2} {3} {4}", signal.Name, mapped.Startbit,
                            signal.Bitcount, mapped.IsMotorola ? "Motorola" : "Intel", signal.IsSigned ? "signed" : "unsigned") + (mapped.IsMultiplexor ? " multiplexor" : "")
                            + (mapped.IsMultiplexed ? " if " + mapped.Multiplexor.Signal.Name + " in " + string.Join(",", mapped.MultiplexorValueRanges.Select(r => r.LowerBound + "-" + r.UpperBound)) : "")
                            + Texts(signal.TextualEncodingAccess) + Describe(signal.Comment, signal.Attributes));
                    }
                }
                // Only a LIN network gets this extra section, after the generic listing.
                ILINBus lin = network as ILINBus;
                if (lin != null)
                {
                    // With ?. the master name, time base and jitter print as empty text when the
                    // bus has no master node.
                    Console.WriteLine(string.Format("LIN {0} (language {1}) {2} bit/s, master {3} time base {4} ms jitter {5} ms", lin.ProtocolVersion,
                        database.LINLanguageVersion, lin.BaudRate, lin.LINMasterNode?.Name, lin.LINMasterNode?.Timebase, lin.LINMasterNode?.Jitter));
                    // Shared by all slaves' GetSupplierID calls; printed in hex unless the result
                    // reports PropertyNotAvailable.
                    uint value = 0;
                    foreach (ILINSlaveNode slave in lin.LINSlaveNodes)
                        Console.WriteLine(string.Format("  slave {0} LIN {1} NAD 0x{2:X} configurable frames {3}", slave.Name, slave.ProtocolVersion,
                            slave.ConfiguredNAD, string.Join(",", slave.ConfigurableFrames.Select(frame => frame.LINFrame.Name)))
                            + " bitrates " + string.Join(",", slave.NCFSpecialNodeValues.Bitrates.Select(b => b.Min + "-" + b.Max)) + " NADs " + string.Join(",", slave.NCFSpecialNodeValues.NADs.Select(n => n.Min + "-" + n.Max))
                            + " SIDs " + string.Join(",", slave.NCFSpecialNodeValues.SIDs.Select(s => s.SID.ToString("X"))) + " supplier " + (slave.GetSupplierID(ref value).PropertyNotAvailable ? "-" : value.ToString("X")));
                    foreach (ILINFrame frame in lin.LINFrames)
                        Console.WriteLine("  " + frame.FrameType + " " + frame.Name + " " + frame.CSModel);
                    // Each slot goes on its own line: type, delay, frame name (empty without a
                    // frame) and the data bytes as hyphen-separated hex, e.g. [01-FF].
                    foreach (ILINScheduleTable table in lin.LINScheduleTables)
                        Console.WriteLine("  schedule table " + table.Name + " cycle " + table.CycleTime + " ms" + string.Concat(table.Slots.Select(slot => "\n    " + slot.SlotType
                            + " " + slot.SlotDelay + " ms " + (slot.LINFrame != null ? slot.LINFrame.Name : "") + " [" + BitConverter.ToString(slot.GetDataBytes()) + "]")));
                    // Textual entries print as lower=text and linear ranges as lower..upper:
                    // *factor+offset unit, e.g. " 0..255: *0.5+-10 km/h" for offset -10.
                    foreach (ILDFEncodingType encoding in lin.LDFEncodingTypes)
                        Console.WriteLine("  encoding " + encoding.Name + string.Concat(encoding.TextualEncodings.Select(text => " " + text.LowerBound + "=" + text.Text))
                            + string.Concat(encoding.LinearEncodings.Select(phys => string.Format(" {0}..{1}: *{2}+{3} {4}", phys.LowerBound, phys.UpperBound, phys.Factor, phys.Offset, phys.Unit))));
                }
                // The database is closed before the finally deletes the manager.
                manager.CloseDatabase(database);
                return result == OpenDatabaseResult.OpenSuccess ? 0 : 1;
            }
            finally
            {
                manager.Delete();
            }
        }
    }
}
