using System;

namespace Coefficient.Diamond
{
    /// <summary>
    /// An attribute that specifies how to display an int, float, double, etc, type, as an updown (slider) 
    /// that is bounded by the specified range.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
    public class NumericRangeAttribute : Attribute
    {
        /// <summary>
        /// Create a new instance of the NumericRangeAttribute.
        /// </summary>
        /// <param name="minimum">The minimum valid value inclusive of this value.</param>
        /// <param name="maximum">The maximum valid value inclusive of this value.</param>
        /// <param name="decimalPlaces">For floating point (decimal) values, the number of decimal places to display.</param>
        /// <param name="increment">The amount to increment the slider by.</param>
        public NumericRangeAttribute(double minimum = 0.0, double maximum = 65536, 
            int decimalPlaces = 0, double increment = 1.0)
        {
            // Attribute arguments cannot be decimal, so doubles are taken and converted here. A
            // double outside the decimal range, or NaN, makes the conversion throw. For example,
            // (0, 1, 2, 0.01) gives a range of 0 to 1 in steps of 0.01.
            this.Maximum = new decimal(maximum);
            this.Minimum = new decimal(minimum);
            // Values are stored as given; minimum is not compared with maximum.
            this.DecimalPlaces = decimalPlaces;
            this.Increment = new decimal(increment);
        }

        int memberDecimalPlaces;
        ///<summary>
        /// For floating point types, the number of decimal places to display.
        ///</summary>
        public int DecimalPlaces
        {
            get { return memberDecimalPlaces; }
            set { memberDecimalPlaces = value; }
        }
        /// <summary>
        /// These defaults match the constructor defaults of 65536 and 1.
        /// </summary>
        decimal memberMaximum = new decimal(65536);
        decimal memberMinimum;
        decimal memberIncrement = new Decimal(1);


        /// <summary>
        /// The maximum valid value.
        /// </summary>
        public decimal Maximum
        {
            get { return memberMaximum; }
            set { memberMaximum = value; }
        }

        /// <summary>
        /// The minimum valid value.
        /// </summary>
        public decimal Minimum
        {
            get { return memberMinimum; }
            set { memberMinimum = value; }
        }

        /// <summary>
        /// The value to increment by when clicking the up/down spinner.
        /// </summary>
        public decimal Increment
        {
            get { return memberIncrement; }
            set { memberIncrement = value; }
        }
    }
}
