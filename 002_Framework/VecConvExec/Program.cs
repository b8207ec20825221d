using System;

namespace VecConvExec
{
    internal static class Program
    {
        // VecConvExec "<db>" "<network>" "<content file>" "<feedback file>" <mode> ["<property file>"]; exit code 1 is success.
        private static int Main(string[] args)
        {
            throw new NotImplementedException(); // issue 11: the pipeline and the converter's Main
        }
    }
}
