using System;

namespace Coefficient.Diamond
{
    /// <summary>
    /// Specifies the range of lengths, inclusive, that a string field or property may take in the
    /// editor. The maximum also limits how much text the text box accepts.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
    public class LengthRangeAttribute : Attribute
    {
        public LengthRangeAttribute(int minimum, int maximum)
        {
            this.Minimum = minimum;
            this.Maximum = maximum;
        }

        int memberMinimum;
        int memberMaximum;

        /// <summary>
        /// The shortest valid length.
        /// </summary>
        public int Minimum
        {
            get { return memberMinimum; }
            set { memberMinimum = value; }
        }

        /// <summary>
        /// The longest valid length.
        /// </summary>
        public int Maximum
        {
            get { return memberMaximum; }
            set { memberMaximum = value; }
        }
    }
}
