/*
 * Builds the eight payload bytes for each kind of LIN schedule table slot, with one static
 * FillDataBytes overload per slot interface. The overload is chosen at compile time from the
 * static type of the slot argument, so callers pass the slot typed as its specific interface.
 * Every overload writes indices 0 to 7, so dataField needs at least eight elements. For request
 * slots, byte 0 is a NAD and bytes 1 and 2 are fixed per overload. The diagnostic, sporadic and
 * event-triggered overloads write 0xFF everywhere.
 */
using System;

namespace NET
{
    class ScheduleTableSlotDataByteGenerator
    {
        //-------------------------------------
        /// <summary>
        /// FillDataBytes
        /// </summary>
        public static void FillDataBytes(Vector.COMdbLib.IDataDumpSlot slot, byte[] dataField)
        {
            // Byte 0 is zeroed first and then overwritten by the node's configured NAD below.
            dataField[0] = 0;
            Vector.COMdbLib.ILINSlaveNode node = slot.LINSlaveNode;
            // The cast keeps only the low eight bits of ConfiguredNAD.
            dataField[0] = (byte)node.ConfiguredNAD;
            dataField[1] = 0x06;
            dataField[2] = 0xB4;
            dataField[3] = 0xFF;
            dataField[4] = 0xFF;
            dataField[5] = 0xFF;
            dataField[6] = 0xFF;
            dataField[7] = 0xFF;
        }
       
        //-------------------------------------
        /// <summary>
        /// FillDataBytes
        /// </summary>
        public static void FillDataBytes(Vector.COMdbLib.IConditionalChangeNADSlot slot, byte[] dataField)
        {
            // Each value is narrowed to its low byte; Mask and Invert are stored without a cast.
            dataField[0] = (byte)(slot.NAD);
            dataField[1] = 0x06;
            dataField[2] = 0xB3;
            dataField[3] = (byte)(slot.ID);
            dataField[4] = (byte)(slot.ByteIndex);
            dataField[5] = slot.Mask;
            dataField[6] = slot.Invert;
            dataField[7] = (byte)(slot.NewNAD);
        }

        //-------------------------------------
        /// <summary>
        /// FillDataBytes
        /// </summary>
        public static void FillDataBytes(Vector.COMdbLib.ISaveConfigurationSlot slot, byte[] dataField)
        {
            dataField[0] = (byte)(slot.LINSlaveNode.ConfiguredNAD);
            dataField[1] = 0x01;
            dataField[2] = 0xB6;
            dataField[3] = 0xFF;
            dataField[4] = 0xFF;
            dataField[5] = 0xFF;
            dataField[6] = 0xFF;
            dataField[7] = 0xFF;
        }

        //-------------------------------------
        /// <summary>
        /// FillDataBytes
        /// </summary>
        public static void FillDataBytes(Vector.COMdbLib.IFreeFormatSlot slot, byte[] dataField)
        {
            // Free-format slots copy their eight stored bytes unchanged.
            dataField[0] = slot.Data0;
            dataField[1] = slot.Data1;
            dataField[2] = slot.Data2;
            dataField[3] = slot.Data3;
            dataField[4] = slot.Data4;
            dataField[5] = slot.Data5;
            dataField[6] = slot.Data6;
            dataField[7] = slot.Data7;
        }

        //-------------------------------------
        /// <summary>
        /// FillDataBytes
        /// </summary>
        public static void FillDataBytes(Vector.COMdbLib.IDiagnosticFrameSlot slot, byte[] dataField)
        {
            // diagnostic frames are filled with recessive values
            dataField[0] = 0xFF; 
            dataField[1] = 0xFF; 
            dataField[2] = 0xFF; 
            dataField[3] = 0xFF; 
            dataField[4] = 0xFF; 
            dataField[5] = 0xFF; 
            dataField[6] = 0xFF; 
            dataField[7] = 0xFF; 
        }

        //-------------------------------------
        /// <summary>
        /// FillDataBytes
        /// </summary>
        public static void FillDataBytes(Vector.COMdbLib.ISporadicFrameSlot slot, byte[] dataField)
        {
            // sporadic frames are filled with recessive values
            dataField[0] = 0xFF; 
            // Same all-0xFF fill as the diagnostic and event-triggered overloads; nothing is read
            // from the slot.
            dataField[1] = 0xFF; 
            dataField[2] = 0xFF; 
            dataField[3] = 0xFF; 
            dataField[4] = 0xFF; 
            dataField[5] = 0xFF; 
            dataField[6] = 0xFF; 
            dataField[7] = 0xFF; 
        }

