namespace FileReaders.FIBEX
{
  // Native string converter: a buffer storage whose data pointer is at +4 (Module1.ReleaseStringConverter).
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 16)]
  [System.Runtime.CompilerServices.NativeCppClass]
  internal struct NETStringConverter
  {
  }
}
