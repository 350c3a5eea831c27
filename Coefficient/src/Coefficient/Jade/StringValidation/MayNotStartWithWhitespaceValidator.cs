/*
 * Rejects text whose first character is whitespace according to char.IsWhiteSpace, and supplies a
 * plain message and one with a {0} format item.
 */
namespace Coefficient.Jade.StringValidation {
  public class MayNotStartWithWhitespaceValidator : IStringPolicyValidator {
    public MayNotStartWithWhitespaceValidator() {}
    
    #region IStringPolicyValidator Members

    public string Message {
      get {
        return "The text must not start with a whitespace character.";
      }
    }

    public string MessageWithField {
      get {
        return "The field '{0}' must not start with a whitespace character.";
      }
    }

    public bool Validate(char[] text) {
      // Null or empty input passes, since there is no first character.
      if(text == null || text.Length == 0) {
        return true;
      }

      if(char.IsWhiteSpace(text[0])) {
        return false;
      }
      
      return true;
    }
    
    #endregion

  }
}
