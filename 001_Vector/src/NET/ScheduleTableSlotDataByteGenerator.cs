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
            dataField[0] = 0;
            Vector.COMdbLib.ILINSlaveNode node = slot.LINSlaveNode;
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
                relPos = slot.FrameIndex + index;
                if (configFrames.Count > relPos)
                {
                    // calculate the protected ID of the associated linframe
                    return Module1.ComputeIdWithParity((byte)configFrames[relPos].LINFrame.ID);
                }
            }
            
            return result;                        
        }

    }
}
