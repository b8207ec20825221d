namespace Framework
{
    /// <summary>
    /// The functions of the namespace 'urn:vi-extension' that the stylesheets call.
    /// </summary>
    public class XsltExtension
    {
        private IFeedbackChannel feedbackChannel;
        private int shortNameCounter;

        public XsltExtension(IFeedbackChannel feedbackChannel)
        {
            this.feedbackChannel = feedbackChannel;
        }

        /// <summary>
        /// vi:Error(location, asrLocation, message): an error into the feedback channel; writes nothing into the output.
        /// </summary>
        public string Error(string location, string asrLocation, string message)
        {
            feedbackChannel.AddFeedback("DBC", Level.Error, location, asrLocation, message);
            return "";
        }

        /// <summary>
        /// vi:GetShortNameCounter(name): a number, new at each call, that keeps a shortened name unique.
        /// </summary>
        public string GetShortNameCounter(string name)
        {
            shortNameCounter++;
            return shortNameCounter.ToString();
        }
    }
}
