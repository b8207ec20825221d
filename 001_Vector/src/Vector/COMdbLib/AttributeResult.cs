/*
 * Lists attribute lookup outcomes; the numbers skip 1, so AttributeOK is 0 and the other codes run
 * from 2 to 5.
 */
namespace Vector.COMdbLib
{
  public enum AttributeResult
  {
    AttributeOK = 0,
    AttributeNotFound = 2,
    AttributeWrongObjectType = 3,
    AttributeWrongDataType = 4,
    AttributeInvalidEnumValueIndex = 5
  }
}
