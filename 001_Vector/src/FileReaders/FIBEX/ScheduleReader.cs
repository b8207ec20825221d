namespace FileReaders.FIBEX
{
  internal class ScheduleReader
  {
    public ScheduleReader()
    {
    }
  }
}
