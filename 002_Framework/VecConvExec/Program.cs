using System;
using System.IO;
using System.Text;
using Framework;
using Framework.Pipelining;

namespace VecConvExec
{
    internal static class Program
    {
        // VecConvExec "<db>" "<network>" "<content file>" "<feedback file>" <mode> ["<property file>"]; exit code 1 is success.
        // <mode> names the Pipeline (SystemTempalte302DBC); the property file has a line name=value per pipeline property.
        // Each file gets one BinaryWriter.Write(string): the converted text, and the feedback as a line per Description
        // (level, format, location, AUTOSAR location, text; tab-separated).
        private static int Main(string[] args)
        {
            if (args.Length < 5)
            {
                Console.Error.WriteLine("usage: VecConvExec \"<db>\" \"<network>\" \"<content file>\" \"<feedback file>\" <mode> [\"<property file>\"]");
                return 2;
            }
            FeedbackChannel feedback = new FeedbackChannel();
            Encoding encoding = new UTF8Encoding(false);
            string content = "";
            try
            {
                IPipeline pipeline = new TransformationPipeline((Pipeline)Enum.Parse(typeof(Pipeline), args[4]));
                encoding = pipeline.Encoding;
                pipeline.FeedbackChannel = feedback;
                pipeline.InfoChannel = new InfoChannel(Console.Out);
                if (args.Length > 5)
                {
                    foreach (string line in File.ReadAllLines(args[5]))
                    {
                        int separator = line.IndexOf('=');
                        if (separator > 0)
                            pipeline.SetProperty(line.Substring(0, separator).Trim(), line.Substring(separator + 1).Trim());
                    }
                }
                pipeline.SetProperty("ClusterName", args[1]);
                pipeline.Transform(args[0], out content);
            }
            catch (Exception e)
            {
                feedback.AddFeedback("DBC", Level.Error, args[0], "", e.Message);
            }
            StringBuilder text = new StringBuilder();
            foreach (Description description in feedback.GetAll)
                text.Append(string.Join("\t", description.Level.ToString(), description.Format, description.Location, description.ASRLocation, description.Text)).Append('\n');
            Write(args[2], content, encoding);
            Write(args[3], text.ToString(), encoding);
            return feedback.GetError.Count == 0 ? 1 : 2;
        }

        private static void Write(string file, string text, Encoding encoding)
        {
            using (BinaryWriter writer = new BinaryWriter(File.Create(file), encoding))
                writer.Write(text);
        }
    }
}