        //-------------------------------------
        /// <summary>
        /// FillDataBytes
        /// </summary>
        public static void FillDataBytes(Vector.COMdbLib.IEventTriggeredFrameSlot slot, byte[] dataField)
        {
            // event triggered frames are filled with recessive values
            dataField[0] = 0xFF; 
            dataField[1] = 0xFF; 
            dataField[2] = 0xFF; 
            dataField[3] = 0xFF; 
            dataField[4] = 0xFF; 
            dataField[5] = 0xFF; 
            dataField[6] = 0xFF; 
            dataField[7] = 0xFF; 
        }

        //-------------------------------------
        /// <summary>
        /// FillDataBytes
        /// </summary>
        public static void FillDataBytes(Vector.COMdbLib.IAssignNADSlot slot, byte[] dataField)
        {
            Vector.COMdbLib.ILINSlaveNode node = slot.LINSlaveNode;

            // the request is addressed to the initial NAD of the node (configured NAD, if no initial NAD is given)
            UInt32 initialNAD = 0;
            // Byte 0 falls back in order: the slot's old NAD, then the node's initial NAD, then
            // its configured NAD. For example, a slot with no old NAD and a node with initial NAD
            // 0x10 and configured NAD 0x20 sends to 0x10.
            if (!slot.GetOldNAD(ref initialNAD).PropertyOK)
            {
                if (!node.GetInitialNAD(ref initialNAD).PropertyOK)
                {
                    initialNAD = node.ConfiguredNAD;
                }
            }

            // wildcards, if neither the slot nor the node give the product identification
            UInt32 supplierID = 0x7FFF;
            if (!slot.GetSupplierID(ref supplierID).PropertyOK)
            {
                // The node getter's result is ignored. The 0x7FFF wildcard survives only if that
                // getter leaves its argument unchanged when it has no value.
                node.GetSupplierID(ref supplierID);
            }

            UInt32 functionID = 0xFFFF;
            if (!slot.GetFunctionID(ref functionID).PropertyOK)
            {
                // Same fallback as for supplierID, starting from 0xFFFF.
                node.GetFunctionID(ref functionID);
            }

            // the node is assigned its configured NAD
            UInt32 newNAD = 0;
            if (!slot.GetNewNAD(ref newNAD).PropertyOK)
            {
                newNAD = node.ConfiguredNAD;
            }

            dataField[0] = (byte)(initialNAD);
            dataField[1] = 0x06;
            dataField[2] = 0xB0;
            // Supplier and function IDs go out low byte first. For example, supplierID 0x1234
            // gives byte 3 = 0x34 and byte 4 = 0x12, and the wildcard 0x7FFF gives 0xFF then 0x7F.
            dataField[3] = (byte)(supplierID & 0xFF);
            dataField[4] = (byte)((supplierID >> 8) & 0xFF);
            dataField[5] = (byte)(functionID & 0xFF);
            dataField[6] = (byte)((functionID >> 8) & 0xFF);
            dataField[7] = (byte)(newNAD);
        }

        //-------------------------------------
        /// <summary>
        /// FillDataBytes
        /// </summary>
        public static void FillDataBytes(Vector.COMdbLib.IAssignFrameIdSlot slot, byte[] dataField)
        {
            Vector.COMdbLib.ILINSlaveNode node = slot.LINSlaveNode;
            Vector.COMdbLib.ILINFrame frame = slot.FrameToAssign;

            UInt32 supplierID = 0x7FFF; // wildcard
            // Unlike the AssignNAD overload, this one reads no supplier ID from the slot; it uses
            // the node's value or the wildcard.
            node.GetSupplierID(ref supplierID);

            // message ID of the frame in the slave node
            UInt32 messageID = 0xFFFF;
            // If the node has no configurable frame for this frame, null comes back and messageID
            // keeps 0xFFFF, which is sent as 0xFF 0xFF.
            Vector.COMdbLib.IConfigurableFrame configurableFrame = Module1.FindConfigurableFrame(node, frame);
            if (null != configurableFrame)
            {
                configurableFrame.GetMessageID(ref messageID);
            }

            dataField[0] = (byte)(node.ConfiguredNAD);
            dataField[1] = 0x06;
            dataField[2] = 0xB1;
            dataField[3] = (byte)(supplierID & 0xFF);
            dataField[4] = (byte)((supplierID >> 8) & 0xFF);
            dataField[5] = (byte)(messageID & 0xFF);
            dataField[6] = (byte)((messageID >> 8) & 0xFF);
            // frame.ID is narrowed to a byte before ComputeIdWithParity turns it into the
            // protected ID.
            dataField[7] = Module1.ComputeIdWithParity((byte)frame.ID);
        }

