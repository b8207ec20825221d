namespace FileReaders.AUTOSAR
{
    // Native AUTOSAR reader (Module1.ReadAutosarFile): +0 the open infos (DatabaseOpenInfos_InterfaceLevel*), +16 the embedded
    // AUTOSARReaderMock that runs the conversion (Module1.TryConvertToAutosar).
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 24)]
    [System.Runtime.CompilerServices.NativeCppClass]
    internal struct AUTOSARReader
    {
    }

    // +0 IParseErrorManager*, +4 IBusinessObjectManager.IObjectPoolAccess* (Module1.SetReaderDependencies).
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 8)]
    [System.Runtime.CompilerServices.NativeCppClass]
    internal struct AUTOSARReaderMock
    {
    }
}
