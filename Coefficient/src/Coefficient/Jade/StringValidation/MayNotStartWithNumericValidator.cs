/*
 * Rejects text whose first character is a Unicode decimal digit, accepts null or empty text, and
 * supplies the error message both plain and with a field name.
 */
using System;

namespace Coefficient.Jade.StringValidation {
    public class MayNotStartWithNumericValidator : IStringPolicyValidator {

        public MayNotStartWithNumericValidator() {

        }

        #region IStringPolicyValidator Members

        public string Message {
            get { return "The text must not start with a numeric character."; }
        }

        /// <summary>
        /// {0} is the placeholder for the field name when the message is formatted with
        /// string.Format.
        /// </summary>
        public string MessageWithField {
            get { return "The field '{0}' must not start with a numeric character."; }
        }

        public bool Validate( char[] text ) {

            if ( text == null || text.Length == 0 )
                return true;

            return !Char.IsDigit( text[ 0 ] );

        }

        #endregion
    }


}
