/*
 * Extends IDatabase with one query, IsConvertedASRFile.
 */
namespace Vector.COMdbLib
{
  public interface IDatabase2 : IDatabase
  {
    bool IsConvertedASRFile();
  }
}
