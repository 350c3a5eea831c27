/*
 * Accepts a character array whose length is at least MinimumLength. Its messages are rebuilt from
 * the current minimum each time they are read, so changing the property also changes the text.
 */
namespace Coefficient.Jade.StringValidation
{
    public class MinimumLengthValidator : IStringPolicyValidator
    {
        private int memberMinimumLength = 0;

        public MinimumLengthValidator(int minimumLength)
        {
            memberMinimumLength = minimumLength;
        }

        public int MinimumLength
        {
            get { return memberMinimumLength; }
            set { memberMinimumLength = value; }
        }

        #region IStringValidator Members

        public string Message
        {
            get { return "The text must be longer than " + memberMinimumLength.ToString() + " characters in length."; }
        }

        public string MessageWithField
        {
            get { return "The field '{0}' must be longer than " + memberMinimumLength.ToString() + " characters in length."; }
        }

        public bool Validate(char[] text)
        {
            if (text == null)
            {
                // A null value passes only when the minimum is 0.
                return memberMinimumLength == 0;
            }

            // With a minimum of 3, "ab" (length 2) fails and "abc" passes.
            return text.Length >= memberMinimumLength;
        }

        #endregion
    }
}
