// The C++/CLI runtime support classes (<CrtImplementationDetails>).
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace CrtImplementationDetails
{
    /// <summary>LanguageSupport: +0 GCHandle of the current error message.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 4)] [NativeCppClass] internal partial struct LanguageSupport { }
    internal partial struct Progress
    {
        /// <summary>
        /// The only state listed; as the first member it has value 0, which is also the value of a
        /// zeroed field.
        /// </summary>
        internal enum State
        {
            Uninitialized
        }
    }
    internal partial struct ThisModule { }
    /// <summary>A GCHandle (int) of a boxed value.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 4)] [NativeCppClass] internal partial struct BoxedValueHandle { }
}
