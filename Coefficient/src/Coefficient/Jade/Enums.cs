namespace Coefficient.Jade {
  // #################################################################

  public enum     ParseErrorAction {
    /// <summary>
    /// RaiseEvent has the value zero, so it is the default.
    /// </summary>
    RaiseEvent,
    AdvanceToNextLine,
    ThrowException
  }

  // #################################################################

  /// <summary>
  /// The action to take on a field which is missing in the source data.
  /// </summary>
  public enum     MissingFieldAction {
    ParseError,
    ReplaceByEmpty,
    ReplaceByNull
  }
}
