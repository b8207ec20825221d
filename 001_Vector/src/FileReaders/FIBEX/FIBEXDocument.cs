using System;

namespace FileReaders.FIBEX
{
  internal class FIBEXDocument
  {
    public int Channels
    {
      get
      {
        throw new NotImplementedException(); // issue 9: number of channels of the cluster described by the parsed FIBEX document
      }
    }

    public FIBEXDocument()
    {
    }
  }
}
