/*
 * Checks that a character array is no longer than a set limit, and supplies failure texts that
 * state the limit.
 */
namespace Coefficient.Jade.StringValidation
{
    public class MaximumLengthValidator : IStringPolicyValidator
    {
        private int memberMaximumLength = 0;

        public MaximumLengthValidator(int maximumLength)
        {
            memberMaximumLength = maximumLength;
        }

        public int MaximumLength
        {
            get { return memberMaximumLength; }
            set { memberMaximumLength = value; }
        }

        #region IStringValidator Members

        public string Message
        {
            get { return "The text may not be longer than " + memberMaximumLength.ToString() + " characters in length."; }
        }

        /// <summary>
        /// The {0} placeholder is left for a later format call to fill with the field's name, while
        /// the limit is already written in.
        /// </summary>
        public string MessageWithField
        {
            get { return "The field '{0}' may not be longer than " + memberMaximumLength.ToString() + " characters in length."; }
        }

        /// <summary>
        /// Null counts as length zero, so it always passes.
        /// </summary>
        public bool Validate(char[] text)
        {
            if (text == null)
            {
                return true;
            }

            // The limit is inclusive: with MaximumLength 10, a text of 10 characters passes and
            // one of 11 fails. A negative limit fails every text that is not null.
            return text.Length <= memberMaximumLength;
        }

        #endregion
    }
}
