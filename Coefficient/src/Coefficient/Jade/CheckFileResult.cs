/*
 * Names six result values: OK and five failure cases such as NotExists and ReadOnly.
 */
namespace Coefficient.Jade {
  public enum CheckFileResult {
    OK,
    NotExists,
    ReadOnly,
    Empty,
    MissingPrivileges,
    GeneralFailure
  }
}
