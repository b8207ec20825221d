namespace FileReaders.FIBEX
{
  internal class FibexFrameScheduler
  {
    internal struct FrameTimingKey
    {
      internal int mCycleOffset;
      internal int mCycleRep;
    }

    public FibexFrameScheduler()
    {
    }
  }
}
