/*
 * JSON node kinds, numbered from 1 rather than 0.
 */
namespace Umeng {
  public enum JSONNodeType {
    Array = 1,
    Object = 2,
    String = 3,
    Number = 4,
    NullValue = 5,
    Boolean = 6,
    /// <summary>
    /// None is 7, so a zero-initialized value matches no named member.
    /// </summary>
    None = 7,
  }
}
