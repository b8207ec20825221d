namespace Framework
{
    /// <summary>
    /// Transformer used to convert an exchange format to another exchange format. This does not mean
    /// that the transformer is restricted to convert XML in XML, it can be anything -> XML or XML -> anything.
    /// </summary>
    public interface ITransformer
    {
        /// <summary>
        /// Description of the input exchange format.
        /// </summary>
        IFormatDescription Input { get; }

        /// <summary>
        /// Description of the output exchange format.
        /// </summary>
        IFormatDescription Output { get; }

        /// <summary>
        /// Can be used to log progress to the console or a GUI.
        /// </summary>
        int ProgressSteps { get; }

        /// <summary>
        /// Records a progress handler which is notified of the progress.
        /// </summary>
        /// <param name="step">The progress handler.</param>
        void Register(ProgressStep step);

        /// <summary>
        /// Removes a formerly added progress handler. 
        /// </summary>
        /// <param name="step">The progress handler.</param>
        void UnRegister(ProgressStep step);

        /// <summary>
        /// Performs the transformation.
        /// The Input description is provided.
        /// </summary>
        /// <param name="input">Input file.</param>
        /// <param name="output">Output file.</param>
        void Transform(string input, out string output);
    }

    /// <summary>
    /// Progress callback where step is the step being reported and descr is a text for it.
    /// ProgressSteps gives the number of steps a transformer reports, so a handler can relate step
    /// to that total.
    /// </summary>
    public delegate void ProgressStep(int step, string descr);
}
