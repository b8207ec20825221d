/*
 * Callback that receives an assertion's expression text, its file name and its line number.
 */
namespace Vector.COMdbLib
{
  public interface IAssertCallback
  {
    void Assert(string exp, string file, uint line);
  }
}
