/*
 * Two string policy validators: one limits text to ASCII letters through a code range with
 * exclusions, and one accepts text whose length lies within adjustable inclusive bounds.
 */
namespace Coefficient.Jade.StringValidation
{
  public class LettersOnlyValidator : AsciiRangeValidator
  {
    /// <summary>
    /// 65 to 122 spans A–Z and a–z in ASCII, along with the six codes between them, which are the
    /// ones passed in the array.
    /// </summary>
    public LettersOnlyValidator() :
        base(65, 122, new int[] { 91, 93, 92, 94, 95, 96 })
    {

    }

    #region rule members

    public override string Message {
      get { return "The text contained characters other than a-z and A-Z."; }
    }

    #endregion // rule members
  }
  public class LengthBoundsValidator : IStringPolicyValidator
  {
    public LengthBoundsValidator(int minimumLength, int maximumLength)
    {
      memberMinimumLength = minimumLength;
      memberMaximumLength = maximumLength;
    }

    #region properties

    public int MinimumLength {
      get { return memberMinimumLength; }
      set { memberMinimumLength = value; }
    }

    public int MaximumLength {
      get { return memberMaximumLength; }
      set { memberMaximumLength = value; }
    }

    #endregion // properties

    #region member variables

    private int memberMinimumLength;
    private int memberMaximumLength;

    #endregion // member variables

    #region rule members

    public string Message
    {
      get
      {
        return "The text must be between "
          + MinimumLength.ToString() + " and "
          + memberMaximumLength.ToString() + " characters in length.";
      }
    }

    /// <summary>
    /// The bounds are built into the text, while {0} is left for string.Format to fill with a field
    /// name.
    /// </summary>
    public string MessageWithField
    {
      get
      {
        return "The field '{0}' must be between "
          + MinimumLength.ToString() + " and "
          + memberMaximumLength.ToString() + " characters in length.";
      }
    }

    public bool Validate(char[] text)
    {
      if (text == null)
      {
        // A null text passes only when the minimum is below 1. Otherwise both bounds are
        // inclusive, so with 2 and 5, "abc" passes and a six-character text fails.
        return (memberMinimumLength < 1);
      }

      return (text.Length >= memberMinimumLength
        && text.Length <= memberMaximumLength);
    }

    #endregion // rule members
  }
}
