namespace FileReaders.FIBEX
{
  internal class SignalReader
  {
    public SignalReader()
    {
    }
  }
}
