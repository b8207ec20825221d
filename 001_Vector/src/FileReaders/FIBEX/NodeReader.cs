namespace FileReaders.FIBEX
{
  internal class NodeReader
  {
    public NodeReader()
    {
    }
  }
}
