namespace Coefficient.Jade
{
    using System.Text;

    /// <summary>
    /// Summary description for Encoders.
    /// </summary>
    public class Encoders
    {
        /// <summary>
        /// Gets the ANSI encoder.
        /// </summary>
        /// <value>The ANSI encoder.</value>
        public static Encoding ANSIEncoder
        {
            get
            {
                return memberANSIEncoder;
            }
        }

        /// <summary>
        /// Gets the UTF 8 no ident.
        /// </summary>
        /// <value>The UTF 8 no ident.</value>
        public static Encoding UTF8NoIdent
        {
            get
            {
                return memberUTF8NoIdent;
            }
        }

        /// <summary>
        /// The constant ansi code page eight bit
        /// </summary>
        private const int ANSI_CODEPAGE_8BIT = 1252;

        /// <summary>
        /// The member ANSI encoder
        /// </summary>
        private static Encoding memberANSIEncoder = Encoding.GetEncoding(ANSI_CODEPAGE_8BIT);

        /// <summary>
        /// The member UTF 8 no ident
        /// </summary>
        private static Encoding memberUTF8NoIdent = new UTF8Encoding(false, false);
    }
}
