/*
 * Converts one System Template file into DBC text. It loads the file as an XPath document and runs
 * a precompiled XSLT stylesheet over it. Its four properties start empty and all become stylesheet
 * parameters. The feedback channel reaches the stylesheet through an XsltExtension object.
 * Progress is reported as steps 1 and 2, matching ProgressSteps.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.XPath;
using System.Xml.Xsl;

namespace Framework
{
    /// <summary>
    /// AUTOSAR System Template 3.0 to DBC: runs the compiled stylesheet SystemTemplate2DBC on the input file;
    /// the output is the DBC text. The properties are the stylesheet's parameters.
    /// </summary>
    public class SystemTemplate2DBCTransformer : IExtendedTransformer
    {
        /// <summary>
        /// The keys added by the constructor are what GetProperties reports. SetProperty would add
        /// any other key as well, and every key present is passed to the stylesheet.
        /// </summary>
        private Dictionary<string, string> properties = new Dictionary<string, string>();
        private IFeedbackChannel feedbackChannel;
        private IInfoChannel infoChannel;
        private ProgressStep progress;

        public SystemTemplate2DBCTransformer()
        {
            properties.Add("CANoe_Cluster", "");
            properties.Add("Version", "");
            properties.Add("ClusterName", "");
            properties.Add("CLUSTER", "");
        }

        public IFormatDescription Input
        {
            get { return new FormatDescription(Format.SYSTEMTEMPLATE, 3, 0); }
        }

        public IFormatDescription Output
        {
            get { return new FormatDescription(Format.DBC, 0, 0); }
        }

        public int ProgressSteps
        {
            get { return 2; }
        }

        public IFeedbackChannel FeedbackChannel
        {
            set { feedbackChannel = value; }
        }

        public IInfoChannel InfoChannel
        {
            set { infoChannel = value; }
        }

        public void Register(ProgressStep step)
        {
            // The field is a multicast delegate, so each registered step is called in turn;
            // removing a delegate that was never added leaves it unchanged.
            progress += step;
        }

        public void UnRegister(ProgressStep step)
        {
            progress -= step;
        }

        public string[] GetProperties()
        {
            return new List<string>(properties.Keys).ToArray();
        }

        public string GetPropertyGUIRepresentation(string name)
        {
            // Throws KeyNotFoundException for a name that is not a key of properties.
            return properties[name];
        }

        public void SetProperty(string name, string value)
        {
            properties[name] = value;
        }

        public void Transform(string input, out string output)
        {
            // InfoChannel must be set before Transform, because this call uses the field without a
            // null check.
            infoChannel.Info("Converting '{0}', CAN cluster '{1}', to DBC", input, properties["ClusterName"]);
            // progress is null while no callback is registered, including after UnRegister removes
            // the last one.
            if (progress != null)
                progress(1, "Reading the System Template");
            XPathDocument document = new XPathDocument(input);
            if (progress != null)
                progress(2, "Writing the DBC");
            XslCompiledTransform stylesheet = new XslCompiledTransform();
            // The stylesheet is loaded from its compiled type anew on each call.
            stylesheet.Load(typeof(SystemTemplate2DBC));
            XsltArgumentList arguments = new XsltArgumentList();
            foreach (KeyValuePair<string, string> property in properties)
                arguments.AddParam(property.Key, "", property.Value);
            // Stylesheet calls in the urn:vi-extension namespace land on this object, which adds
            // errors to the feedback channel.
            arguments.AddExtensionObject("urn:vi-extension", new XsltExtension(feedbackChannel));
            StringWriter writer = new StringWriter();
            stylesheet.Transform(document, arguments, writer);
            output = writer.ToString();
        }
    }
}
