/*
 * Builds a stand-alone value conversion and a runtime value from the same signal parameters, then
 * prints each result code. The runtime value writes into and reads from a buffer it sizes itself,
 * and two out-of-bounds cases follow. The manager is deleted last.
 */
using System;
using Vector.COMdbLib;

namespace SignalValues
{
    // Converts the values of a 12-bit unsigned signal (factor 0.5, offset -20, range -20 .. 2000) and writes and reads
    // it in a data field as Motorola signal with start bit 7.
    internal static class Program
    {
        private static void Main()
        {
            IDBManager manager = COMdbLibModule.CreateDBManager();
            // Taking phys = raw * 0.5 - 20, phys 1000 gives raw (1000 + 20) / 0.5 = 2040, which
            // fits in 12 bits.
            ISignalValueConversion conversion = manager.CreateSignalValueConversion(12, SignalValueType.kSigvalInteger, false, -20.0, 2000.0, 0.5, -20.0);
            long raw = 0;
            double phys = 0.0;
            SigvalueResult result = conversion.Phys2RawInt64(1000.0, ref raw);
            Console.WriteLine("conversion: phys 1000 -> raw " + raw + " (" + result + ")");
            result = conversion.Raw2PhysInt64(raw, ref phys);
            Console.WriteLine("conversion: raw " + raw + " -> phys " + phys + " (" + result + ")");

            ISignalRuntimeValue value = manager.CreateSignalRuntimeValue(12, SignalValueType.kSigvalInteger, false, -20.0, 2000.0, 0.5, -20.0, 7, true);
            // Sizing from the runtime value leaves room for 12 bits at start bit 7.
            byte[] data = new byte[value.RequiredDataFieldSize];
            result = value.SetPhysValue(data, 1000.0);
            Console.WriteLine("runtime value: set phys 1000 -> data " + BitConverter.ToString(data) + " (" + result + ")");
            result = value.GetRawPhysValuesInt64(data, ref raw, ref phys);
            Console.WriteLine("runtime value: data -> raw " + raw + ", phys " + phys + " (" + result + ")");
            // 3000 lies above the 2000 maximum, so the result shows how that is reported.
            result = value.SetPhysValue(data, 3000.0);
            Console.WriteLine("runtime value: set phys 3000 -> " + result + ", data " + BitConverter.ToString(data));
            // One byte is shorter than RequiredDataFieldSize.
            result = value.GetPhysValue(new byte[1], ref phys);
            Console.WriteLine("runtime value: read from 1 byte -> " + result);
            manager.Delete();
        }
    }
}
