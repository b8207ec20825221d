using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace NET
{
    // Comparer (std::less) that orders FileIdentStructure_t by their file time (Module1.IsFileTimeLess): an empty C++ functor.
    [StructLayout(LayoutKind.Sequential, Size = 1)]
    [NativeCppClass]
    internal struct less_fileTime
    {
    }
}
