/*
 * Accepts text only when every character code lies in 48–57, 65–90 or 97–122, the ASCII digits and
 * letters. The first other character, such as a space or 'é', fails it. An empty array passes, and
 * a null array throws on its Length.
 */
namespace Coefficient.Jade.StringValidation
{
  public class AlphaNumericsOnlyValidator : IStringPolicyValidator
  {
    public AlphaNumericsOnlyValidator()
    {
    }

    #region rule members

    public string Message {
      get { return "The text may only contain alphanumeric characters."; }
    }

    #endregion // rule members

    public string MessageWithField {
      get { return "The field '{0}' may only contain alphanumeric characters."; }
    }

    public bool Validate(char[] text)
    {
      int max = text.Length;
      for (int i = 0; i < max; i++)
      {
        int v = text[i];
        if ((v < 48 || v > 57)
          && (v < 65 || v > 90)
          && (v < 97 || v > 122))
        {
          return false;
        }
      }
      return true;
    }
  }
}
