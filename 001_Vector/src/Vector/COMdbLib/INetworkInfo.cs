/*
 * Holds the settings and results for opening one network's database. The caller supplies the name,
 * file, normalization, update-bit, LIN postfix, language, editor-mode and string-encoding options,
 * and reads back the network type, open result and database.
 */
namespace Vector.COMdbLib
{
    using System;
    using System.IO;

    public interface INetworkInfo : ICOMdbLibObject
    {
        String NetworkName {get; set;}
        string DatabaseFile { get; set; }
        Boolean DoNormalization { get; set; }
        UpdateBitPositionCalculationConfiguration CalculateUpdateBit { get; set; }
        LINChannelPostfixConfiguration UseLINChannelPostfix { get; set; }
        NetworkType TypeOfNetwork { get; }
        OpenDatabaseResult OpenResult { get; }
        IDatabase Database { get; }
        /// <summary>
        /// Besides DatabaseFile, input can come from a byte array through SetBLOBForDeserialization
        /// or from a Stream through SetInputStream.
        /// </summary>
        void SetBLOBForDeserialization(Byte[] sourceMemory);
        String LanguageCode { get; set; }
        Boolean LDFEditorMode { get; set; }
        EncodingForNETStringConversionsConfiguration EncodingForNETStringConversions { get; set; }
        void SetInputStream(Stream inputStream);
    }
}
