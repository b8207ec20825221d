namespace Framework
{
    /// <summary>
    /// The pipelined application implements transformers. Additional to the plain transformer
    /// the feedback channel (Info() Warning() Error()) and a information channel which can be used for
    /// running, debugging and logging this transformer.
    /// </summary>
    public interface IExtendedTransformer : ITransformer
    {
        /// <summary>
        /// Every transformer can send information to this channel where the application deceides what to do.
        /// </summary>
        IFeedbackChannel FeedbackChannel { set;}

        /// <summary>
        /// Used for running, debugging and logging.
        /// </summary>
        IInfoChannel InfoChannel { set;}

        /// <summary>
        /// Returns a list of properties.
        /// </summary>
        string[] GetProperties();

        /// <summary>
        /// Returns the string rep. for a property value.
        /// </summary>
        /// <param name="name">The property name.</param>
        string GetPropertyGUIRepresentation(string name);

        /// <summary>
        /// Sets a propery.
        /// </summary>
        void SetProperty(string name, string value);
    }

    /// <summary>
    /// XML can be read in Intel (little-endian) or Motorola (big-endian) representation.
    /// </summary>
    public enum ByteOrder{Intel, Motorola}
}
