// Native FIBEX reader: the GCHandle of its FIBEXDocument is kept at +32 (Module1.ProcessChannels).
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 36)]
[System.Runtime.CompilerServices.NativeCppClass]
internal struct FIBEXReader
{
}
