namespace FileReaders.FIBEX
{
  internal class FrameReader
  {
    public FrameReader()
    {
    }
  }
}
