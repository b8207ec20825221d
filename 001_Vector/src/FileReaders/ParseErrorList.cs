using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace FileReaders
{
    // The errors a reader found in a database file (held by the native IParseErrorManager, Module1.CreateParseErrorManager;
    // the readers add to it with Module1.AddParseError). IDatabase.GetFormattedErrorString shows them one per line.
    internal class ParseErrorList
    {
        private List<int> m_Lines;
        private List<string> m_Messages;

        public ParseErrorList()
        {
            m_Lines = new List<int>();
            m_Messages = new List<string>();
        }

        public int Count
        {
            get { return m_Messages.Count; }
        }

        // line: the line of the file (1 = first line), 0 if the error concerns the file as a whole.
        public void AddError(int line, string message)
        {
            m_Lines.Add(line);
            m_Messages.Add(message);
        }

        // "<file>(<line>): <message>" per error ("<file>: <message>" without a line). The messages are English: the
        // country code selects no other language.
        public string Format(string databaseFile, ushort countryCode)
        {
            string fileName = Path.GetFileName(databaseFile);
            StringBuilder text = new StringBuilder();
            for (int i = 0; i < m_Messages.Count; i++)
            {
                if (i > 0)
                    text.Append(Environment.NewLine);
                if (m_Lines[i] > 0)
                    text.AppendFormat("{0}({1}): {2}", fileName, m_Lines[i], m_Messages[i]);
                else
                    text.AppendFormat("{0}: {1}", fileName, m_Messages[i]);
            }
            return text.ToString();
        }
    }
}
