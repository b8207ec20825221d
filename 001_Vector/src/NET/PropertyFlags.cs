using System;

namespace NET
{
    /// <summary>
    /// Bits of the optional property flag word of the LIN records
    /// (m_optionalPropertiesFlags): a set bit means the property is given in the database.
    /// </summary>
    [Flags]
    internal enum PropertyFlags
    {
        // LINMasterNode
        rfmkJ2602HeaderLength = 0x0001,
        rfmkJ2602ResponseTolerance = 0x0002,

        // AssignNADSlot
        rfstOldNAD = 0x0004,
        rfstNewNAD = 0x0008,
        rfstSupplierID = 0x0010,
        rfstFunctionID = 0x0020,

        // ConfigurableFrame
        rfstMessageID = 0x0040
    }

    /// <summary>
    /// Bits of the second optional property flag word of the LIN records
    /// (m_optionalPropertiesFlags2): a set bit means the property has a default value.
    /// </summary>
    [Flags]
    internal enum PropertyFlags2
    {
        // LINMasterNode
        rfmk2J2602HeaderLengthDefault = 0x0001,
        rfmk2J2602ResponseToleranceDefault = 0x0002
    }
}
