using System;
using System.Text;
using Framework;

namespace Framework.Pipelining
{
    /// <summary>
    /// Pipeline implementation. Each step is defined by a transformer. Additionally, you can
    /// 
    /// <list type="bullet">
    /// <item>register a progress step which is called by each transformer to display its progress.</item>
    /// <item>register a feedback channel implementation.</item>
    /// <item>register a info channel implementation.</item>
    /// </list>
    /// 
    /// By adding a transformer to the Pipeline, the progress step notifyer calld by the transformer is set
    /// to take into account that it becomes one step of the pipe.
    /// </summary>
    public interface IPipeline
    {
        /// <summary>
        /// Returns the transformer at the step index provided (index is zero-based).
        /// </summary>
        ITransformer this[int step] { get; }

        /// <summary>
        /// Sets the feedback channel where all user messages are passed to. Sets this fedback channel
        /// to all transformers too.
        /// </summary>
        IFeedbackChannel FeedbackChannel { set;}

        /// <summary>
        /// Sets the information chanel where application related information (for running,
        /// debugging, logging) are passed to. Sets this fedback channel
        /// to all transformers too.
        /// </summary>
        IInfoChannel InfoChannel { set; }

        /// <summary>
        /// Delivers the number of steps this pipe procedes (sum of all transformers registered).
        /// </summary>
        int ProgressSteps { get; }

        /// <summary>
        /// Encoding used to write the output file.
        /// </summary>
        Encoding Encoding { get; }

        /// <summary>
        /// Records a progress handler which is notified of the progress.
        /// </summary>
        /// <param name="step">The progress handler.</param>
        void Register(ShowProgress step);

        /// <summary>
        /// Removes a formerly added progress handler. 
        /// </summary>
        /// <param name="step">The progress handler.</param>
        void UnRegister(ShowProgress step);

        /// <summary>
        /// Sets any implementation specific property.
        /// </summary>
        /// <param name="name">Name of the property.</param>
        /// <param name="value">String representation of the value.</param>
        void SetProperty(string name, string value);

        /// <summary>
        /// Performs the transformation.
        /// The Input description is provided.
        /// </summary>
        /// <param name="input">Input file.</param>
        /// <param name="output">Output file.</param>
        void Transform(string input, out string output);
    }

    /// <summary>
    /// Names the predefined pipelines by source and target format, with NotDefined as the value for
    /// none. Members take implicit integer values in declaration order, so inserting a member
    /// before another shifts its number. Any stored or compared integer value would then map to a
    /// different pipeline. Renaming a member likewise breaks code that refers to it by name.
    /// </summary>
    public enum Pipeline {SystemTemplate302FIBEX30, SystemTempalte302DBC, FIBEXPlus2FIBEX30, FIBEXPlus2NormalizedFIBEX30, FIBEX302NormalizedFIBEX30, PrettyPrinter, NotDefined }

    /// <summary>
    /// Used to sum up the progress.
    /// </summary>
    public delegate void ShowProgress(int step, string descr);
}
