/*
 * Chains transformers so that each one's output string becomes the next one's input. It fans the
 * pipeline's settings out to them: channels and properties go to each transformer that implements
 * IExtendedTransformer. Progress callbacks are wrapped so step numbers count across the whole
 * chain. Only the constructor fills the transformer list, and Register and UnRegister rely on its
 * order staying fixed.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Framework.Pipelining
{
    /// <summary>
    /// The pipeline of a Pipeline value: its transformers run one after the other, the output of one being the input of the next.
    /// Only SystemTempalte302DBC has transformers.
    /// </summary>
    public class TransformationPipeline : IPipeline
    {
        private List<ITransformer> transformers = new List<ITransformer>();
        /// <summary>
        /// For each outer callback, keeps the wrapper delegates given to the transformers, in
        /// transformer order, so UnRegister can remove exactly those wrappers.
        /// </summary>
        private Dictionary<ShowProgress, List<ProgressStep>> progressHandlers = new Dictionary<ShowProgress, List<ProgressStep>>();

        public TransformationPipeline(Pipeline pipeline)
        {
            // Any other Pipeline value throws here, so a constructed pipeline never has an empty
            // transformer list.
            if (pipeline != Pipeline.SystemTempalte302DBC)
                throw new NotSupportedException("The pipeline " + pipeline + " has no transformers; only " + Pipeline.SystemTempalte302DBC + " (AUTOSAR System Template 3.0.2 to DBC) is implemented.");
            transformers.Add(new SystemTemplate2DBCTransformer());
        }

        public ITransformer this[int step]
        {
            get { return transformers[step]; }
        }

        public IFeedbackChannel FeedbackChannel
        {
            set
            {
                foreach (ITransformer transformer in transformers)
                    if (transformer is IExtendedTransformer)
                        ((IExtendedTransformer)transformer).FeedbackChannel = value;
            }
        }

        public IInfoChannel InfoChannel
        {
            set
            {
                foreach (ITransformer transformer in transformers)
                    if (transformer is IExtendedTransformer)
                        ((IExtendedTransformer)transformer).InfoChannel = value;
            }
        }

        public int ProgressSteps
        {
            get
            {
                int steps = 0;
                foreach (ITransformer transformer in transformers)
                    steps += transformer.ProgressSteps;
                return steps;
            }
        }

        /// <summary>
        /// The DBC text goes to VecConvExec's files with BinaryWriter.Write(string), which COMdbLib reads back as UTF-8.
        /// </summary>
        public Encoding Encoding
        {
            get { return new UTF8Encoding(false); }
        }

        public void Register(ShowProgress step)
        {
            List<ProgressStep> handlers = new List<ProgressStep>();
            int offset = 0;
            foreach (ITransformer transformer in transformers)
            {
                // Copied per iteration so each delegate captures its own offset rather than the
                // running total, which would be the final sum by the time the callbacks fire.
                int transformerOffset = offset;
                // Example: with transformers of 2 and 3 steps, the second one's step 1 reaches the
                // outer callback as 3 (offset 2 + 1).
                ProgressStep handler = delegate(int transformerStep, string descr) { step(transformerOffset + transformerStep, descr); };
                transformer.Register(handler);
                handlers.Add(handler);
                offset += transformer.ProgressSteps;
            }
            progressHandlers[step] = handlers;
        }

        public void UnRegister(ShowProgress step)
        {
            List<ProgressStep> handlers;
            // A callback that was never registered is ignored.
            if (!progressHandlers.TryGetValue(step, out handlers))
                return;
            // handlers[i] is the wrapper that Register gave to transformers[i]; this pairing holds
            // because the list does not change after construction.
            for (int i = 0; i < transformers.Count; i++)
                transformers[i].UnRegister(handlers[i]);
            progressHandlers.Remove(step);
        }

        public void SetProperty(string name, string value)
        {
            // Only transformers that list the name among their properties receive it, and a name
            // no transformer knows is dropped. This keeps
            // SystemTemplate2DBCTransformer.SetProperty from adding it as an extra stylesheet
            // parameter.
            foreach (ITransformer transformer in transformers)
                if (transformer is IExtendedTransformer && Array.IndexOf(((IExtendedTransformer)transformer).GetProperties(), name) >= 0)
                    ((IExtendedTransformer)transformer).SetProperty(name, value);
        }

        public void Transform(string input, out string output)
        {
            // The first transformer gets input unchanged; SystemTemplate2DBCTransformer reads it
            // as a file path and returns the DBC text, so the chain turns a path into text.
            string text = input;
            foreach (ITransformer transformer in transformers)
                transformer.Transform(text, out text);
            output = text;
        }
    }
}
