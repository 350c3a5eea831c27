using System.Drawing;
using System.Linq;

namespace Coefficient.Jade {
    public static class Validation {

        public static bool IsNumeric( this string data ) {

            foreach ( char c in data ) {

                if ( !char.IsNumber( c ) && c != '.' && c != ',' && c != '-' ) {

                    return false;

                }

            }

            // At least one digit, and a minus sign only in front.
            return data.Any( char.IsNumber ) && data.LastIndexOf( '-' ) <= 0;

        }

        public static Rectangle ValidateRectangle( this Rectangle rectangle ) {

            if ( rectangle.Width <= 0 )
                rectangle.Width = 1;

            if ( rectangle.Height <= 0 )
                rectangle.Height = 1;

            return rectangle;

        }

        public static bool HasArea( this Rectangle rectangle ) {

            if ( rectangle.Width <= 0 )
                return false;

            if ( rectangle.Height <= 0 )
                return false;

            return true;

        }

        /// <summary>
        /// Checks that a given string meets the given criteria.
        /// </summary>
        public static bool ValidateField( this string field, bool canBeNull, bool canBeEmpty, int minLength, int maxLength ) {

            // check for empty and null
            if ( !canBeNull && field == null )
                return false;

            if ( !canBeEmpty && field == string.Empty )
                return false;

            // if it's not null, check for length limitations
            if ( field != null ) {

                // check it hits required length
                if ( field.Length < minLength || field.Length > maxLength )
                    return false;

            }

            // passed, return true
            return true;

        }

    }

}
