using System;
using Vector.COMdbLib;

namespace ShowDatabase
{
    // Opens the database file given on the command line and prints its network, frames and signals.
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: ShowDatabase <database file>");
                return 2;
            }
            IDBManager manager = COMdbLibModule.CreateDBManager();
            try
            {
                IDatabase database = null;
                OpenDatabaseResult result = manager.OpenDatabase(args[0], ref database);
                Console.WriteLine("open: " + result);
                if (database == null)
                    return 1;
                string errors = database.GetFormattedErrorString(0);
                if (!string.IsNullOrEmpty(errors))
                    Console.WriteLine(errors);
                IDBNetwork network = database.DBNetwork;
                Console.WriteLine("network " + network.Name + " (" + database.FileType + ")");
                foreach (INode node in network.Nodes)
                    Console.WriteLine("  node " + node.Name);
                foreach (IFrameOrPDU frame in network.FrameOrPDUs)
                {
                    // CAN: bit 31 of the ID marks an extended id.
                    string id = frame is ICANFrame && (frame.ID & 0x80000000u) != 0 ? string.Format("0x{0:X}x", frame.ID & 0x7FFFFFFFu) : string.Format("0x{0:X}", frame.ID);
                    string senders = string.Join(",", System.Linq.Enumerable.Select(frame.TxNodes, node => node.Name));
                    Console.WriteLine(string.Format("  frame {0} id={1} bytes={2} sent by {3}", frame.Name, id, frame.Bytecount, senders));
                    foreach (IMappedSignal mapped in frame.MappedSignals)
                    {
                        ISignal signal = mapped.Signal;
                        Console.WriteLine(string.Format("    signal {0} start={1} length={2} {3} {4}", signal.Name, mapped.Startbit,
                            signal.Bitcount, mapped.IsMotorola ? "Motorola" : "Intel", signal.IsSigned ? "signed" : "unsigned"));
                    }
                }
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
