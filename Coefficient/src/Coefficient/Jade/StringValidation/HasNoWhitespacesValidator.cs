using System;

namespace Coefficient.Jade.StringValidation
{
    public class HasNoWhitespacesValidator : IStringPolicyValidator
    {

        public string Message
        {
            get { return "The text must not contain any whitespace characters, EG space or tab."; }
        }

        public string MessageWithField
        {
            // {0} is a format placeholder for the field name.
            get { return "The field '{0}' must not contain any whitespace characters, EG space or tab."; }
        }

        /// <summary>
        /// An empty array is valid and a null array throws; every whitespace kind counts, including
        /// newlines.
        /// </summary>
        public bool Validate(char[] text)
        {
            for (int i = 0; i < text.Length; i++)
            {
                if (char.IsWhiteSpace(text[i]))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
