/*
 * Rejects only a null character array, so an empty array passes. MessageWithField holds a {0}
 * placeholder for the field name.
 */
namespace Coefficient.Jade.StringValidation
{
    public class IsNotNullValidator : IStringPolicyValidator
    {
        public IsNotNullValidator()
        {
        }

        #region IStringValidator Members

        public string Message
        {
            get { return "The text must not be null."; }
        }

        public string MessageWithField
        {
            get { return "The field '{0}' must not be null."; }
        }

        public bool Validate(char[] text)
        {
            return text != null;
        }

        #endregion
    }
}
