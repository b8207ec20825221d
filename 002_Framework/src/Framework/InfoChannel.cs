/*
 * Turns messages of four severities into text lines on a given writer. Every overload ends in
 * Write, which prefixes the InfoType name. The formatting overloads first expand their arguments
 * with string.Format.
 */
using System;
using System.IO;

namespace Framework
{
    /// <summary>
    /// Writes the information of a run, one line per message, to a text writer.
    /// </summary>
    public class InfoChannel : IInfoChannel
    {
        private TextWriter writer;

        public InfoChannel(TextWriter writer)
        {
            this.writer = writer;
        }

        public void Info(string message) { Write(InfoType.Info, message); }
        public void Warning(string message) { Write(InfoType.Warning, message); }
        public void Error(string message) { Write(InfoType.Error, message); }
        public void InternalError(string message) { Write(InfoType.InternalError, message); }

        /// <summary>
        /// Example: Info("Converting '{0}'", "a.arxml") writes the line "Info: Converting
        /// 'a.arxml'".
        /// </summary>
        public void Info(string resString, params string[] args) { Info(string.Format(resString, args)); }
        public void Warning(string resString, params string[] args) { Warning(string.Format(resString, args)); }
        public void Error(string resString, params string[] args) { Error(string.Format(resString, args)); }
        /// <summary>
        /// Only the exception's message fills {0}: InternalError("failed: {0}", e) writes
        /// "InternalError: failed: " followed by e.Message.
        /// </summary>
        public void InternalError(string resString, Exception e) { InternalError(string.Format(resString, e.Message)); }

        private void Write(InfoType type, string message)
        {
            writer.WriteLine(type + ": " + message);
        }
    }
}
