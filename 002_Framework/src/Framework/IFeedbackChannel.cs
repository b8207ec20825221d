using System.Collections.Generic;

namespace Framework
{
    /// <summary>
    /// The FeedbackChannel is used to provide warning and error messages in a flexible form.
    /// Messages are stored in an internal list where they can be retrieved.
    /// </summary>
    public interface IFeedbackChannel
    {
        /// <summary>
        /// Adds a Feedback to the list of feedbacks. The Info-List is used for release notes, warning and log 
        /// information.
        /// </summary>
        /// <param name="format">Defines affected specification, e.g. 'DBC'.</param>
        /// <param name="level">Level of the feedback.</param>
        /// <param name="location">Path to the location in the XML file which is analyzed.</param>
        /// <param name="asrLocation">If location is not applicable to an exchange format, this parameter can be used.</param>
        /// <param name="text">Description of the warning or error.</param>
        void AddFeedback(string format, Level level, string location, string asrLocation, string text);

        /// <summary>
        /// Resets the list of feedbacks.
        /// </summary>
        void Reset();

        /// <summary>
        /// Returns the feedback on level 'Info'.
        /// </summary>
        List<Description> GetInfo { get; }

        /// <summary>
        /// Returns the feedback on level 'Warning'.
        /// </summary>
        List<Description> GetWarning { get; }

        /// <summary>
        /// Returns the feedback on level 'Error'.
        /// </summary>
        List<Description> GetError { get; }

        /// <summary>
        /// Returns all feedbacks in the order of occurrence.
        /// </summary>
        List<Description> GetAll { get; }
    }

    /// <summary>
    /// Level of a feedback.
    /// </summary>
    public enum Level { Info, Warning, Error }

    /// <summary>
    /// Typically, an application which uses an XML processing tool needs more diagnosis messages/information.
    /// Information and diagnosis is stored in a feedbackchannel which keeps in track with some configuration informations to
    /// guide through the messages.
    /// </summary>
    public class Description
    {
        /// <summary>
        /// All five fields are set only in the constructor and have no setters, so a Description
        /// never changes after it is created. Code that holds one can rely on its values staying
        /// the same.
        /// </summary>
        private string format;
        private Level level;
        private string location;
        private string asrLocation;
        private string text;

        /// <summary>
        /// Constructor, all parameters are used to initialize the description object.
        /// </summary>
        /// <param name="format">Which specification has its origin, e.g. DBC, FIBEX.</param>
        /// <param name="level">Info, Warning or Error.</param>
        /// <param name="location">Where in the affected document, primarely the XPath.</param>
        /// <param name="asrLocation">If the location is stored in another structure as the XML document, then add its location here.</param>
        /// <param name="text">Describe the problem.</param>
        public Description(string format, Level level, string location, string asrLocation, string text)
        {
            // The arguments are stored as given, with no null or empty check. A null string passed
            // here comes back unchanged from the matching property, so readers of Format,
            // Location, ASRLocation or Text must allow for null.
            this.format = format;
            this.level = level;
            this.location = location;
            this.asrLocation = asrLocation;
            this.text = text;
        }

        /// <summary>
        /// Defines affected specification, e.g. 'DBC'.
        /// </summary>
        public string Format
        {
            get { return format; }
        }

        /// <summary>
        /// Informations, Warning or Error.
        /// </summary>
        public Level Level
        {
            // Level is a value type, so this property is never null. It is always one of Info,
            // Warning or Error unless a caller cast an out-of-range integer to Level.
            get { return level; }
        }

        /// <summary>
        /// Path to the location in the XML file which is analyzed.
        /// </summary>
        public string Location
        {
            get { return location; }
        }

        /// <summary>
        /// If location is not applicable to an exchange format, this parameter can be used.
        /// </summary>
        public string ASRLocation
        {
            // This is the alternative to Location for exchange formats where an XML path does not
            // apply. Either one may be null, depending on what the caller supplied.
            get { return asrLocation; }
        }

        /// <summary>
        /// Text, mostly a warning or error message.
        /// </summary>
        public string Text
        {
            get { return text; }
        }
    }
}
