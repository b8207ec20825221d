/*
 * Stores conversion feedback in one list in the order it is added. The level getters filter that
 * list into new lists, so callers get snapshots and never the internal list.
 */
using System.Collections.Generic;

namespace Framework
{
    /// <summary>
    /// Keeps the feedbacks of a conversion in the order of occurrence.
    /// </summary>
    public class FeedbackChannel : IFeedbackChannel
    {
        private List<Description> all = new List<Description>();

        public void AddFeedback(string format, Level level, string location, string asrLocation, string text)
        {
            // Duplicates are not checked, so repeated calls keep every copy.
            all.Add(new Description(format, level, location, asrLocation, text));
        }

        public void Reset()
        {
            all.Clear();
        }

        public List<Description> GetInfo
        {
            get { return all.FindAll(d => d.Level == Level.Info); }
        }

        public List<Description> GetWarning
        {
            get { return all.FindAll(d => d.Level == Level.Warning); }
        }

        public List<Description> GetError
        {
            get { return all.FindAll(d => d.Level == Level.Error); }
        }

        public List<Description> GetAll
        {
            // Copying stops callers from altering the stored entries through the result.
            get { return new List<Description>(all); }
        }
    }
}
