/*
 * Builds, once when the class is initialized, the byte block that XslCompiledTransform reads to
 * set up the compiled stylesheet: text output settings, the name table, prefix mapping lists, the
 * type table and the names of the globals. Each entry is identified by its position. The other
 * methods refer to names by index (41 CAN-CLUSTER, 5 SHORT-NAME, 1 the AUTOSAR namespace) and to
 * globals by their slot in globalNames, so entries can't be reordered or removed without changing
 * those indices. WriteStaticData and WriteStringQ must emit the fields in exactly the order the
 * reader consumes them.
 */
using System.IO;
using System.Text;

public static partial class SystemTemplate2DBC {

    // Names (IsQNameEqual, GetAtomizedName): the indices are the ones the templates use; "" where no template uses one.
    private static readonly string[] names = {
        /*   0 */ "", "http://autosar.org/3.0.2", "http://oem.example/autosar", "PHYSICAL-CHANNELS", "PHYSICAL-CHANNEL",
        /*   5 */ "SHORT-NAME", "" /* the attribute the keys dp-du index by: unknown */, "" /* no namespace */, "FRAME-REF", "IDENTIFIER",
        /*  10 */ "CAN-ADDRESSING-MODE", "FRAME-PORT-REFS", "FRAME-PORT-REF", "COMMUNICATION-DIRECTION", "ECU-INSTANCE",
        /*  15 */ "AR-PACKAGE", "ELEMENTS", "FRAME-LENGTH", "PDU-TO-FRAME-MAPPINGS", "PDU-TO-FRAME-MAPPING",
        /*  20 */ "PDU-REF", "START-POSITION", "NM-PDU", "SIGNAL-TO-PDU-MAPPINGS", "I-SIGNAL-TO-I-PDU-MAPPING",
        /*  25 */ "PACKING-BYTE-ORDER", "SIGNAL-REF", "UPDATE-INDICATION-BIT-POSITION", "SYSTEM-SIGNAL-REF", "LENGTH",
        /*  30 */ "DATA-TYPE-REF", "BOOLEAN-TYPE", "LOWER-LIMIT", "UPPER-LIMIT", "SW-DATA-DEF-PROPS",
        /*  35 */ "COMPU-METHOD-REF", "UNIT-REF", "DISPLAY-NAME", "COMPU-INTERNAL-TO-PHYS", "COMPU-SCALES",
        /*  40 */ "COMPU-SCALE", "CAN-CLUSTER", "COMPU-RATIONAL-COEFFS", "ID", "COMPU-NUMERATOR",
        /*  45 */ "COMPU-DENOMINATOR", "V", "COMPU-CONST", "VT", "DESC",
        /*  50 */ "L-2", "SIGNAL", "COMMENT", "START", "BYTE-ORDER",
        /*  55 */ "SIGN", "NM", "CODING", "VALUE-TABLE", "UNIT",
        /*  60 */ "", "", "", "", "", "", "", "", "", "", "", "", "",
        /*  73 */ "FRAME-TRIGGERINGSS", "MESSAGE",
        /*  75 */ "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "",
        /* 111 */ "DiagState", "DiagRequest", "DiagResponse",
        /* 114 */ "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "",
        /* 153 */ "SENDER", "RECEIVER"
    };

    /// <summary>
    /// Slot i is the global id passed to IsGlobalComputed and GetGlobalValue: slots 1-3 are the
    /// string params and 4-6 the debug globals.
    /// </summary>
    private static readonly string[] globalNames = {
        "CANoe_Cluster", "Version", "ClusterName", "CLUSTER",
        "{urn:schemas-microsoft-com:xslt-debug}init", "{urn:schemas-microsoft-com:xslt-debug}ns0", "{urn:schemas-microsoft-com:xslt-debug}ns1",
        "ClusterList", "ClusterPackage", "PhysicalChannel", "FrameTriggerings"
    };

    // The static data that XslCompiledTransform.Load(Type) reads from the field 'staticData' (XmlQueryStaticData, format version 0).
    private static byte[] staticData = WriteStaticData();

    /// <summary>
    /// BinaryWriter writes an int as four little-endian bytes and a string as a 7-bit encoded byte
    /// length followed by UTF-8 bytes without a BOM. The reader reads the fields back in sequence,
    /// so one missing or extra write shifts every field after it.
    /// </summary>
    private static byte[] WriteStaticData() {
        MemoryStream stream = new MemoryStream();
        BinaryWriter writer = new BinaryWriter(stream, new UTF8Encoding(false));
        writer.Write((byte)0);                                  // format version (7-bit encoded)
        // xsl:output method="text" encoding="utf-8"
        writer.Write(65001);                                    // code page
        writer.Write(false);                                    // omitXmlDeclaration
        writer.Write((sbyte)2);                                 // NewLineHandling.None
        WriteStringQ(writer, "\n");                             // newLineChars
        writer.Write((sbyte)-1);                                // indent unknown
        WriteStringQ(writer, "  ");                             // indentChars
        writer.Write(false);                                    // newLineOnAttributes
        writer.Write(false);                                    // closeOutput
        writer.Write((sbyte)1);                                 // ConformanceLevel.Fragment
        writer.Write(true);                                     // checkCharacters
        writer.Write((sbyte)2);                                 // XmlOutputMethod.Text
        writer.Write(0);                                        // cdata-section-elements
        writer.Write(false);                                    // mergeCDataSections
        WriteStringQ(writer, "text/plain");                     // media-type
        WriteStringQ(writer, null);                             // doctype-system
        WriteStringQ(writer, null);                             // doctype-public
        writer.Write((sbyte)0);                                 // standalone omitted
        writer.Write(true);                                     // autoXmlDeclaration
        writer.Write(true);                                     // isReadOnly
        writer.Write(0);                                        // whitespace rules
        // Blank entries still take a slot so the names after them keep their index, and the count
        // written first must equal the number of entries that follow.
        writer.Write(names.Length);
        foreach (string name in names) {
            writer.Write(name);
        }
        writer.Write(9);                                        // prefix mapping lists 0-8, each [("", "")]
        for (int i = 0; i < 9; i++) {
            // Each list is written as its length, 1, followed by one prefix and namespace pair.
            writer.Write(1);
            writer.Write("");
            writer.Write("");
        }
        writer.Write(0);                                        // name filters
        writer.Write(4);                                        // types: 0 item*, 1 xs:string, 2 xdt:anyAtomicType, 3 xs:double
        writer.Write(new byte[] { 2, 0, 0, 1, 0, 7 });
        writer.Write(new byte[] { 0, 12, 1 });
        writer.Write(new byte[] { 0, 10, 0 });
        writer.Write(new byte[] { 0, 16, 1 });
        writer.Write(0);                                        // collations
        // Written in slot order, which is how the accessors' indices find their names.
        writer.Write(globalNames.Length);
        foreach (string name in globalNames) {
            writer.Write(name);
        }
        writer.Write(0);                                        // early-bound types
        // Flush pushes anything the writer still buffers into the stream before ToArray copies the
        // stream's whole content.
        writer.Flush();
        return stream.ToArray();
    }

    /// <summary>
    /// Writes a presence flag, then the string only when it is non-null. Null becomes the single
    /// byte for false, and "\n" becomes true, a length byte of 1 and the newline byte.
    /// </summary>
    private static void WriteStringQ(BinaryWriter writer, string text) {
        writer.Write(text != null);
        if (text != null) {
            writer.Write(text);
        }
    }
}