        //-------------------------------------
        /// <summary>
        /// FillDataBytes
        /// </summary>
        public static void FillDataBytes(Vector.COMdbLib.IUnassignFrameIdSlot slot, byte[] dataField)
        {
            Vector.COMdbLib.ILINSlaveNode node = slot.LINSlaveNode;
            Vector.COMdbLib.ILINFrame frame = slot.FrameToUnassign;

            UInt32 supplierID = 0x7FFF; // wildcard
            node.GetSupplierID(ref supplierID);

            // message ID of the frame in the slave node
            UInt32 messageID = 0xFFFF;
            // The message ID lookup is the same as in the assign-frame-id overload; only byte 7
            // differs.
            Vector.COMdbLib.IConfigurableFrame configurableFrame = Module1.FindConfigurableFrame(node, frame);
            if (null != configurableFrame)
            {
                configurableFrame.GetMessageID(ref messageID);
            }

            // assign frame id request with the invalid protected ID 0x40: the frame is unassigned
            dataField[0] = (byte)(node.ConfiguredNAD);
            dataField[1] = 0x06;
            dataField[2] = 0xB1;
            dataField[3] = (byte)(supplierID & 0xFF);
            dataField[4] = (byte)((supplierID >> 8) & 0xFF);
            dataField[5] = (byte)(messageID & 0xFF);
            dataField[6] = (byte)((messageID >> 8) & 0xFF);
            dataField[7] = 0x40;
        }

        //-------------------------------------
        /// <summary>
        /// FillDataBytes
        /// </summary>
        public static void FillDataBytes(Vector.COMdbLib.IAssignFrameIdRangeSlot slot, byte[] dataField)
        {
            // protected IDs given in the slot or derived from the configurable frames of the slave node
            UInt16 pid1 = 0xFF;
            UInt16 pid2 = 0xFF;
            UInt16 pid3 = 0xFF;
            UInt16 pid4 = 0xFF;
            // The returned availability results are ignored. AssignFrameIdRangeSlotBase writes
            // valueOut in both branches, either the stored FrameIDn or a GetDataByteForPID value,
            // so these 0xFF defaults are replaced there.
            slot.GetFramePID1(ref pid1);
            slot.GetFramePID2(ref pid2);
            slot.GetFramePID3(ref pid3);
            slot.GetFramePID4(ref pid4);

            dataField[0] = (byte)(slot.LINSlaveNode.ConfiguredNAD);
            dataField[1] = 0x06;
            dataField[2] = 0xB7;
            // FrameIndex is narrowed to its low byte, and each UInt16 PID below likewise keeps
            // only its low eight bits.
            dataField[3] = (byte)(slot.FrameIndex);
            dataField[4] = (byte)(pid1);
            dataField[5] = (byte)(pid2);
            dataField[6] = (byte)(pid3);
            dataField[7] = (byte)(pid4);
        }

        //-------------------------------------
        /// <summary>
        /// GetDataByteForPID
        /// </summary>
        public static byte GetDataByteForPID(Vector.COMdbLib.IAssignFrameIdRangeSlot slot, UInt32 index)
        {
            // Init local variables
            UInt32 relPos;
            Vector.COMdbLib.IConfigurableFrameSet configFrames;

            // Init results
            byte result = (byte)0xFF; // per default a recessive byte is set

            // Init member vars
            Vector.COMdbLib.ILINSlaveNode node = slot.LINSlaveNode;
            if (null != node)
            {
                configFrames = node.ConfigurableFrames;
                // relPos is the start index plus the offset 0 to 3 that GetFramePID1 to
                // GetFramePID4 pass in. With FrameIndex 2 and index 1, relPos is 3. Four
                // configurable frames then yield the protected ID of the frame at position 3,
                // while only three frames yield 0xFF.
                relPos = slot.FrameIndex + index;
                if (configFrames.Count > relPos)
                {
                    // calculate the protected ID of the associated linframe
                    return Module1.ComputeIdWithParity((byte)configFrames[relPos].LINFrame.ID);
                }
            }
            
            // Reached when the node is null or when relPos lies past the last configurable frame.
            return result;                        
        }

    }
}
