/*
 * Runs an ordered list of string validators and reports the first one that rejects a value, as a
 * bool, a message, a message box or an ArgumentException. Every check turns the string into a char
 * array, keeping null as null, and calls each validator in list order until one fails. Validators
 * earlier in the list therefore decide which message is shown. MaximumLength and MinimumLength
 * read the first length validator found in the list. CommonValidators holds three shared static
 * policies, and every caller gets the same instances.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Windows.Forms;

namespace Coefficient.Jade.StringValidation
{
    public class StringPolicy
    {
        /// <summary>
        /// Validators returns this list as is, so callers can add or remove entries. That changes
        /// the policy for everyone holding it, including the shared CommonValidators instances.
        /// </summary>
        private List<IStringPolicyValidator> memberValidators = new List<IStringPolicyValidator>();

        public StringPolicy() { }

        public StringPolicy(params IStringPolicyValidator[] validators)
            : this()
        {
            foreach (IStringPolicyValidator entry in validators)
            {
                memberValidators.Add(entry);
            }
        }

        public List<IStringPolicyValidator> Validators
        {
            get { return memberValidators; }
        }

        public int MaximumLength
        {
            get
            {
                // The first MaximumLengthValidator or LengthBoundsValidator in list order wins and
                // later ones are ignored. A result of -1 means neither is present.
                foreach (IStringPolicyValidator entry in memberValidators)
                {
                    if (entry is MaximumLengthValidator)
                    {
                        return ((MaximumLengthValidator)entry).MaximumLength;
                    }
                    else if (entry is LengthBoundsValidator)
                    {
                        return ((LengthBoundsValidator)entry).MaximumLength;
                    }
                }

                return -1;
            }
        }

        public int MinimumLength
        {
            get
            {
                // This is the same search for the minimum. For a list of IsNotNullValidator and
                // MinimumLengthValidator(3) it returns 3, while MaximumLength returns -1.
                foreach (IStringPolicyValidator entry in memberValidators)
                {
                    if (entry is MinimumLengthValidator)
                    {
                        return ((MinimumLengthValidator)entry).MinimumLength;
                    }
                    else if (entry is LengthBoundsValidator)
                    {
                        return ((LengthBoundsValidator)entry).MinimumLength;
                    }
                }

                return -1;
            }
        }

        public bool Validate(string text)
        {
            char[] textToCheck = null;

            if (text != null)
            {
                // ToCharArray hands the validators a new copy of the characters rather than the
                // string itself.
                textToCheck = text.ToCharArray();
            }

            // An empty validator list accepts everything, including null.
            foreach (IStringPolicyValidator policyElement in memberValidators)
            {
                if (!policyElement.Validate(textToCheck))
                {
                    return false;
                }
            }

            return true;
        }

        public string ValidateWithMessage(string text)
        {
            char[] textToCheck = null;

            if (text != null)
            {
                textToCheck = text.ToCharArray();
            }

            foreach (IStringPolicyValidator policyElement in memberValidators)
            {
                if (!policyElement.Validate(textToCheck))
                {
                    return policyElement.Message;
                }
            }

            // Null, not an empty string, signals that every validator passed.
            return null;
        }

        public string ValidateWithMessage(string text, string field)
        {
            char[] textToCheck = null;

            if (text != null)
            {
                textToCheck = text.ToCharArray();
            }

            foreach (IStringPolicyValidator policyElement in memberValidators)
            {
                if (!policyElement.Validate(textToCheck))
                {
                    // The validator's MessageWithField text, which holds a {0} placeholder, is
                    // passed to Modify together with the field name.
                    return policyElement.MessageWithField.Modify(field);
                }
            }

            return null;
        }

        public bool ValidateWithMessageBox(string text, string fieldName)
        {
            return ValidateWithMessageBox(text, fieldName, true);
        }

        public bool ValidateWithMessageBox(string text, string fieldName, bool showMessageBox)
        {
            // This uses the message without a field name, which appears only in the box's own text
            // and caption.
            var message = ValidateWithMessage(text);
            if (message != null)
            {
                // With showMessageBox false this is a plain validity check that returns false
                // silently.
                if (showMessageBox)
                {
                    MessageBox.Show("The value you have entered for field: " + fieldName + " - is invalid: " + message, "Invalid " + fieldName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                return false;
            }

            return true;
        }

        public bool ValidateWithException(string text, string fieldName)
        {
            return ValidateWithException(text, fieldName, true);
        }

        public bool ValidateWithException(string text, string fieldName, bool throwException)
        {
            var message = ValidateWithMessage(text);
            if (message != null)
            {
                if (throwException)
                {
                    // The field name also becomes the exception's ParamName. With the two-argument
                    // overload this method therefore never returns false.
                    throw new ArgumentException(string.Format("The value you have entered for field: {0} - is invalid: {1}", fieldName, message), fieldName);
                }

                return false;
            }

            return true;
        }

        public static class CommonValidators
        {
            /// <summary>
            /// IsNotNullValidator comes first, so a null value is reported with its message before
            /// the other validators see it.
            /// </summary>
            private static StringPolicy memberUnicodeFilenameValidator = new StringPolicy(new IsNotNullValidator(), new IsNotEmptyValidator(), new FilenameValidator(true, true));
            private static StringPolicy memberFilenameValidator = new StringPolicy(new IsNotNullValidator(), new IsNotEmptyValidator(), new FilenameValidator(true, false));
            private static StringPolicy memberNoPeriodsFilenameValidator = new StringPolicy(new IsNotNullValidator(), new IsNotEmptyValidator(), new FilenameValidator(false, true));

            public static StringPolicy UnicodeFilenameValidator
            {
                get { return memberUnicodeFilenameValidator; }
            }

            public static StringPolicy FilenameValidator
            {
                get { return memberFilenameValidator; }
            }

            public static StringPolicy NoPeriodsFilenameValidator
            {
                get { return memberNoPeriodsFilenameValidator; }
            }
        }
    }
}
