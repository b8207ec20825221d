using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace DataManagement
{
    // GCHandle (gcroot) of a FIBEX NodeReader (Module1.AssignNodeReader / GetNodeReader / FreeNodeHandle).
    [StructLayout(LayoutKind.Sequential, Size = 4)]
    [NativeCppClass]
    internal struct NodeHandle
    {
        internal int m_Handle;

        // Frees the handle, if one was allocated.
        internal unsafe void Dispose()
        {
            if (m_Handle != 0)
            {
                fixed (NodeHandle* self = &this)
                {
                    Module1.FreeNodeHandle(self);
                }
            }
        }
    }
}
